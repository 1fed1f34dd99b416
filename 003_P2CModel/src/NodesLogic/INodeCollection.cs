/*
 * A typed list of INode objects built on CollectionBase, with range inserts, two in-place
 * reorderings and a helper that builds a path by following Parent links. Every member reads and
 * writes the base class's inner List, so the indexer, the typed enumerator and the sorts all see
 * the same items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;

namespace P2CModel.NodesLogic
{
	public class INodeCollection : CollectionBase, IEnumerable<INode>
	{
		public INode this[int index]
		{
			get { return (INode)List[index]; }
			set { List[index] = value; }
		}

	    public INodeCollection() 
        {
        }
        public INodeCollection(INode node) 
        {
            this.Add(node);
        }
        public INodeCollection(IEnumerable value) 
        {
            this.AddRange(value);
        }

		/// <summary>
		/// Enumerates the nodes typed, so callers can use the node members on each item.
		/// </summary>
		public new IEnumerator<INode> GetEnumerator()
		{
			foreach (INode node in List)
				yield return node;
		}

		public int Add(INode value)
		{
			return List.Add(value); 
		}
		
		public void AddRange(IEnumerable value)
		{
			foreach(INode node in value)
				List.Add(node);
		}

		/// <summary>
		/// Inserts at positions 0, 1, 2 and so on, so the added nodes keep their own order ahead of
		/// the existing ones; for example, [C] plus [A,B] gives [A,B,C].
		/// </summary>
		public void AddRangeToBegin(IEnumerable value)
		{
            int i = 0;
			foreach(INode node in value)
            {
				List.Insert(i,node);
                i++;
            }
		}

		public int IndexOf(INode value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, INode value)
		{
			List.Insert( index, value);
		}
		
		public void Remove(INode value)
		{
			List.Remove( value );
		}

		public bool Contains(INode value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Moves each node whose IsContainer differs from containersFirst to the end, keeping the
		/// relative order within both groups; with true, containers come first.
		/// </summary>
		public void Sort(bool containersFirst)
		{
			lock(this)
			{
				ArrayList containers = new ArrayList();
				// The loop iterates a copy because it removes items from List.
				ArrayList _list = new ArrayList(this.List);
				foreach(INode node in _list ) 
				{
					if (node.IsContainer!=containersFirst)
					{
						containers.Add(node);
						this.List.Remove(node);
					}
				}
				foreach(INode node in containers)
				{
					this.List.Add(node);
				}
			}
		}

		public void Sort(IComparer comparer)
		{
			lock(this)
			{
				// Sorts a copy and then refills List. ArrayList.Sort is not stable, so nodes that
				// compare equal may change order.
				ArrayList _list = new ArrayList(this.List); 
				_list.Sort(comparer);
				this.List.Clear();
				foreach(INode node in _list ) 
				{
					this.List.Add(node);
				}
			}
		}

		/// <summary>
		/// Each node is inserted at 0 while walking up Parent links, so the result runs from the
		/// topmost ancestor down to the given node; a null node gives an empty collection.
		/// </summary>
		public static INodeCollection BuildNodePath(INode node)
		{
			INodeCollection nodeCollection = new INodeCollection();
			while(node!=null)
			{
				nodeCollection.Insert(0, node);
				node=node.Parent;
			}
			return nodeCollection;
		}

        /// <summary>
        /// Builds a new list holding the same node objects.
        /// </summary>
        public INodeCollection Clone()
        {
            INodeCollection coll = new INodeCollection();
            coll.AddRange(this);
            return coll;
        }
    }
}
