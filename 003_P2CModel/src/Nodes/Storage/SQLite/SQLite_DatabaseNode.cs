/*
 * Represents a SQLite database as a plain storage node with its own icon. A nested generator
 * creates it from a parent node and storage wrapper.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.SQLite
{
	[NodeType("SQLiteStorage")]
	public class SQLite_DatabaseNode : StorageNode
	{
		public SQLite_DatabaseNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
		}

		public override string IconName
		{
			get { return "sqlite_database"; }
		}

		#region Generator 

		public class SQLite_DatabaseNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new SQLite_DatabaseNode(parent, storage);
			}
		}

		#endregion Generator
	}
}
