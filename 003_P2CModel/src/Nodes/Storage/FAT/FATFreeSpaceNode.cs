/*
 * Represents a free-space area on a FAT file system as a detecting file node. Its properties use
 * the FAT resource prefix and category. NeedExtensionCheck returns false for every instance, so
 * these nodes report that no extension check is needed.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.FAT
{
    [NodeType("FS")][NodeType("FAT")][NodeType("FreeSpace")]
    public class FATFreeSpaceNode : DetectingFileNode
    {
        public class FATFreeSpaceNodeGenerator : IStorageNodeGenerator
        {
            public P2CModel.NodesLogic.StorageNode CreateNode(P2CModel.NodesLogic.INode parent, P2CModel.NativeWrappers.StorageWrapper storage)
            {
                return new FATFreeSpaceNode(parent, storage);
            }
        }

        public FATFreeSpaceNode(P2CModel.NodesLogic.INode parent, P2CModel.NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.FAT.";
            }
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                // The category header is looked up on every read and is not cached.
                return resourceManager.GetHeader("Properties.Category.FAT");
            }
        }

        public override bool NeedExtensionCheck() {
            return false;
        }


    }
}
