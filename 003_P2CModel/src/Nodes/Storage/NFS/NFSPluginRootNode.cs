/*
 * A storage node class tagged with both the "FS" and "NFS" node types that shows the "plugin"
 * icon, with a nested generator that builds it from a parent and a storage wrapper.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.NFS
{
    [NodeType("FS")]
    [NodeType("NFS")]
    public class NFSPluginRootNode : StorageNode
    {
    
        public NFSPluginRootNode(INode parent, StorageWrapper storage)
            : base(parent,storage)
        {
        
        }
        
        public override String IconName
        {
            get { return "plugin"; }
        }

        public class NFSPluginRootNodeGenerator : IStorageNodeGenerator
        {
            /// <summary>
            /// Each call returns a new node; nothing is cached or reused.
            /// </summary>
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new NFSPluginRootNode(parent, storage);
            }
        }
    }
}
