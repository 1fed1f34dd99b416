/*
 * A body file node whose format comes from its storage type string, with its mount stream name set
 * to text_file. A storage type that is not recognised leaves bodyType at the enum's default value.
 */
using dorlafen.Interfaces;
using dorlafen.Interfaces.Email;
using P2CModel.NativeWrappers;
using UtilsLib;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.NEMX
{
	[NodeType("NEMX")]
	public class NEMX_BodyNode : StorageFileNode, IBody
	{
		private BodyType bodyType;

		public NEMX_BodyNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
			MountStreamName = "text_file";

			// For example, a storageType of NEMX/Body/HTML gives BodyType.HTML, which
			// NEMX_BodiesNode then places in its Html slot.
			switch (storageType)
			{
				case "NEMX/Body/Plain":
					bodyType = BodyType.Plain;
					break;

				case "NEMX/Body/Unicode":
					bodyType = BodyType.Unicode;
					break;

				case "NEMX/Body/RTF":
					bodyType = BodyType.RTF;
					break;

				case "NEMX/Body/HTML":
					bodyType = BodyType.HTML;
					break;

				default:
					break;
			}
		}

		public BodyType BodyType
		{
			get
			{
				return bodyType;
			}
		}

		#region NodeGenerator

		public class NEMX_BodyNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NEMX_BodyNode(parent, storage);
			}
		}
		#endregion
	}
}
