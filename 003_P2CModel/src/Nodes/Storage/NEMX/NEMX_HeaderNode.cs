/*
 * A header node exposed as IBody, with its mount stream set to text_file and false passed as the
 * base constructor's third argument.
 */
using dorlafen.Interfaces;
using dorlafen.Interfaces.Email;
using P2CModel.NativeWrappers;
using UtilsLib;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.NEMX
{
	[NodeType("NEMX")]
	public class NEMX_HeaderNode : StorageFileNode, IBody
	{
		public NEMX_HeaderNode(INode parent, StorageWrapper storage)
			: base(parent, storage, false)
		{
			MountStreamName = "text_file";
		}

		#region NodeGenerator

		public class NEMX_HeaderNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NEMX_HeaderNode(parent, storage);
			}
		}
		#endregion

	}
}
