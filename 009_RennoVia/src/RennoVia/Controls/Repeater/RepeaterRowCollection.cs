/*
 * Holds RepeaterRow items in the inherited List and finds them by position, by Name, or by the
 * object a row carries.
 */
using System;
using RennoVia.Controls.Common;

namespace RennoVia.Controls.Repeater
{
	public class RepeaterRowCollection: CollectionWithEvents
	{

		public RepeaterRow Add(RepeaterRow value)
		{
			List.Add(value);
			return value;
		}



		public void AddRange(RepeaterRow[] values)
		{
			foreach (RepeaterRow r in values)
				Add(r);
		}


		public void Remove(RepeaterRow value)
		{
			List.Remove(value);
		}


		/// <summary>
		/// Matches by reference on each row's Object and removes only the first match, returning at
		/// once so the foreach never continues over the changed List; no match leaves the
		/// collection unchanged.
		/// </summary>
		public void RemoveAt(object value)
		{
			foreach (RepeaterRow r in List)
			{
				if (r.Object == value)
				{
					Remove(r);
					return;
				}
			}
		}

		public void Insert(int index, RepeaterRow value)
		{
			List.Insert(index, value);
		}


		public bool Contains(RepeaterRow value)
		{
			return List.Contains(value);
		}


		public RepeaterRow this[int index]
		{
			get 
			{ 
				// Only -1 or an index past Count yields null; other negative values go on to List.
				if (index == -1 || index >= Count)
					return null;
				return List[index] as RepeaterRow;  
			}
		}


		public RepeaterRow this[string name]
		{
			get 
			{ 
				foreach(RepeaterRow r in List)
				{
					// The first row with an equal Name wins.
					if (r.Name == name)
						return r;
				}
				return null;
			}
		}


		public int IndexOf(RepeaterRow value)
		{
			return List.IndexOf(value);
		}


	}
}
