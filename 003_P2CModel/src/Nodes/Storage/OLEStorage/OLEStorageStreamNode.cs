/*
 * An OLE stream node, tagged OLE and Acquirable, that builds on DetectingFileNode, shows the
 * "stream" icon and is created through its nested generator.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.OLEStorage
{
	[NodeType("OLE"), NodeType("Acquirable")]
	public class OLEStorageStreamNode : DetectingFileNode
	{
		public OLEStorageStreamNode(INode parent, StorageWrapper storage)
			:base(parent, storage)
		{
		}

		public class OLEStorageStreamNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new OLEStorageStreamNode(parent, storage);
			}
		}
		

		/// <summary>
		/// Reports false, so this node is never treated as cleanable.
		/// </summary>
		protected override bool CanBeCleaned
		{
			get { return false; }
		}

		public override string IconName
		{
			get { return "stream"; }
		}
		

		/// <summary>
		/// Always returns false, so this node never asks for an extension check.
		/// </summary>
		public override bool NeedExtensionCheck()
		{
			return false;
		}
	}
}
