/*
 * Node class registered for the "HFS" and "FS" node types that adds nothing to HFSRootNode beyond
 * these registrations. Its nested generator creates it from a parent node and a storage wrapper.
 */
using System.Dynamic;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage.HFS;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.HFS_Plus
{
    [NodeType("HFS")]
    [NodeType("FS")]
    public class HFSMainNode : HFSRootNode
    {
        public HFSMainNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public class HFSMainNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new HFSMainNode(parent, storage);
            }
        }
    }
}
