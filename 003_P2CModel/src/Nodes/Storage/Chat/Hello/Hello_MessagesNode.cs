/*
 * Hello message counter node that takes its count from a stream named "Messages" and hands every
 * other stream to the CounterStorageNode base. It is not indexed and is tagged
 * "ContainsNoBinaryData", "CHAT" and "Reports_NotIncludeProperties".
 */
using System.Resources;
using P2CModel.CounterLogic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.Chat.Hello;

namespace P2CModel.Nodes.Storage.Chat.Hello
{
    [NodeType("ContainsNoBinaryData")]
    [NodeType("CHAT")]
    [NodeType("Reports_NotIncludeProperties")]
    public class Hello_MessagesNode : CounterStorageNode
    {
        public Hello_MessagesNode(INode parent, NativeWrappers.StorageWrapper storage)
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
            get { return "chat_messages"; }
        }

        /// <summary>
        /// Names are matched exactly and case-sensitively, so a stream called "messages" goes to
        /// the base handler.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            switch (stream.Name)
            {
                case "Messages":
                    // This is an unboxing cast: Value must be a boxed int, and a boxed long or a
                    // null value throws instead of converting.
                    messageCount = (int)stream.Value;
                    break;
                default:
                    base.ProcessStream(stream);
                    break;
            }
        }

        public class Hello_MessagesNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, NativeWrappers.StorageWrapper storage)
            {
                return new Hello_MessagesNode(parent, storage);
            }
        }
    }
}
