/*
 * An OLE-tagged StorageNode for the folder that groups property sets; it differs from its base
 * only by the "propertysetsfolder" icon, and its nested generator creates it from a storage
 * wrapper.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.OLEStorage
{
	[NodeType("OLE")]
	public class OLEPropertySetsFolderNode : StorageNode
	{
		public OLEPropertySetsFolderNode(INode parent, StorageWrapper storage)
			:base(parent, storage)
		{
		}


		public class OLEPropertySetsFolderNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new OLEPropertySetsFolderNode(parent, storage);
			}
		}
		

		public override string IconName
		{
			get { return "propertysetsfolder"; }
		}
	}
}
