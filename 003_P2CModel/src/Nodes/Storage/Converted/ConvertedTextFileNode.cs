/*
 * A StorageFileNode for a converted text file that differs from its base only by the "text" icon;
 * its nested generator builds one from a parent node and a storage wrapper.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.Converted
{
	public class ConvertedTextFileNode:StorageFileNode
	{
		public ConvertedTextFileNode(INode parent, StorageWrapper storage)
			:base(parent, storage)
		{
		}

		public class ConvertedTextFileNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new ConvertedTextFileNode(parent, storage);
			}
		}
		

		public override string IconName
		{
			get { return "text"; }
		}
	}
}
