/*
 * Groups event log entries under one node that shows seven grid columns, such as type, source and
 * event id. Its static constructor turns each property key into a localized header once per type.
 * The nested generator creates instances for a given parent and storage, and indexing is switched
 * off.
 */
using SessionsWrapper;
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.EventLogParser
{
    [NodeType("EventLog")]
    public class EventLogEntryItemRootNode : StorageNode, IGridNode
    {
        /// <summary>
        /// Column keys in display order. Headers are looked up with the "Properties.EventLog."
        /// prefix, so "event_id" becomes "Properties.EventLog.event_id".
        /// </summary>
        static string[] propertiesNames = new string[] {"type", "date_and_time", "source", "type_category", "event_id", "user_name", "computer"};
        internal static List<string> propertiesColumnsNames;

        static EventLogEntryItemRootNode()
        {
            propertiesColumnsNames = new List<string>();
            // Fill propertiesColumnsNames
            foreach (string propertyName in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.EventLog." + propertyName));
            }
        }

        public class EventLogEntryItemRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new EventLogEntryItemRootNode(parent, storage);
            }
        }

        public override string IconName
        {
            get
            {
                return "eventfolder";
            }
        }

        public override  bool CanBeIndexed
        {
            get { return false; }
        }

        public EventLogEntryItemRootNode(INode parent, StorageWrapper storage)
            : base( parent, storage)
        {
        }

        #region IGridNode Members

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        /// <summary>
        /// Returns the static list built in the static constructor, shared by every instance.
        /// </summary>
        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }

        #endregion

    }
}
