/*
 * An OLE-tagged StorageNode for a storage root that keeps all of its base behaviour and only
 * reports the "plugin" icon; its nested generator creates it from a parent and a storage wrapper.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.NFS
{
	[ NodeType("OLE")]
	public class OLEStorageRootNode : StorageNode
	{
		public OLEStorageRootNode(INode parent, StorageWrapper storage)
			:base(parent, storage)
		{

		}

		public class OLEStorageRootNodeGenerator:IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new OLEStorageRootNode(parent, storage);
			}
		}

			
		public override string IconName
		{
			get
			{
				return "plugin";
			}
		}
	}
}
