/*
 * A StorageNode for a converted storage root that adds only the "plugin" icon to its base; its
 * nested generator wraps a parent node and storage wrapper into this type.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.Converted
{
	public class ConvertedRootNode:StorageNode
	{
		public ConvertedRootNode(INode parent, StorageWrapper storage)
			:base(parent, storage)
		{
		}

		public class ConvertedRootNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new ConvertedRootNode(parent, storage);
			}
		}

		

		public override string IconName
		{
			get { return "plugin"; }
		}

	}
}
