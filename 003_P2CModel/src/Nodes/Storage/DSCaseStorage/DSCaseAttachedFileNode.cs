/*
 * Defines a detecting file node registered under two node-type attributes, with a nested generator
 * that builds it from a parent node and a storage wrapper; it overrides only its property resource
 * prefix and its default property category.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib;


namespace P2CModel.Nodes.Storage.DSCaseStorage
{
    [NodeType("DSCaseStorage")]
    [NodeType("FS")]
    public class DSCaseAttachedFileNode : DetectingFileNode
    {
        
        /// <summary>
        /// Each CreateNode call returns a new node under the given parent.
        /// </summary>
        public class DSCaseAttachedFileNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new DSCaseAttachedFileNode(parent, storage);
            }
        }

        public DSCaseAttachedFileNode(INode parent, StorageWrapper storage) : base(parent, storage)
		{
		}

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.DS.Attached.";
            }
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                // The header is looked up through BaseContainerNode's shared resource manager on
                // every read.
                return BaseContainerNode.resourceManager.GetHeader("Properties.Category.DSAttached");
            }
        }
    }
}
