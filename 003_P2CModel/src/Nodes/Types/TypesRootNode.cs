/*
 * Fills the category root of the type tree with one TypesGroupNode per category, using per-group
 * counts queried from the active case's provider. The nested reader builds a lookup of group id to
 * count, then either creates the group nodes (first read) or updates the counts of existing ones
 * (later reads). The sum of the counts it includes is stored in total and shown in the root's
 * name. ReRead repeats this to refresh the counts in place.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using UtilsLib.Utills;
using P2CTypes;
using P2CModel.Model;
using dorlafen.Interfaces.CaseDB;

namespace P2CModel.Nodes.Types
{
	[NodeType("Index")]
	public class TypesRootNode : BaseContainerNode, ITypesContainerInterface
	{
		internal class TypesRootNodeReader : BaseContainerNodeReader
		{
			/// <summary>
			/// These categories are neither shown as groups nor added to the total.
			/// </summary>
			private const int RecoveredCategoryId = 13;
			private const int DeletedCategoryId = 14;
			private const int CarvedAllCategoryId = 15;

			private Dictionary<int, int> countMap;

			public TypesRootNodeReader(BaseContainerNode node)
				: base(node)
			{
				logReading = false;
			}

			protected override void ReadNodes()
			{
				countMap = new Dictionary<int, int>();
				Case currentCase;
				Model.Model.MainModel.GetActiveCaseThrow(out currentCase);
				// Add throws if the provider returns the same group id twice.
				foreach (GroupCount gc in currentCase.Provider.SelectGroupsCounts())
					countMap.Add(gc.GroupId, gc.Count);

				// Holding the child list's lock keeps other threads from seeing it half filled or
				// half updated.
				lock (node.Nodes)
					((TypesRootNode)node).total = fillNode(node, false);
			}

			private int fillNode(INode node, bool isUnallocated)
			{
				ITypesContainerInterface root = node as ITypesContainerInterface;
				if (root == null)
					return -1;
				// An empty child list means the first read creates the groups; otherwise existing
				// groups only get new counts, so a re-read never duplicates nodes.
				bool needAdd = root.Nodes.Count == 0;

				int total = 0;
				foreach (KeyValuePair<DetectCategoryType, string> type in MagicCategories.Categories)
				{
					int count = 0;
					int id = (int)type.Key;
					// Unallocated counts are stored under id + 100; a missing entry leaves count
					// at 0.
					if (isUnallocated)
						countMap.TryGetValue(id + 100, out count);
					else
						countMap.TryGetValue(id, out count);
					if (id != RecoveredCategoryId && id != DeletedCategoryId && id != CarvedAllCategoryId)
					{
						total += count;
						if (needAdd)
							root.Nodes.Add(new TypesGroupNode(root, id, count, isUnallocated));
						else
						{
							// A group that is missing on re-read is skipped rather than added.
							TypesGroupNode tgn = root.GetGroupNodeById(id, isUnallocated);
							if (tgn != null)
								tgn.Count = count;
						}
					}
				}
				return total;
			}
		}

		private int total;
		public int Total 
		{
			get { return total; }
		}

		public TypesRootNode(INode parentNode) : base(parentNode)
		{
		}

		public TypesGroupNode GetGroupNodeById(int id, bool isUnallocated)
		{
			// Same offset rule as TypesGroupNode: unallocated ids are the base id plus 100.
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

		protected override IReader CreateReader()
		{
			return new TypesRootNodeReader(this);
		}

		public override NodeCategory Category
		{
			get { return NodeCategory.Types; }
		}

		public override string IconName
		{
			get { return "SortedFiles.image-analyzer"; }
		}

		protected override PropertyBag PropertyBag
		{
			get { return null; }
		}

		public override string Name
		{
			get
			{
				string res = resourceManager.GetHeader("Nodes.TypesRootNode");
				// The total is shown only when positive, so an empty case shows just the header.
				if (total > 0)
					res += string.Format(" ({0})", UtilsLib.Utills.NumberWithSeparator.Convert(total));
				return res;

			}
		}

		public override string URLName { get { return resourceManager.GetHeader("Nodes.TypesRootNode"); } }

		public void ReRead()
		{
			// The read flag is cleared so Read runs the reader again; fillNode then updates the
			// counts of existing groups rather than adding new ones.
			nodesReaded = false;
			Read();
			nodesReaded = true;
		}
	}//class TypesRootNode
}
