/*
 * An OLE-tagged StorageNode for one property set, shown with the "properties" icon and created
 * through its nested generator from a parent and a storage wrapper.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.OLEStorage
{
	[NodeType("OLE")]
	public class OLEPropertySetNode : StorageNode
	{
		public OLEPropertySetNode(INode parent, StorageWrapper storage)
			:base(parent, storage)
		{			
		}


		public class OLEPropertySetNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new OLEPropertySetNode(parent, storage);
			}
		}
		
		/// <summary>
		/// Fixed at false for property-set nodes, whatever the base class would otherwise report.
		/// </summary>
		protected override bool MinimizeNativeMemory
		{
			get { return false; }
		}
		
		public override string IconName
		{
			get { return "properties"; }
		}
		
	}
}
