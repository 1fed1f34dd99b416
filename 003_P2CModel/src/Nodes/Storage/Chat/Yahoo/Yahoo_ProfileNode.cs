/*
 * Defines a Yahoo chat profile node, a storage node that cannot be indexed and is shown with the
 * "chat_profile" icon. Its nested generator creates one for a given parent and storage.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Yahoo
{
	[NodeType("ContainsNoBinaryData")]
	[NodeType("CHAT")]
    public class Yahoo_ProfileNode : StorageNode
    {
        public class Yahoo_ProfileNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Yahoo_ProfileNode(parent, storage);
            }
        }

        public Yahoo_ProfileNode(INode parent, StorageWrapper storage) : base(parent, storage){}

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        public override string IconName
        {
            get { return "chat_profile"; }
        }
    }
}
