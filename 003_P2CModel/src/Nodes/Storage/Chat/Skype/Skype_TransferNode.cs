/*
 * Defines a leaf chat storage node for a single Skype transfer. It cannot be indexed, reports
 * IsContainer as false, and names "Properties.Skype.transfer_" as its property resource prefix.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Skype
{
    [NodeType("CHAT")]
    [NodeType("ContainsNoBinaryData")]
    public class Skype_TransferNode : StorageNode
    {
        public class Skype_TransferNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Skype_TransferNode(parent, storage);
            }
        }

        public Skype_TransferNode(INode parent, StorageWrapper storage) : base(parent, storage){}

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        public override string IconName
        {
            get { return "chat_transfer"; }
        }

        /// <summary>
        /// Keep this string in step with the prefix hard-coded in Skype_TransferBaseNode's static
        /// constructor, which builds its column header keys from the same text.
        /// </summary>
        internal override string PropertyResourcePrefics
        {
            get { return "Properties.Skype.transfer_"; }
        }

        public override bool IsContainer
        {
            get { return false; }
        }
    }
}
