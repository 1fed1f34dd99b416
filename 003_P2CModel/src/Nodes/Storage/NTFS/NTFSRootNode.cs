using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage.FS;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.NTFS
{
	/// <summary>
	/// Root folder of an NTFS volume; it reads its children as an NTFS folder does, folders
	/// first, with the folder columns when it sits under another NTFS root.
	/// </summary>
	[NodeType("FS")]
	[NodeType("NTFS")]
	public class NTFSRootNode : FSRootNode, IGridNode
	{
		internal static string strRecoveringFoldersStructProc = resourceManager.GetHeader("Nodes.RecoveringFoldersStructProc");

		public NTFSRootNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
		}

		public class NTFSRootNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NTFSRootNode(parent, storage);
			}
		}

		protected override IReader CreateReader()
		{
			return new NTFSFolderNode.NTFSFolderNodeReader(this);
		}

		internal override string PropertyResourcePrefics
		{
			get { return "Properties.NTFS."; }
		}

		internal override string DefaultPropertyCategory
		{
			get { return resourceManager.GetHeader("Properties.Category.NTFS"); }
		}

		public override string IconName
		{
			get { return "filesystem"; }
		}

		public ISortingValueCreator SortingValueCreator
		{
			get { return Parent is NTFSRootNode ? NTFSFolderNode.soringValueCreator : null; }
		}

		public IEnumerable<string> PropertiesColumnsNames
		{
			get { return Parent is NTFSRootNode ? NTFSFolderNode.propertiesColumnsNames : null; }
		}
	}
}
