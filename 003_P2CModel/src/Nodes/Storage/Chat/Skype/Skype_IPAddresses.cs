/*
 * Defines the two storage-node types used to show Skype IP address data: a grid base node and a
 * non-container record node for each entry. The grid's column headers are looked up once, when the
 * class is first used, from fixed resource keys, and are shared by every base node. Each node type
 * has a nested generator that builds it from a parent node and a storage wrapper.
 */
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Skype
{
	#region Skype_IPAddressesBaseNode
	[NodeType("ContainsNoBinaryData")]
	[NodeType("CHAT")]
	public class Skype_IPAddressesBaseNode : StorageNode, IGridNode
	{
		#region Properties
		/// <summary>
		/// The order here sets the column order, and each name gets the prefix, so "ip_local"
		/// becomes "Properties.Skype.ipAddresses_ip_local".
		/// </summary>
		static string[] _propertiesNames = new[] { "skypename", "ip_local", "ip_public", "time" };

		/// <summary>
		/// Static, so it is filled once and shared by every instance.
		/// </summary>
		static List<string> _propertiesColumnsNames = new List<string>();

		public IEnumerable<string> PropertiesColumnsNames { get { return _propertiesColumnsNames; } }
		#endregion

		public ISortingValueCreator SortingValueCreator { get { return null; } }

		public Skype_IPAddressesBaseNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
		}

		// static constructor
		static Skype_IPAddressesBaseNode()
		{
			// Runs once before the first use of the type.
			foreach (string property in _propertiesNames)
				_propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Skype.ipAddresses_" + property));
		}

		public override string IconName { get { return "chat_ipAddresses"; } }
		public override bool CanBeIndexed { get { return false; } }

		#region Skype_IPAddressesBaseNodeGenerator
		public class Skype_IPAddressesBaseNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new Skype_IPAddressesBaseNode(parent, storage);
			}
		}
		#endregion
	}
	#endregion

	#region Skype_IPAddressesRecordNode
	[NodeType("ContainsNoBinaryData")]
	[NodeType("CHAT")]
	public class Skype_IPAddressesRecordNode : StorageNode
	{
		public Skype_IPAddressesRecordNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
		}

		public override bool CanBeIndexed { get { return false; } }
		public override string IconName { get { return "chat_ipAddresses_record"; } }
		/// <summary>
		/// Uses the same prefix as the base node's headers, so record properties and grid columns
		/// resolve to the same resource keys.
		/// </summary>
		internal override string PropertyResourcePrefics { get { return "Properties.Skype.ipAddresses_"; } }
		public override bool IsContainer { get { return false; } }

		#region Skype_IPAddressesRecordNodeGenerator
		public class Skype_IPAddressesRecordNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new Skype_IPAddressesRecordNode(parent, storage);
			}
		}
		#endregion
	}
	#endregion
}
