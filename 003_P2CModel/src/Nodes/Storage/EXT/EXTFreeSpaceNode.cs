/*
 * Represents a free-space area on an EXT file system as a detecting file node. Its properties use
 * the EXT resource prefix and category. NeedExtensionCheck returns false for every instance, so
 * these nodes report that no extension check is needed.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.EXT
{
    [NodeType("FS")][NodeType("EXT")][NodeType("FreeSpace")]
    public class EXTFreeSpaceNode : DetectingFileNode
    {
        public class EXTFreeSpaceNodeGenerator : IStorageNodeGenerator
        {
            public P2CModel.NodesLogic.StorageNode CreateNode(P2CModel.NodesLogic.INode parent, P2CModel.NativeWrappers.StorageWrapper storage)
            {
                return new EXTFreeSpaceNode(parent, storage);
            }
        }

        public EXTFreeSpaceNode(P2CModel.NodesLogic.INode parent, P2CModel.NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.EXT.";
            }
        }

        public override bool NeedExtensionCheck() {
            return false;
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                // The category header is looked up on every read and is not cached.
                return resourceManager.GetHeader("Properties.Category.EXT");
            }
        }
    }
}
