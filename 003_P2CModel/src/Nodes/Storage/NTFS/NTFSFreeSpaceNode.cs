/*
 * Represents free space on an NTFS volume as a detecting file node. It shares the NTFS property
 * resource prefix and category with the other NTFS nodes and opts out of the extension check by
 * returning false from NeedExtensionCheck. Its nested generator creates instances for a given
 * parent and storage wrapper.
 */
namespace P2CModel.Nodes.Storage.NTFS
{
	using System;
	using UtilsLib.PropertyUtils;

	using dorlafen.Interfaces;
	using P2CModel.Model;
	using P2CModel.NativeWrappers;
	using P2CModel.NodesLogic;
	using P2CModel.Utils;
	using P2CTypes;

	[NodeType("FS"), NodeType("NTFS"), NodeType("FreeSpace")]
	public class NTFSFreeSpaceNode : DetectingFileNode
	{
		public NTFSFreeSpaceNode(INode parent, StorageWrapper storage) : base(parent, storage) { }

		internal override String PropertyResourcePrefics
		{
			get
			{
				return "Properties.NTFS.";
			}
		}

		internal override String DefaultPropertyCategory
		{
			get
			{
				return resourceManager.GetHeader("Properties.Category.NTFS");
			}
		}

		public override bool NeedExtensionCheck()
		{
			return false;
		}

		public class NTFSFreeSpaceNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NTFSFreeSpaceNode(parent, storage);
			}
		}
	}
}
