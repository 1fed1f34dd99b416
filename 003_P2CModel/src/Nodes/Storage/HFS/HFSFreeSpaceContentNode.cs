/*
 * Represents an HFS free-space content item as a leaf storage file node. It sets its hex icon and
 * the HFS property prefix and category, opts out of cleaning and native-memory minimizing, and
 * returns no reader. A nested generator builds it from a parent and a storage wrapper.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib;

namespace P2CModel.Nodes.Storage.HFS
{
    [NodeType("FS")]
    [NodeType("HFS")]
    [NodeType("FreeSpace")]
    public class HFSFreeSpaceContentNode : StorageFileNode
    {
        /// <summary>
        /// Looked up once, when the type is initialized, from the resource header keyed
        /// Nodes.FreeSpacesSearch.
        /// </summary>
        protected static string strFreeSpacesSearch = resourceManager.GetHeader ("Nodes.FreeSpacesSearch");

        public HFSFreeSpaceContentNode (INode parent, StorageWrapper storage) :
            base (parent, storage)
        {
        }

        public override string IconName
        {
            get
            {
                return "hex";
            }
        }

        /// <summary>
        /// HFSFreeSpaceNode returns the same prefix, so both free-space nodes share one set of
        /// property labels.
        /// </summary>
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
        /// A leaf node: it reports that it holds no children.
        /// </summary>
        public override bool IsContainer
        {
            get
            {
                return false;
            }
        }

        protected override bool CanBeCleaned
        {
            get
            {
                return false;
            }
        }

        protected override bool MinimizeNativeMemory
        {
            get { return false; }
        }

        /// <summary>
        /// Returns null, so this node supplies no reader of its own.
        /// </summary>
        protected override IReader CreateReader ()
        {
            return null;
        }

        /// <summary>
        /// Each CreateNode call returns a new node bound to the given parent and storage.
        /// </summary>
        public class HFSFreeSpaceContentNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode (INode parent, StorageWrapper storage)
            {
                return new HFSFreeSpaceContentNode (parent, storage);
            }
        };
    }
}
