/*
 * Represents a leaf node that holds NTFS free-space content in the storage tree. It is not a
 * container and creates no reader. It opts out of cleaning and native-memory minimizing. Its
 * properties use the NTFS resource prefix and category, and the nested generator creates instances
 * for a storage wrapper.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.NTFS
{
	/// <summary>
	/// Represents a NTFSFreeSpaceContentNode instance.
	/// </summary>
	[NodeType("FS"), NodeType("NTFS"), NodeType("FreeSpace")]
	public class NTFSFreeSpaceContentNode : StorageFileNode
	{
		public NTFSFreeSpaceContentNode(INode parent, StorageWrapper storage) : base(parent, storage)
		{
		}

		#region INode Members

		public override string IconName
		{
			get
			{
				return "hex";
			}
		}

		#endregion

		#region IGridNode Members

		internal override string PropertyResourcePrefics
		{
			get { return "Properties.NTFS."; }
		}

		internal override string DefaultPropertyCategory
		{
			get { return resourceManager.GetHeader("Properties.Category.NTFS"); }
		}

		#endregion

		public override bool IsContainer
		{
			get { return false; }
		}

		/// <summary>
		/// Creates reader for this node.
		/// </summary>
		protected override IReader CreateReader()
		{
			// With IsContainer false, the node returns null here, so no reader object is created
			// for it.
			return null;
		}

		protected override bool CanBeCleaned
		{
			get
			{
				// The node reports that it cannot be cleaned, and it also keeps its native memory
				// instead of minimizing it.
				return false;
			}
		}

        protected override bool MinimizeNativeMemory
        {
            get
            {
                return false;
            }
        }

		/// <summary>
		/// Generates new StorageNode instances.
		/// </summary>
		public class NTFSFreeSpaceContentNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NTFSFreeSpaceContentNode(parent, storage);
			}
		}
	}
}
