using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chrome
{
    public class ChromeKeywordsRootNode : ChromeRecordsRootNode
    {
        public ChromeKeywordsRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage, Names.KeywordsTerm, Names.KeywordsSearchEngine, Names.KeywordsEncoding, Names.KeywordsUrl, Names.KeywordsCreatedTime) { }

        public class ChromeKeywordsRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ChromeKeywordsRootNode(parent, storage);
            }
        }
    }
}
