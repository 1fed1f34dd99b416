/*
 * Groups a message's body variants and exposes one body per format. The constructor reads at once,
 * using the reader returned by CreateReader. After the base class has loaded the children, that
 * reader scans them and stores each body child in the field for its BodyType. The Plain, Unicode,
 * Html and Rtf properties then return those fields.
 */
using dorlafen.Interfaces;
using dorlafen.Interfaces.Email;
using P2CModel.NativeWrappers;
using UtilsLib;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.NEMX
{
	[NodeType("NEMX")]
	public class NEMX_BodiesNode : StorageNode, IBodies
	{

		/// <summary>
		/// Each of these fields stays null when no child of that type was found. If two children
		/// share a type, the later one in Nodes wins.
		/// </summary>
		private NEMX_BodyNode plainNode;
		private NEMX_BodyNode unicodeNode;
		private NEMX_BodyNode htmlNode;
		private NEMX_BodyNode rtfNode;

		public NEMX_BodiesNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
			Read();
		}

		protected override IReader CreateReader()
		{
			return new NEMX_BodiesNodeReader(this);
		}

		public IBody Plain { get { return plainNode; } }
		public IBody Unicode { get { return unicodeNode; } }
		public IBody Html { get { return htmlNode; } }
		public IBody Rtf { get { return rtfNode; } }

		#region NodeGenerator

		public class NEMX_BodiesNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NEMX_BodiesNode(parent, storage);
			}
		}
		#endregion

		#region NodeReader

		internal class NEMX_BodiesNodeReader : StorageNodeReader
		{
			public NEMX_BodiesNodeReader(StorageNode storageNode)
				: base(storageNode)
			{
			}

			protected override void ReadNodes()
			{
				NEMX_BodiesNode bodies = (NEMX_BodiesNode)storageNode;
				base.ReadNodes();
				// Nodes is locked during the scan, so other code that locks the same list cannot
				// change it mid-iteration. Children that are not NEMX_BodyNode are skipped.
				lock (node.Nodes)
				{
					foreach (INode child in node.Nodes)
					{
						NEMX_BodyNode childBody = child as NEMX_BodyNode;
						if (childBody != null)
						{
							if (childBody.BodyType == BodyType.Plain)
								bodies.plainNode = childBody;
							else if (childBody.BodyType == BodyType.Unicode)
								bodies.unicodeNode = childBody;
							else if (childBody.BodyType == BodyType.RTF)
								bodies.rtfNode = childBody;
							else if (childBody.BodyType == BodyType.HTML)
								bodies.htmlNode = childBody;
						}
					}
				}
			}
		}
		#endregion

	}
}
