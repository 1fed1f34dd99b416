/*
 * Groups a set of named root storages under one registry category node. The constructor turns each
 * StorageWrapper into a StorageNode through the factory and keeps the key and node pairs in input
 * order. The nested reader later wraps each pair in an indexed SARootNode child. DeterminatedRead
 * creates and runs that reader at most once under synchNodesReaded, then passes each child to the
 * caller's delegate until the caller asks to stop. Dispose releases the wrapped storage nodes
 * before the base node.
 */
using System;
using System.Collections.Generic;

using UtilsLib.Generic;
using P2CModel.NodesLogic;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using UtilsLib.PropertyUtils;
using dorlafen.Interfaces;
using static P2CModel.Model.Model;

namespace P2CModel.Nodes.Smart_Analyser
{
	#region Smart File Node definition

	[NodeTypeAttribute("AdvancedSA")]
	public class AdvancedSaRegCategoryNode : CheckableNode, ICallUpdatable, IDeterminatedNode
	{
		#region Construstors
		List<KeyValuePair<string, INode>> rootStorageNodesMap = new List<KeyValuePair<string, INode>>();
		
		public AdvancedSaRegCategoryNode(INode parent, List<KeyValuePair<string, StorageWrapper>> rootStoragesMap)
			: base(parent)
		{
			foreach (KeyValuePair<string, StorageWrapper> pair in rootStoragesMap)
			{
				// The guard wraps the storage while CreateNode runs, and Release is reached only
				// after CreateNode has returned a node.
				using (DisposeGuard<StorageWrapper> guard = new DisposeGuard<StorageWrapper>(pair.Value))
				{
					StorageNode newNode = MainModel.StorageNodeFactory.CreateNode(pair.Value.StorageType, this, pair.Value);
					guard.Release();
					rootStorageNodesMap.Add(new KeyValuePair<string, INode>(pair.Key, newNode));
				}
			}
		}

		public List<KeyValuePair<string, INode>> SystemRootNodesMap { get { return rootStorageNodesMap; } }
		#endregion

		#region Node MEthods

		public override NodeCategory Category { get { return NodeCategory.Case; } }
		
		public override string Name { get { return resourceManager.GetHeader("Nodes.AdvancedSaRegistry"); } }

		public override string IconName { get { return "registry"; } }

		protected override PropertyBag PropertyBag { get { return new PropertyBag();	} }

		protected override IReader CreateReader() { return new AdvancedSaRegCategoryNodeReader(this); }

		/// <summary>
		/// Each stored INode is cast to IDisposable, so every node the factory returns must
		/// implement it.
		/// </summary>
		public override void Dispose()
		{
			foreach (KeyValuePair<string, INode> pair in rootStorageNodesMap)
				((IDisposable)pair.Value).Dispose();
			base.Dispose();
		}

		internal class AdvancedSaRegCategoryNodeReader : BaseContainerNodeReader
		{
			public AdvancedSaRegCategoryNodeReader(BaseContainerNode node): base(node) { }

			protected override void ReadNodes()
			{

				lock (node.Nodes)
				{
					AdvancedSaRegCategoryNode advancedNode = node as AdvancedSaRegCategoryNode;
					
					INodeCollection nodes = new INodeCollection();
					// Gives each SARootNode its position in SystemRootNodesMap: the first pair
					// gets 0, the second 1, and so on.
					Int32 i = 0;
					foreach (KeyValuePair<string, INode> pair in advancedNode.SystemRootNodesMap)
					{
						nodes.Add(new SARootNode(node, pair.Value, i++, pair.Key));
					}
						

					// The children are added and announced while node.Nodes is still locked, so no
					// other lock holder sees the list half-filled.
					node.Nodes.AddRange(nodes);
					node.OnAddedChilds(nodes);
				}
			}

			public void DeterminatedRead(DeterminatedReadDelegate childsSender)
			{
				ObjectRef<Boolean> needContinueRef = new ObjectRef<Boolean>(true);
				foreach (INode child in node.Nodes)
				{
					// resend the event for every node child
					childsSender((IDeterminatedNode)child, needContinueRef);
					// One ObjectRef is shared by all calls. If the delegate sets it to false while
					// handling the second of three children, the third child is never sent.
					if (!needContinueRef)
						return; // break on need
				}
			}
		} 


		#endregion

		#region IDeterminatedNode Members

		public void DeterminatedRead(DeterminatedReadDelegate childsSender)
		{
			// Only the first call creates and reads the reader; later calls reuse it. The cast
			// that follows relies on CreateReader returning an AdvancedSaRegCategoryNodeReader.
			lock (synchNodesReaded)
			{
				if (reader == null)
				{
					reader = CreateReader();
					reader.Read();
				}
			}
			((AdvancedSaRegCategoryNode.AdvancedSaRegCategoryNodeReader)reader).DeterminatedRead(childsSender);
		}


		#endregion


	} 

	#endregion
}
