/*
 * Represents a Miranda database file as a storage node that cannot be indexed and has its own
 * icon. Apart from these two overrides it behaves as the base StorageNode, and the nested
 * generator creates it from a parent and a storage wrapper.
 */
namespace P2CModel.Nodes.Storage.Chat.ICQ
{
    using P2CModel.CounterLogic;
    using P2CModel.Model;
    using P2CModel.NativeWrappers;
    using P2CModel.NodesLogic;

    using UtilsLib.PropertyUtils;

    /// <summary>
    /// Storage node for miranda database file
    /// </summary>
    [NodeType("CHAT"), NodeType("ContainsNoBinaryData")]
    public class Miranda_DatabaseNode : StorageNode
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
                return "chat_miranda";
            }
        }

        public Miranda_DatabaseNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        /// <summary>
        /// Each CreateNode call returns a new Miranda_DatabaseNode for the given parent and
        /// storage.
        /// </summary>
        public class Miranda_DatabaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Miranda_DatabaseNode(parent, storage);
            }
        }
    }
}
