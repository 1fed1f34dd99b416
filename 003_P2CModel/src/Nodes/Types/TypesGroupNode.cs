/*
 * Represents one file-type category as a checkable tree node that shows its item count and raises
 * UpdatedCounts whenever that count changes. The category id chooses both the localized header and
 * the icon. Unallocated categories are stored with 100 added to their id, and GetGroupNodeById
 * applies the same offset when searching child nodes. Children are not read through a reader, so
 * the node starts out marked as read.
 */
using System.Collections.Generic;
using dorlafen.Interfaces;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using UtilsLib.Utills;
using P2CTypes;
using P2CModel.Model;

namespace P2CModel.Nodes.Types
{
	[NodeType("Index")]
	public class TypesGroupNode : CheckableNode, IDetectManagerProvider, ITypesContainerInterface, IUpdatedCountsNode
	{
		private int id;
		private string name;
		/// <summary>
		/// -1 would mean no count is shown in Name; both constructors clamp negative counts to 0,
		/// so only the Count setter can set it back to -1.
		/// </summary>
		private int count = -1;
		private string iconName = "SortedFiles.image-analyzer";

		private IndexResultDetectManager detectManager;

		private UpdatedCountsDelegate updatedCounts;
		public event UpdatedCountsDelegate UpdatedCounts
		{
			add { updatedCounts += value; }
			remove { updatedCounts -= value; }
		}

		public TypesGroupNode(INode parentNode, int id, int count, bool isUnallocated)
			: base(parentNode)
		{
			// Unallocated groups share the header and icon of their base category but get a
			// distinct id: category 3 unallocated is stored as 103.
			if (isUnallocated)
				this.id = id + 100;
			else
				this.id = id;

			// The header and icon lookups use the unshifted id, so allocated and unallocated
			// groups look the same.
			name = resourceManager.GetHeader("Nodes.FileType.Category"+id);
			this.count = count < 0 ? 0 : count;
			detectManager = new IndexResultDetectManager(this);
			nodesReaded = true;

			// If Categories is not a Dictionary of this shape, or has no entry for the id, the
			// default icon remains.
			var categories = MagicCategories.Categories as Dictionary<DetectCategoryType, string>;
			if (categories != null && categories.ContainsKey((DetectCategoryType)id))
				iconName = categories[(DetectCategoryType)id];
		}

		public TypesGroupNode(INode parentNode, int id, string iconName,  int count)
			: base(parentNode)
		{
			this.id = id;

			name = resourceManager.GetHeader("Nodes.FileType.Category" + id);
			this.count = count < 0 ? 0 : count;
			detectManager = new IndexResultDetectManager(this);
			nodesReaded = true;

			var categories = MagicCategories.Categories as Dictionary<DetectCategoryType, string>;
			if (categories != null && categories.ContainsKey((DetectCategoryType)id))
				this.iconName = categories[(DetectCategoryType)id];
		}

		protected override IReader CreateReader()
		{
			return null;
		}

		public override NodeCategory Category
		{
			get { return NodeCategory.Types; }
		}

		public override string IconName
		{
			get { return iconName; }
		}

		protected override PropertyBag PropertyBag
		{
			get { return null; }
		}

		public override string Name
		{
			get
			{
				// A count of 1234 shows as the header followed by the number in parentheses,
				// formatted by NumberWithSeparator.
				if(count !=-1)
					return string.Format("{0} ({1})", name, NumberWithSeparator.Convert(count));
				return name;
			}
		}

		public override string URLName { get { return name; } }

		public int Id
		{
			get { return id; }
		}

		public string NameOnly
		{
			get { return name; }
		}

		public int Count
		{
			get { return count; }
			set
			{
				// Subscribers are notified only on a real change; setting the same value again
				// raises nothing.
				if (count != value)
				{
					count = value;
					if (updatedCounts != null)
						updatedCounts();
				}
			}
		}

		public TypesGroupNode GetGroupNodeById(int id, bool isUnallocated)
		{
			// The caller passes the base category id; the offset is added here so it matches how
			// the constructor stored it.
			if (isUnallocated)
				id += 100;
			foreach (INode node in Nodes)
			{
				TypesGroupNode tgn = node as TypesGroupNode;
				if (tgn != null && tgn.Id == id)
					return tgn;
			}
			return null;
		}

		public IDetectManager DetectManager
		{
			get { return detectManager; }
		}
	}//class TypesGroupNode
}
