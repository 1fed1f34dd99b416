/*
 * Storage node that passes null as the base constructor's third argument and reports that it
 * cannot be cleaned.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage
{
    public class StorageNodeNotClear : StorageNode
    {
        public StorageNodeNotClear(INode parent, StorageWrapper storage) : base(parent, storage, null) { }

        protected override bool CanBeCleaned
        {
            get
            {
                return false;
            }
        }
    }
}
