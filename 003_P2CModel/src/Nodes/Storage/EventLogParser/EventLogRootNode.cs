/*
 * Marks the top folder of a parsed event log. It reuses StorageFolderNode behaviour while fixing
 * its icon, turning off indexing and pointing property lookups at the EventLog resources.
 */
using SessionsWrapper;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.EventLogParser
{
    [NodeType("EventLog")]
    public class EventLogRootNode : StorageFolderNode
    {
        public class EventLogRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new EventLogRootNode(parent, storage);
            }
        }

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        /// <summary>
        /// This is the same prefix the entry root node uses for its column headers.
        /// </summary>
        internal override string PropertyResourcePrefics { get { return "Properties.EventLog."; } }

        /// <summary>
        /// Looked up from the "Properties.Category.EventLog" resource key on every access; the
        /// result is not cached.
        /// </summary>
        internal override string DefaultPropertyCategory
        {  get {  return resourceManager.GetHeader("Properties.Category." + "EventLog"); }
        }

        public override string IconName
        {
            get
            {
                return "eventfolder";
            }
        }

        public EventLogRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

    }
}
