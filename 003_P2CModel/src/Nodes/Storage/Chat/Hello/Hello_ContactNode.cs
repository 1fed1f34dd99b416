/*
 * Hello contact node shown as a grid with one column, whose header is looked up once per type from
 * the "Properties.Hello.contact_" resources. A nested generator wraps a given parent and storage
 * in a new instance.
 */
using System.Collections.Generic;

using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.Chat.Hello;
using System.Resources;

namespace P2CModel.Nodes.Storage.Chat.Hello
{
    [NodeType("CHAT")]
    public class Hello_ContactNode : StorageNode, IGridNode
    {
        /// <summary>
        /// Raw key suffixes; each one is appended to the contact prefix to form one resource key.
        /// </summary>
        private static string[] propertiesNames;
        private static List<string> propertiesColumnsNames;

        public IEnumerable<string> PropertiesColumnsNames { get { return propertiesColumnsNames; } }
        /// <summary>
        /// Null, so this grid gets no sorting value creator.
        /// </summary>
        public ISortingValueCreator SortingValueCreator { get { return null; } }

        public Hello_ContactNode(INode parent, NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }

        static Hello_ContactNode()
        {
            // One suffix gives one column: "Messages" becomes the key
            // "Properties.Hello.contact_Messages".
            propertiesNames = new string[] { "Messages" };
            propertiesColumnsNames = new List<string>();
            foreach (string pn in propertiesNames)
            {
                var name = resourceManager.GetHeader("Properties.Hello.contact_" + pn);
                propertiesColumnsNames.Add(name);
            }
        }
        public override string IconName { get { return "chat_contact"; } }

        public class Hello_ContactNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, NativeWrappers.StorageWrapper storage)
            {
                return new Hello_ContactNode(parent, storage);
            }
        }

        /// <summary>
        /// This is the same prefix the static constructor uses for column headers, so property keys
        /// and headers come from one resource group.
        /// </summary>
        internal override string PropertyResourcePrefics
        {
            get { return "Properties.Hello.contact_"; }
        }
    }

}
