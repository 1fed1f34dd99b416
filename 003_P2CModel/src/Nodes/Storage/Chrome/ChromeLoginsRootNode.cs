using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chrome
{
    public class ChromeLoginsRootNode : ChromeRecordsRootNode
    {
        public ChromeLoginsRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage, Names.LoginsOriginUrl, Names.LoginsActionUrl, Names.LoginsUsernameElement, Names.LoginsUsernameValue, Names.LoginsPasswordElement, Names.LoginsPasswordValue, Names.LoginsSubmitElement) { }

        public class ChromeLoginsRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ChromeLoginsRootNode(parent, storage);
            }
        }
    }
}
