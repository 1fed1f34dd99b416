/*
 * A single Hello journal entry: a leaf that is not indexed and is built by its nested generator.
 * It reads its properties under "Properties.Hello.journal_", the prefix that also names
 * Hello_JournalNode's time and text columns.
 */
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Hello
{
    [NodeType("CHAT")]
    [NodeType("ContainsNoBinaryData")]
    public class Hello_JournalRecordNode : StorageNode
    {
        public Hello_JournalRecordNode(INode parent, NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override string IconName { get { return "chat_historyrecord"; } }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.Hello.journal_"; }
        }

        /// <summary>
        /// False marks the record as a leaf with no children.
        /// </summary>
        public override bool IsContainer { get { return false; } }
        public override bool CanBeIndexed { get { return false; } }

        public class Hello_JournalRecordNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, NativeWrappers.StorageWrapper storage)
            {
                return new Hello_JournalRecordNode(parent, storage);
            }
        }
    }
}
