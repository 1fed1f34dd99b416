/*
 * Defines a Yahoo day node built on CounterStorageNode that cannot be indexed and takes its
 * message count from a dedicated stream. ProcessStream intercepts the stream named
 * "yahoo_MessageCounter" and passes every other stream to the base implementation.
 */
using P2CModel.CounterLogic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Yahoo
{
    [NodeType("CHAT")]
    [NodeType("Reports_NotIncludeProperties")]
    [NodeType("ContainsNoBinaryData")]
    public class Yahoo_DayBaseNode : CounterStorageNode
    {
        public class Yahoo_DayBaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Yahoo_DayBaseNode(parent, storage);
            }
        }

        public Yahoo_DayBaseNode(INode parent, StorageWrapper storage) : base(parent, storage){}

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        public override string IconName
        {
            get { return "chat_daybase"; }
        }

        protected override void ProcessStream(IStreamValue stream)
        {
            // The name match is exact and case-sensitive. A matching stream sets the inherited
            // messageCount and skips base processing, so the base never sees that stream.
            if (stream.Name == "yahoo_MessageCounter")
            {
                messageCount = (int)stream.Value;
            }
            else
            {
                base.ProcessStream(stream);
            }
        }
    }
}
