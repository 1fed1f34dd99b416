/*
 * Defines a grid node for event log entries whose column headers are built once, in the static
 * constructor, into a list that every instance shares. The headers follow a fixed order of seven
 * event log property keys, and a nested generator creates nodes from a parent and a storage
 * wrapper.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.EvtxParser
{
    [NodeType("EvtxParser")]
    public class EvtxEntryItemRootNode : StorageNode, IGridNode
    {
        private static string[] propertiesNames;
        internal static List<string> propertiesColumnsNames;

        static EvtxEntryItemRootNode()
        {
            propertiesNames = new string[] { 
                "type"
                    , "date_and_time"
                    , "source"  
                    , "type_category"
                    , "event_id"
                    , "user_name"
                , "computer"
            };

            propertiesColumnsNames = new List<string>();
            
            foreach(var name in propertiesNames)
            {
                // Each key is the prefix plus a name, such as "Properties.EventLog.event_id", so
                // the header list keeps the same order as propertiesNames.
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.EventLog." + name));
            }
        }

        public EvtxEntryItemRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        { }

        public override string IconName
        {
            get { return "eventfolder"; }
        }

        public override bool CanBeIndexed
        {
            get
            {
                return false;
            }
        }

        public ISortingValueCreator SortingValueCreator
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// This hides the base member with new rather than overriding it, so a read through a
        /// StorageNode reference gets the base value, not this list.
        /// </summary>
        public new IEnumerable<string> PropertiesColumnsNames
        {
            get 
            {
                return propertiesColumnsNames;
            }
        }

        public class EvtxEntryItemRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new EvtxEntryItemRootNode(parent, storage);
            }
        }
    }
}
