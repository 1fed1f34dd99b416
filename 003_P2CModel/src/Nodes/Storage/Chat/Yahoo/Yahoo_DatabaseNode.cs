/*
 * Defines the Yahoo chat database node, a storage node that cannot be indexed and is shown with
 * the "chat_yahoo" icon. Besides CHAT and ContainsNoBinaryData, it is tagged with
 * Reports_NotIncludeProperties, and the nested generator builds it from a parent and storage.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Yahoo
{
    [NodeType("CHAT")]
    [NodeType("Reports_NotIncludeProperties")]
    [NodeType("ContainsNoBinaryData")]
    public class Yahoo_DatabaseNode : StorageNode
    {
        public class Yahoo_DatabaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Yahoo_DatabaseNode(parent, storage);
            }
        }

        public Yahoo_DatabaseNode(INode parent, StorageWrapper storage) : base(parent, storage){}

        public override string IconName
        {
            get { return "chat_yahoo"; }
        }

        public override bool CanBeIndexed
        {
            get { return false; }
        }
    }
}
