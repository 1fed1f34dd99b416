/*
 * Defines a chat storage node, tagged as holding no binary data, that is excluded from indexing
 * and shown with a fixed icon.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.MSN
{
    [NodeType("CHAT")]
    [NodeType("Reports_NotIncludeProperties")]
    [NodeType("ContainsNoBinaryData")]
    public class MSN_BaseNode : StorageNode
    {
        /// <summary>
        /// Generator whose CreateNode builds a node from the given parent and storage, adding no
        /// state or checks of its own.
        /// </summary>
        public class MSN_BaseNodeGenerator : IStorageNodeGenerator
        {
            #region IStorageNodeGenerator Members
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new MSN_BaseNode(parent, storage);
            }
            #endregion
        }
        public MSN_BaseNode(INode parent, StorageWrapper storage) : base(parent, storage) 
		{
        }

		public override bool CanBeIndexed { get { return false; } }

        public override string IconName
        {
            get { return "msn_new"; }
        }
    }
}
