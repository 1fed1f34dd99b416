/*
 * Represents a 2003b database file as a storage tree node that cannot be indexed and shows the
 * "chat_isq2003" icon. The nested generator builds it from a parent node and a storage wrapper.
 */
namespace P2CModel.Nodes.Storage.Chat.ICQ
{
    using P2CModel.CounterLogic;
    using P2CModel.Model;
    using P2CModel.NativeWrappers;
    using P2CModel.NodesLogic;

    using UtilsLib.PropertyUtils;

    /// <summary>
    /// Storage node for 2003b database file
    /// </summary>
    [NodeType("ContainsNoBinaryData"), NodeType("Reports_NotIncludeProperties"), NodeType("CHAT")]
    public class ICQ_2003b_DatabaseNode : StorageNode
    {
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
                return "chat_isq2003";
            }
        }

        public ICQ_2003b_DatabaseNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        /// <summary>
        /// Stateless factory: each CreateNode call returns a new node and keeps no reference to it.
        /// </summary>
        public class ICQ_2003b_DatabaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ICQ_2003b_DatabaseNode(parent, storage);
            }
        }
    }
}
