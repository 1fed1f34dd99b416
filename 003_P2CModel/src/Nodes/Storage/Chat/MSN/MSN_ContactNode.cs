/*
 * Represents an MSN chat contact as a counted storage node whose messages can be shown as grid
 * rows. The static constructor builds the grid header list once per type by looking up each
 * property name under a resource prefix, and every instance returns that same list. The nested
 * generator creates instances. ProcessStream takes the contact's message count from the
 * "message_count" stream and passes every other stream to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using P2CModel.CounterLogic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.MSN
{
    [NodeType("CHAT")]
    public class MSN_ContactNode: CounterStorageNode, IGridNode
    {
        public MSN_ContactNode(INode parent, StorageWrapper storage) : base(parent, storage) { }

        static MSN_ContactNode()
        {
            // The array order sets the grid column order. Each name is appended to
            // "Properties.MSN.", the prefix MSN_MessageNode gives its properties, to form the
            // header resource key.
            propertiesNames = new string[]           {"from", "to", "message text", "time"};

            // Built once, during type initialization, with one header per property name in the
            // same order as the array.
            propertiesColumnsNames = new List<string>();
            foreach (string str in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.MSN." + str));
            }
        }

        public class MSN_ContactNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new MSN_ContactNode(parent, storage);
            }
        }

        public override string IconName
        {
            get
            {
                return "chat_contact";
            }
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.MSN.contact_";
            }
        }

        protected override void ProcessStream(IStreamValue stream)
        {
            // Only this stream name is handled here. The cast to int assumes the value holds an
            // int, and the result goes to the messageCount member inherited from the base class.
            if (stream.Name == "message_count")
            {
                this.messageCount = (int)stream.Value;
            }
            else
            {
                base.ProcessStream(stream);
            }
        }

        private static string[] propertiesNames;

        private static List<String> propertiesColumnsNames;
        /// <summary>
        /// Returns the static list, so all contacts share one header list and any change to it
        /// appears in every grid.
        /// </summary>
        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }
    }
}
