using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chrome
{
    public class ChromeHistoryRootNode : ChromeRecordsRootNode
    {
        public ChromeHistoryRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage, "URL", "Title", Names.HistoryVisitDate, Names.HistoryUrlFrom) { }

        public class ChromeHistoryRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ChromeHistoryRootNode(parent, storage);
            }
        }
    }
}
