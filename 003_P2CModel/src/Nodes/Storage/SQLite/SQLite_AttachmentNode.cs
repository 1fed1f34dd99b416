/*
 * Represents an attachment in SQLite storage as a file node that also marks itself as an
 * attachment. It gets its content reader from the detecting-file base and its property resource
 * prefix from SQLite.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.SQLite
{
	[NodeType("SQLiteStorage")]
	public class SQLite_AttachmentNode : DetectingFileNode, IAttachNode
	{
		public SQLite_AttachmentNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
		}

		/// <summary>
		/// Every call returns a new reader bound to this node; none is cached here.
		/// </summary>
		protected override IReader CreateReader()
		{
			return new DetectingFileNodeReader(this);
		}

		#region Properties resource prefixes

		internal override String PropertyResourcePrefics
		{
			get
			{
				return "Properties.SQLite.";
			}
		}

		#endregion //Properties

		#region Generator

		/// <summary>
		/// Generator that creates an attachment node for a given parent and storage wrapper.
		/// </summary>
		public class SQLite_AttachmentNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new SQLite_AttachmentNode(parent, storage);
			}
		}

		#endregion //Generator
	}
}
