/*
 * Presents the database level of an old ICQ chat storage as a node. A nested generator builds it
 * from a parent and a storage wrapper, and the node changes only indexing and its icon.
 */
using P2CModel.CounterLogic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.ICQold
{
    /// <summary>
    /// Database node of ICQ old chat
    /// </summary>
    [NodeType("CHAT")]
    [NodeType("Reports_NotIncludeProperties")]
    [NodeType("ContainsNoBinaryData")]
    public class ICQold_DatabaseNode : StorageNode
    {
        /// <summary>
        /// Lets callers holding only the generator interface create this node type.
        /// </summary>
        public class ICQold_DatabaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ICQold_DatabaseNode(parent, storage);
            }
        }

        public ICQold_DatabaseNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        /// <summary>
        /// Always false, so this node is never indexed, whatever it holds.
        /// </summary>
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
                return "chat_isq";
            }
        }

    }
}
