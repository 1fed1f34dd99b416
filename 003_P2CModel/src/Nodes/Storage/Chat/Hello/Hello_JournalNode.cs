/*
 * Hello journal node shown as a grid with two columns, time and text, whose headers are read once
 * per type from the "Properties.Hello.journal_" resources. Hello_JournalRecordNode uses that same
 * prefix for its properties, so header keys and record property keys line up. The journal is kept
 * out of indexing, and a nested generator creates it.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.Chat.Hello;
using System.Resources;

namespace P2CModel.Nodes.Storage.Chat.Hello
{
    [NodeType("CHAT")]
    [NodeType("ContainsNoBinaryData")]
    public class Hello_JournalNode : StorageNode, IGridNode
    {
        private static string[] propertiesNames;
        private static List<string> propertiesColumnsNames;

        static Hello_JournalNode()
        {
            // The order of this array is the column order: "time" first, then "text".
            propertiesNames = new string[] { "time", "text" };
            propertiesColumnsNames = new List<string>();
            foreach (var item in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Hello.journal_" + item));
            }
        }

        public Hello_JournalNode(INode parent, NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override string IconName { get { return "chat_history"; } }
        public override bool CanBeIndexed { get { return false; } }
        /// <summary>
        /// Null, so the journal grid has no sorting value creator.
        /// </summary>
        public ISortingValueCreator SortingValueCreator { get { return null; } }
        public IEnumerable<string> PropertiesColumnsNames { get { return propertiesColumnsNames; } }

        public class Hello_JournalNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, NativeWrappers.StorageWrapper storage)
            {
                return new Hello_JournalNode(parent, storage);
            }
        }
    }
}
