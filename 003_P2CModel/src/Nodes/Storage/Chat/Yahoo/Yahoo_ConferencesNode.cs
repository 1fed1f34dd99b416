/*
 * Defines a chat storage node for Yahoo conferences that only overrides its base to turn off
 * indexing and to show the "chat_conferences" icon. The nested generator creates the node for a
 * given parent and storage.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Yahoo
{
    [NodeType("CHAT")]
    [NodeType("ContainsNoBinaryData")]
    public class Yahoo_ConferencesNode : StorageNode
    {
        public class Yahoo_ConferencesNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Yahoo_ConferencesNode(parent, storage);
            }
        }

        public Yahoo_ConferencesNode(INode parent, StorageWrapper storage) : base(parent, storage){}

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        public override string IconName
        {
            get { return "chat_conferences"; }
        }
    }
}
