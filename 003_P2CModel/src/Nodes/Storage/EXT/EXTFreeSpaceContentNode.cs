/*
 * Represents the content of a free-space area on an EXT file system as a leaf storage file node.
 * It has no children, is never cleaned, keeps its native memory, and creates no reader of its own.
 * Its property keys and category come from the EXT resources, and the nested generator creates
 * instances.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.EXT
{
    [NodeType("EXT")][NodeType("FreeSpace")][NodeType("FS")]
    public class EXTFreeSpaceContentNode : StorageFileNode
    {
        public class EXTFreeSpaceContentNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new EXTFreeSpaceContentNode(parent, storage);
            }
        }

        /// <summary>
        /// Resolved once, at type initialization, so it holds the header text that the resource
        /// manager returned at that moment.
        /// </summary>
        protected static string strFreeSpacesSearch = resourceManager.GetHeader("Nodes.FreeSpacesSearch");
        public EXTFreeSpaceContentNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override string IconName
        {
            get
            {
                return "hex";
            }
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.EXT.";
            }
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                return resourceManager.GetHeader("Properties.Category.EXT");
            }
        }

        public override bool IsContainer
        {
            get { return false; }
        }

        protected override bool CanBeCleaned
        {
            get { return false; }
        }

        protected override bool MinimizeNativeMemory
        {
            get { return false; }
        }

        protected override IReader CreateReader()
        {
            return null;
        }
   }
}
