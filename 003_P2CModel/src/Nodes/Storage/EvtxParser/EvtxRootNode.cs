/*
 * Defines the folder node at the top of parsed event log storage; it reports that it cannot be
 * indexed and shows the event folder icon. Its property headers are looked up with the event log
 * key prefix and grouped under the event log category. A nested generator creates it for a given
 * parent and storage wrapper.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.EvtxParser
{
    [NodeType("EvtxParser")]
    public class EvtxRootNode : StorageFolderNode
    {
        public EvtxRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        { }

        public override bool CanBeIndexed
        {
            get
            {
                return false;
            }
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.EventLog.";
            }
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                return resourceManager.GetHeader("Properties.Category.EventLog");
            }
        }

        public override string IconName
        {
            get { return "eventfolder"; }
        }

        public class EvtxRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new EvtxRootNode(parent, storage);
            }
        }
    }
}
