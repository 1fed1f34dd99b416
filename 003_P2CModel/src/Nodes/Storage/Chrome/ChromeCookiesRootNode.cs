using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chrome
{
    public class ChromeCookiesRootNode : ChromeRecordsRootNode
    {
        public ChromeCookiesRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage, Names.CookieHostKey, Names.CookieName, Names.CookieValue, Names.CookiePath, Names.CookiesExpires, Names.CookiesAccessTime) { }

        public class ChromeCookiesRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ChromeCookiesRootNode(parent, storage);
            }
        }
    }
}
