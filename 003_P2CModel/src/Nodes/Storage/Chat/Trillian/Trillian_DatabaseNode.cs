/*
 * Top-level Trillian chat database node: a plain storage node tagged "CHAT",
 * "ContainsNoBinaryData" and "Reports_NotIncludeProperties", kept out of indexing and given the
 * icon "chat_trillian". Its nested generator wraps a given parent and storage in a new instance.
 */
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.Chat.Hello;
using P2CModel.Nodes;

namespace P2CModel.Nodes.Storage.Chat.Trillian
{
    [NodeType("CHAT")]
    [NodeType("ContainsNoBinaryData")]
    [NodeType("Reports_NotIncludeProperties")]
    public class Trillian_DatabaseNode : StorageNode
    {
        public Trillian_DatabaseNode(INode parent, NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override bool CanBeIndexed { get { return false; } }

        public override string IconName { get { return "chat_trillian"; } }

        public class Trillian_DatabaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, NativeWrappers.StorageWrapper storage)
            {
                return new Trillian_DatabaseNode(parent, storage);
            }
        }
    }
}
