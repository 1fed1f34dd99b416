/*
 * Chrome storage folder node that turns off indexing, supplies its own property resource prefix,
 * category header and icon, and has a nested generator that builds it from a parent node and
 * storage wrapper.
 */
namespace P2CModel.Nodes.Storage.Chrome {
    using P2CModel.NativeWrappers;
    using P2CModel.NodesLogic;

    [NodeType("Chrome")]
    [NodeType("BrowserRoot")]
    public class ChromeRootNode : StorageFolderNode
    {
        public ChromeRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage) { }

        public override bool CanBeIndexed { get { return false; } }
        internal override string PropertyResourcePrefics { get { return "Properties.Chrome."; } }
        /// <summary>
        /// The category header is looked up through the resource manager on every read, not cached.
        /// </summary>
        internal override string DefaultPropertyCategory { get { return resourceManager.GetHeader("Properties.Category.Chrome"); } }
        public override string IconName { get { return "chrome"; } }


        public class ChromeRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ChromeRootNode(parent, storage);
            }
        }
    }
}
