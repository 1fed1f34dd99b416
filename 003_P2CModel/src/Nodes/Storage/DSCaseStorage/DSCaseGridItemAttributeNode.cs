/*
 * Declares the DSCase grid item attribute node, a detecting file node marked as an attach node
 * that adds no behavior of its own.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.DSCaseStorage
{
    [NodeType("DSCaseStorage")]
    [NodeType("FS")]
    public class DSCaseGridItemAttributeNode : DetectingFileNode, IAttachNode
    {
        public DSCaseGridItemAttributeNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public class DSCaseGridItemAttributeNodeGenerator : IStorageNodeGenerator
        {
            /// <summary>
            /// Storage code builds this node through the generator from a parent node and a storage
            /// wrapper.
            /// </summary>
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new DSCaseGridItemAttributeNode(parent, storage);
            }
        }
    }
}
