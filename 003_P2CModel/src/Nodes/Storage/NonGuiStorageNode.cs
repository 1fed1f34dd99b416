/*
 * Adds no behaviour to StorageNode beyond its type; the nested generator creates one for a given
 * parent and storage wrapper.
 */
namespace P2CModel.Nodes.Storage
{
	using P2CTypes;
	using P2CModel.NodesLogic;
	using P2CModel.NativeWrappers;

	public class NonGuiStorageNode : StorageNode
	{

		public NonGuiStorageNode(INode parent, StorageWrapper storage) : base(parent, storage) { }

		public class NonGuiStorageNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NonGuiStorageNode(parent, storage);
			}
		}
	}
}
