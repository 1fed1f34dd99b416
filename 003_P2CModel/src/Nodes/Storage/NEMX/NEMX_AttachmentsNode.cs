/*
 * Represents a message's attachments folder in the storage tree, with the attach icon and AllowVFM
 * returning false. Its nested generator creates the node in one of two ways: read at once, or,
 * when built for a chain, left unread.
 */
using dorlafen.Interfaces;
using dorlafen.Interfaces.Email;
using P2CModel.NativeWrappers;
using UtilsLib;
using P2CModel.NodesLogic;
using P2CModel.Model;
using P2CModel.PluginContexts;

namespace P2CModel.Nodes.Storage.NEMX
{
	[NodeType("NEMX")]
	[NodeType("Acquirable")]
	public class NEMX_AttachmentsNode : StorageFolderNode
	{
		/// <summary>
		/// When forChain is true the constructor skips Read, so the node is created without loading
		/// its children.
		/// </summary>
		public NEMX_AttachmentsNode(INode parent, StorageWrapper storage, bool forChain)
			: base(parent, storage)
        {
			if (!forChain)
				Read();
        }

        public override string IconName
        {
            get { return "attach"; }
        }

        public override bool AllowVFM
        {
            get
            {
                return false;
            }
        }

        #region NodeGenerator
        public class NEMX_AttachmentsNodeGenerator : IStorageNodeGenerator, IStorageNodeGeneratorForChain
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
				return new NEMX_AttachmentsNode(parent, storage, false);
            }

			public StorageNode CreateNodeForChain(INode parent, StorageWrapper storage)
			{
				return new NEMX_AttachmentsNode(parent, storage, true);
			}
        }
        #endregion

       

    }
}
