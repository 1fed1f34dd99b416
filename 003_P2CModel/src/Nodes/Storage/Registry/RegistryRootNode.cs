/*
 * Represents the root of a registry storage, shown as a grid with localized key-name, value-type
 * and value-data columns and excluded from indexing. Its reader first does the normal
 * StorageNodeReader work and then makes sure the parent holds an SARootNode. It checks the
 * parent's children under a lock and adds a new analyser node only when none exists and the new
 * one has categories. The parent is then notified through OnInsert.
 */
namespace P2CModel.Nodes.Storage.Registry
{
	using System;
	using System.Collections.Generic;
	using System.Collections;

	using P2CTypes;
	using UtilsLib.PropertyUtils;
	using P2CModel.NativeWrappers;
	using P2CModel.NodesLogic;
	using P2CModel.Nodes.Smart_Analyser;

	[NodeType("Registry"), NodeType("RegistryKey")]
	public class RegistryRootNode : StorageNode, IGridNode
	{
		static List<string> propertiesColumnsNames;

		static RegistryRootNode()
		{
			propertiesColumnsNames = new List<string>();
			propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Registry.key_name"));
			propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Registry.val_type"));
			propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Registry.val_data"));
		}

		public RegistryRootNode(INode parent, StorageWrapper storage) : base(parent, storage) { }

		protected override IReader CreateReader()
		{
			return new RegistryRootNodeReader(this);
		}

		public override bool CanBeIndexed { get { return false; } }
		public ISortingValueCreator SortingValueCreator { get { return null; } }
		public IEnumerable<string> PropertiesColumnsNames { get { return propertiesColumnsNames; } }

		public override string IconName
		{
			get
			{
				return "registry_root";
			}
		}

		internal override String PropertyResourcePrefics
		{
			get
			{
				return "Properties.Registry.";
			}
		}

		internal class RegistryRootNodeReader : StorageNodeReader
		{
			public RegistryRootNodeReader(StorageNode node) : base(node) { }

			protected override void ReadNodes()
			{
				base.ReadNodes();

				// The existence check and the add happen under one lock on the parent's
				// collection, so two reads that both take it cannot add two analyser nodes.
				INodeCollection nodes = node.Parent.Nodes;

				lock (nodes)
				{
					bool smartAnalyserNodeExists = false;

					foreach (INode n in node.Parent.Nodes)
						if (n is SARootNode)
							smartAnalyserNodeExists = true;

					if (!smartAnalyserNodeExists)
					{
						SARootNode saRootNode = new SARootNode(node.Parent, node, 0, string.Empty);
						// A node with no categories is discarded, so no empty analyser appears; a
						// later read builds and checks a fresh one.
						if (saRootNode.Categories.Count > 0)
						{
							// OnInsert is reached through a cast of the parent to
							// BaseContainerNode, and any other parent type throws
							// InvalidCastException.
							node.Parent.Nodes.Add(saRootNode);
							((BaseContainerNode)node.Parent).OnInsert(saRootNode);
						}
					}
				}
			}
		}

		public class RegistryRootNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new RegistryRootNode(parent, storage);
			}
		}
	}
}
