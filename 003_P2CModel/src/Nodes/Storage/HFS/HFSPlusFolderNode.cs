/*
 * Models a folder in an HFS+ file system as a node in the storage tree. The static constructor
 * builds a table that assigns property names to localized categories, and it builds the localized
 * grid column headers. The node's reader puts child folders ahead of files after loading. Property
 * creation remaps categories, turns booleans into text, and expands "file_attributes" into several
 * entries.
 */
using System.Collections.Generic;
using System.Linq;

using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib;
using P2CModel.Nodes.Storage;

namespace P2CModel.Nodes.Storage.HFS
{
	/// <summary>
	/// Represents a HFS file system folder.
	/// </summary>
	[NodeType("FSFolder"), NodeType("HFS"), NodeType("FS")]
	public class HFSPlusFolderNode : FileCounterNode, IGridNode
	{
		/// <summary>
		/// Static field initializers run before the static constructor body, so these headers are
		/// set by the time categoriesMap is filled.
		/// </summary>
		private static string strGeneral = resourceManager.GetHeader("Properties.HFS.general");
		private static string strBSD = resourceManager.GetHeader("Properties.HFS.BSD_info");

		/// <summary>
		/// Names missing from this map keep the category passed in by the caller (see
		/// CreatePropertySpec).
		/// </summary>
		static Dictionary<string, string> categoriesMap = new Dictionary<string, string>();
		internal static GenSortingValueCreator<HFSPlusFolderNode> sortingValueCreator = new GenSortingValueCreator<HFSPlusFolderNode>(typeof(HFSPlusFolderNode));
		internal static List<string> propertiesColumnsNames = new List<string>();
		/// <summary>
		/// The order of this array sets the order of propertiesColumnsNames, one header per name.
		/// </summary>
		static string[] propertiesNames = new string[] { "creation_time", "last_access_time", "last_modification_time", "general_file_size", "file_id" };

		static HFSPlusFolderNode()
		{
			categoriesMap.Add("general_file_name", strGeneral);
			categoriesMap.Add("general_file_class", strGeneral);
			categoriesMap.Add("creation_time", strGeneral);
			categoriesMap.Add("last_access_time", strGeneral);
			categoriesMap.Add("last_modification_time", strGeneral);

			categoriesMap.Add("BSD_security", strBSD);
			categoriesMap.Add("BSD_UID", strBSD);
			categoriesMap.Add("BSD_GID", strBSD);

			foreach (string s in propertiesNames)
			{
                // For example, "creation_time" looks up the resource key
                // "Properties.HFS.creation_time".
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.HFS." + s));
			}
		}

		public HFSPlusFolderNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
		}

		#region StorageNode methods

		/// <summary>
		/// Creates reader for this node.
		/// </summary>
		protected override IReader CreateReader()
		{
			return new HFSFolderNodeReader(this);
		}

		#endregion

		#region HFSPlusFolderNodeReader

		internal class HFSFolderNodeReader : StorageFolderNode.StorageFolderNodeReader
		{
			public HFSFolderNodeReader(StorageNode storageNode) : base(storageNode) {}

			#region Overrides

			protected override void SortNodes()
			{
				// Reorders the reader's node.Nodes in place, so folders come first.
				HFSPlusFolderNode.SortNodes(node.Nodes);
			}

			#endregion
		}

		#endregion

		#region HFSPlusFolderNodeGenerator

		/// <summary>
		/// Generates new StorageNode instances.
		/// </summary>
		public class HFSPlusFolderNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new HFSPlusFolderNode(parent, storage);
			}
		}

		#endregion

		/// <summary>
		/// A stable partition: HFSPlusFolderNode children come first and all other nodes follow,
		/// each group keeping its relative order. For example, [file a, folder b, file c] becomes
		/// [b, a, c].
		/// </summary>
		internal static void SortNodes(INodeCollection nodes)
		{
			lock (nodes)
			{
				var arrDirs = new INodeCollection();
				var arrFiles = new INodeCollection();

				foreach (INode node in nodes)
				{
					if (node is HFSPlusFolderNode)
						arrDirs.Add(node);
					else
						arrFiles.Add(node);
				}

				// The collection is cleared and refilled while the lock is held, so other code
				// that locks on it never sees it half-rebuilt.
				nodes.Clear();
				nodes.AddRange(arrDirs);
				nodes.AddRange(arrFiles);
			}
		}

		#region IGridNode Members

		internal override string PropertyResourcePrefics
		{
			get { return "Properties.HFS."; }
		}

		internal override string DefaultPropertyCategory
		{
			get { return Name; }
		}

		protected override UtilsLib.PropertyUtils.PropertySpec[] CreatePropertySpecArray(string propertyName, string category, object val)
		{
			if (propertyName == "file_attributes")
			{
				// The cast needs val to be a boxed uint; any other type throws
				// InvalidCastException.
				return P2CModel.Utils.FileAttributesParser.AddToPropertyBag((uint)val, resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes"), true).ToArray();
			}
			return base.CreatePropertySpecArray(propertyName, category, val);
		}

		public ISortingValueCreator SortingValueCreator
		{
			get { return sortingValueCreator; }
		}

		public IEnumerable<string> PropertiesColumnsNames
		{
			get { return propertiesColumnsNames; }
		}

		protected override UtilsLib.PropertyUtils.PropertySpec CreatePropertySpec(string propertyName, string category,
                                                                          object val)
        {
            if (propertyName == "file_attributes")
            {
                // "file_attributes" is expanded by CreatePropertySpecArray, so no single spec is
                // produced for it here.
                return null;
            }

			string foundCategory = null;
			if (!categoriesMap.TryGetValue(propertyName, out foundCategory))
				foundCategory = category;

			object newVal = val;
			if (val is bool)
			{
				// Booleans are shown as the literal strings "True" or "False"; every other value
				// passes through unchanged.
				if ((bool)val == true)
					newVal = "True";
				else
					newVal = "False";
			}

			return base.CreatePropertySpec(propertyName, foundCategory, newVal);
		}

		#endregion
	}
}
