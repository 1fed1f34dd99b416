/*
 * Represents an HFS free-space item as a DetectingFileNode. It shares the HFS property prefix and
 * category with HFSFreeSpaceContentNode and turns off the extension check. A nested generator
 * creates it for a given parent and storage wrapper.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib;

namespace P2CModel.Nodes.Storage.HFS
{
    [NodeType("FreeSpace")]
    [NodeType("FS")]
    [NodeType("HFS")]
    public class HFSFreeSpaceNode : DetectingFileNode
    {
        public HFSFreeSpaceNode (INode parent, StorageWrapper storage) :
            base (parent, storage)
        {
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.HFS.";
            }
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                return resourceManager.GetHeader ("Properties.Category.HFS");
            }
        }

        /// <summary>
        /// Always false, so no file extension check is asked for on this node.
        /// </summary>
        public override bool NeedExtensionCheck ()
        {
            return false;
        }

        /// <summary>
        /// Each CreateNode call returns a new node bound to the given parent and storage.
        /// </summary>
        public class HFSFreeSpaceNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode (INode parent, StorageWrapper storage)
            {
                return new HFSFreeSpaceNode (parent, storage);
            }
        };
    }
}
