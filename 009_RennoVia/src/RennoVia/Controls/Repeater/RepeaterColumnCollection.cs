using System;
using System.Collections;

namespace RennoVia.Controls.Repeater
{
	/// <summary>
	/// A collection that stores <see cref="RepeaterColumn"/> objects.
	/// </summary>
	public class RepeaterColumnCollection : RennoVia.Controls.Common.CollectionWithEvents
	{
		/// <summary>
		/// Adds a <see cref="RepeaterColumn"/> with the specified value to the 
		/// <see cref="RepeaterColumnCollection"/> .
		/// </summary>
		/// <param name="value">The <see cref="RepeaterColumn"/> to add.</param>
		/// <returns>The added <see cref="RepeaterColumn"/>.</returns>
		/// <seealso cref="RepeaterColumnCollection.AddRange"/>
		public RepeaterColumn Add(RepeaterColumn value)
		{
			List.Add(value);
			// Returns the same instance that was passed in, so the call can be chained or
			// assigned.
			return value;
		}
		/// <summary>
		/// Copies the elements of an array to the end of the <see cref="RepeaterColumnCollection"/>.
		/// </summary>
		/// <param name="values">An array of type <see cref="RepeaterColumn"/> containing the objects to add to the collection.</param>
		/// <seealso cref="RepeaterColumnCollection.Add"/>
		public void AddRange(RepeaterColumn[] values)
		{
			// Adds go one at a time in array order through Add. A null array throws before
			// anything is added, and items added before a failing Add stay in the collection.
			for (int i = 0; i < values.Length; i++)
				this.Add(values[i]);
		}
	
		/// <summary>
		/// Removes a specific item from the <see cref="RepeaterColumnCollection"/> .
		/// </summary>
		/// <param name="value">The <see cref="RepeaterColumn"/> to remove from the <see cref="RepeaterColumnCollection"/> .</param>
		/// <exception cref="System.ArgumentException">The specified value was not found in the collection.</exception>
		public void Remove(RepeaterColumn value)
		{
			List.Remove(value);
		}
	
		/// <summary>
		/// Inserts an element into the <see cref="RepeaterColumnCollection"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The <see cref="RepeaterColumn"/> to insert.</param>
		/// <seealso cref="RepeaterColumnCollection.Add"/>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is
		/// less than zero <b>-or-</b> <paramref name="index"/> is
		/// greater than <see cref="System.Collections.CollectionBase.Count"/>.</exception>
		public void Insert(int index, RepeaterColumn value)
		{
			List.Insert(index, value);
		}
	
		/// <summary>
		/// Determines whether the <see cref="RepeaterColumnCollection"/> contains a specific value.
		/// </summary>
		/// <param name="value">The <see cref="RepeaterColumn"/> to locate in the <see cref="RepeaterColumnCollection"/> .</param>
		/// <returns><see langword="true"/> if the <see cref="RepeaterColumnCollection"/> contains the specified 
		/// value; otherwise, <see langword="false"/>.</returns>
		/// <seealso cref="RepeaterColumnCollection.IndexOf"/>
		public bool Contains(RepeaterColumn value)
		{
			return List.Contains(value);
		}
	
		/// <summary>
		/// Gets the <see cref="RepeaterColumn"/> at the specified index.
		/// </summary>
		/// <value>
		/// The <see cref="RepeaterColumn"/> value at the specified index, or <see langword="null"/>
		/// if <paramref name="index"/> is -1 or is equal to or greater than the number of elements.
		/// </value>
		/// <param name="index">The zero-based index of the element to get.</param>
		public RepeaterColumn this[int index] 
		{
			get
			{
				// Only -1 and indices at or past Count return null; other negative values are
				// passed on to List unchanged. The 'as' cast also gives null for an element that
				// is not a RepeaterColumn.
				if (index == -1 || index >= Count)
					return null;
				return List[index] as RepeaterColumn;
			}
		}

		/// <summary>
		/// Gets the <see cref="RepeaterColumn"/> with the specified name.
		/// </summary>
		/// <value>
		/// The <see cref="RepeaterColumn"/> value at the specified name.
		/// </value>
		/// <param name="name">The name of the element to get.</param>
		public RepeaterColumn this[string name]
		{
			get
			{
				// Linear search with case-sensitive string equality. With duplicate names the
				// first match wins, and null is returned if no column matches.
				foreach(RepeaterColumn column in List)
					if (column.Name == name)
						return column;
				return null;
			}
		}

		/// <summary>
		/// Returns the index of a <see cref="RepeaterColumn"/> object in 
		/// the <see cref="RepeaterColumnCollection"/> .
		/// </summary>
		/// <param name="value">A <see cref="RepeaterColumn"/> object to locate in the <see cref="RepeaterColumnCollection"/>.</param>
		/// <returns>The index of a <see cref="RepeaterColumn"/> object in the <see cref="RepeaterColumnCollection"/>, if found; otherwise, -1.</returns>
		/// <seealso cref="RepeaterColumnCollection.Contains"/>
		public int IndexOf(RepeaterColumn value)
		{
			// Returns -1 when the column is absent, which the int indexer maps to null.
			return List.IndexOf(value);
		}
	}
}
