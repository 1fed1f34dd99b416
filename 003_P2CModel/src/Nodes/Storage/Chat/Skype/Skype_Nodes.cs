/*
 * Defines the nodes for a Skype database: a database root that cannot be indexed, a history grid
 * node, and a leaf node for one history record. The grid's seven column headers are built once
 * from "Properties.Skype.history_" keys. The record node returns that same prefix as its
 * PropertyResourcePrefics, so grid headers and record properties share one key family. Each class
 * carries a stateless nested generator that creates it from a parent and a storage wrapper.
 */
namespace P2CModel.Nodes.Storage.Chat.Skype
{
    using System.Collections.Generic;

    using P2CModel.CounterLogic;
    using P2CModel.Model;
    using P2CModel.NativeWrappers;
    using P2CModel.NodesLogic;

    using UtilsLib.PropertyUtils;

    /// <summary>
    /// Storage node for skype database
    /// </summary>
    [NodeType("ContainsNoBinaryData"), NodeType("Reports_NotIncludeProperties"), NodeType("CHAT")]
    public class Skype_DatabaseNode : StorageNode
    {
        /// <summary>
        /// Only the icon and the indexing flag differ from the base StorageNode.
        /// </summary>
        public override string IconName
        {
            get
            {
                return "chat_skype";
            }
        }

        public override bool CanBeIndexed
        {
            get
            {
                return false;
            }
        }

        public Skype_DatabaseNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public class Skype_DatabaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Skype_DatabaseNode(parent, storage);
            }
        }
    }

    /// <summary>
    /// Storage node for skype history records
    /// </summary>
    [NodeType("CHAT"), NodeType("ContainsNoBinaryData")]
    public class Skype_HistoryBaseNode : StorageNode, IGridNode
    {
        /// <summary>
        /// Column order of the history grid; each name becomes a key such as
        /// "Properties.Skype.history_nick".
        /// </summary>
        private static string[] propertiesNames =
            new string[]
                {
                    // properties of our primary interest
                    "nick", 
                    "name", 
                    "time", 
                    "incoming", 
                    "phone", 
                    "length", 
                    "description"
                };

        private static List<string> propertiesColumnsNames;

        /// <summary>
        /// Runs once before first use of the type; the list it builds is shared by every history
        /// grid node.
        /// </summary>
        static Skype_HistoryBaseNode()
        {
            propertiesColumnsNames = new List<string>();

            foreach (string propName in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Skype.history_" + propName));
            }
        }

        public Skype_HistoryBaseNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override string IconName
        {
            get
            {
                return "chat_history";
            }
        }

        public override bool CanBeIndexed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Always null: the history grid provides no sorting value creator.
        /// </summary>
        public ISortingValueCreator SortingValueCreator
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the shared static list, so all instances expose the same seven headers in the
        /// same order.
        /// </summary>
        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                return propertiesColumnsNames;
            }
        }

        public class Skype_HistoryBaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Skype_HistoryBaseNode(parent, storage);
            }
        }
    }

    /// <summary>
    /// Storage node for skype history record
    /// </summary>
    [NodeType("CHAT"), NodeType("ContainsNoBinaryData")]
    public class Skype_HistoryRecordNode : StorageNode
    {
        public Skype_HistoryRecordNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override bool CanBeIndexed
        {
            get
            {
                return false;
            }
        }

        public override string IconName
        {
            get
            {
                return "chat_historyrecord";
            }
        }

        /// <summary>
        /// Shares the "Properties.Skype.history_" prefix with the history grid's column header
        /// keys.
        /// </summary>
        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.Skype.history_";
            }
        }

        /// <summary>
        /// A history record reports itself as not being a container.
        /// </summary>
        public override bool IsContainer
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each CreateNode call returns a new record node for the given parent and storage.
        /// </summary>
        public class Skype_HistoryRecordNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Skype_HistoryRecordNode(parent, storage);
            }
        }
    }
}
