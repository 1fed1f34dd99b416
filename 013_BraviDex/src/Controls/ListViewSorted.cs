/*
 * Extends ListView so that clicking a column header sorts by that column. The comparer comes from
 * the header's SortingType when the header is a ColumnHeaderSorter, and is plain text order
 * otherwise. Each click first asks CanStartSorting subscribers whether sorting may start, then
 * flips or resets the direction and builds a comparer. It may hand that comparer to the header's
 * ComparerWrapper, and assigns the result as ListViewItemSorter. The result is kept so
 * RestoreLastSorting can apply it again, and PermanentSort drives the same click path from code.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;

namespace BraviDex.Controls {
	public class ListViewSorted : ListView {

		/// <summary>
		/// Subscribers set canStart to false to veto a sort; with several subscribers, each sees
		/// the value left by the one before.
		/// </summary>
		public delegate void CanStartSortingDelegate (ref bool canStart);
		public delegate void ProcessCmdKeyDelegate (ref Message msg, Keys keyData);

		public event CanStartSortingDelegate CanStartSorting;
		public event ProcessCmdKeyDelegate ProcessCmdKeyEvent;

		/// <summary>
		/// Date and STRING_SORT are other names of DateTime and String; DOUBLE_DESC_SORT sorts as
		/// Double but starts descending.
		/// </summary>
		public enum SortingType { String, Int, DateTime, Double, ImageSize, DOUBLE_DESC_SORT, Date = DateTime, STRING_SORT = String }

		/// <summary>
		/// Direction of the last sort; flipped when the same column is clicked again and reset to
		/// true for a new column.
		/// </summary>
		private bool ascending = true;
		
		/// <summary>
		/// -1 means no column has been sorted yet, so the first click on any column counts as a new
		/// column.
		/// </summary>
		private int lastSortedColumn = -1;
		/// <summary>
		/// Comparer last given to ListViewItemSorter, possibly a ComparerWrapper;
		/// RestoreLastSorting reapplies it.
		/// </summary>
		private IComparer lastComparer = null;

		public ListViewSorted() {
			this.ColumnClick+=new ColumnClickEventHandler(ListViewSorted_ColumnClick);
			this.AllowColumnReorder = true;
		}

		/// <summary>
		/// Raises ProcessCmdKeyEvent before the base handling; subscribers can alter msg by
		/// reference but cannot skip the base call or change its return value.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			if (ProcessCmdKeyEvent != null) {
				ProcessCmdKeyEvent(ref msg, keyData);
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		private void ListViewSorted_ColumnClick(object sender, ColumnClickEventArgs e) {
			// A veto leaves ascending, lastSortedColumn and lastComparer as they were.
			bool canStart = true;
			if (CanStartSorting != null){
				CanStartSorting(ref canStart);
			}

			if (canStart){
				if (e.Column != lastSortedColumn){
					ascending = true;
					lastSortedColumn = e.Column;
				}else{
					ascending = !ascending;
				}
				ColumnHeaderSorter sorter = this.Columns[e.Column] as ColumnHeaderSorter;
				if (sorter != null){
					// Date and STRING_SORT share the values of DateTime and String, so they land
					// in those cases.
					switch(sorter.SortingType){
						case SortingType.String:
							lastComparer = new StringComparer (e.Column, ascending);
							break;
						case SortingType.Int:
							lastComparer = new IntComparer (e.Column, ascending);
							break;
						case SortingType.DateTime:
							lastComparer = new DateTimeComparer (e.Column, ascending);
							break;
						case SortingType.Double:
							lastComparer = new DoubleComparer (e.Column, ascending);
							break;
						case SortingType.DOUBLE_DESC_SORT:
							// Passing the inverted flag makes the first click on this column sort
							// descending.
							lastComparer = new DoubleComparer (e.Column, !ascending);
							break;
						case SortingType.ImageSize:
							lastComparer = new ImageSizeComparer (e.Column, ascending);
							break;
					}
					// The wrapper gets the freshly built comparer as its prototype, plus the
					// direction, and is itself installed as the sorter.
					if (sorter.ComparerWrapper != null){
						sorter.ComparerWrapper.PrototypeComparer = lastComparer;
						sorter.ComparerWrapper.Ascending = ascending;
						lastComparer = sorter.ComparerWrapper;
					}
				}else{
					// Headers that are not ColumnHeaderSorter are sorted by string.Compare of the
					// cell text, which uses the current culture.
					lastComparer = new ListViewComparer(e.Column, ascending? SortOrder.Ascending : SortOrder.Descending);
				}
            
				// Clearing first makes the next assignment a change even when the same
				// ComparerWrapper instance is set again, so the ListView re-sorts.
				this.ListViewItemSorter = null;
				this.ListViewItemSorter = lastComparer;
			}
		}
		 
		/// <summary>
		/// Any order other than Ascending or Descending makes every pair compare equal.
		/// </summary>
		private class ListViewComparer : IComparer {

			private SortOrder order;
			private int column = -1;

			public ListViewComparer(int column, SortOrder order) {
				this.order = order;
				this.column = column;
			}

			public int Compare(object x, object y) {
				switch(order){
					case SortOrder.Ascending:
						return string.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
					case SortOrder.Descending:
						return string.Compare(((ListViewItem)y).SubItems[column].Text, ((ListViewItem)x).SubItems[column].Text);
				}
				return 0;
			}
		}

		/// <summary>
		/// Reapplies the stored comparer after the same veto check as a click; before the first
		/// sort it does nothing.
		/// </summary>
		public void RestoreLastSorting(){
			if (lastComparer != null){
				bool canStart = true;
				if (CanStartSorting != null){
					CanStartSorting(ref canStart);
				}
				if (canStart){
					ListViewItemSorter = lastComparer;
				}
			}
		}

		/// <summary>
		/// Only the first header whose text matches exactly is used. If none matches, nothing
		/// happens. The requested direction is applied whichever column was sorted last.
		/// </summary>
		public void PermanentSort (bool Ascending, string columnName)
		{
			ascending = Ascending;
			foreach (ColumnHeader header in Columns) 
			{
				if (header.Text == columnName)
				{
					// Presetting the column and the inverse direction makes the click handler see
					// a repeat click and flip to the requested direction; e.g. Ascending true sets
					// ascending false, which the handler turns back to true.
					lastSortedColumn = header.Index;
					ascending = !Ascending;
					this.ListViewSorted_ColumnClick (this, new ColumnClickEventArgs(header.Index));
					break;
				}
			}
		}

		/// <summary>
		/// The requested direction is applied whichever column was sorted last.
		/// </summary>
		public void PermanentSort (bool Ascending, ColumnHeader column)
		{
			// Same approach as the overload by name: the handler flips !Ascending back to
			// Ascending.
			lastSortedColumn = column.Index;
			ascending = !Ascending;
			this.ListViewSorted_ColumnClick (this, new ColumnClickEventArgs(column.Index));
		}

		public void SetDoubleBuffering (bool enable)
		{
			this.SetStyle(ControlStyles.DoubleBuffer, enable );
		}
	
		/// <summary>
		/// Typed CollectionBase wrapper whose methods accept only ColumnHeaderSorter, so the
		/// indexer's cast holds for items added through them.
		/// </summary>
		public class ColumnHeaderSorterCollection : CollectionBase{
			public ColumnHeaderSorter this[int index]{
				get { return (ColumnHeaderSorter)this.List[index]; } 
				set	{ this.List[index] = value; } 
			}
			public int Add(ColumnHeaderSorter value){return this.List.Add(value);}
			public void AddRange(ColumnHeaderSorter[] value){
				foreach(ColumnHeaderSorter item in value)this.List.Add(item);
			}
			public int IndexOf(ColumnHeaderSorter value){ return this.List.IndexOf(value); } 
			public void Insert( int index, ColumnHeaderSorter value ){ this.List.Insert(index, value); } 
			public void Remove(ColumnHeaderSorter value){this.List.Remove(value);}
			public bool Contains(ColumnHeaderSorter value){return this.List.Contains(value);}
		}

		public class ColumnHeaderSorter : ColumnHeaderEx{

			private ComparerWrapper comparerWrapper;
			private SortingType sortingType;

			public SortingType SortingType {
				get { return sortingType; }
				set { sortingType = value; }
			}

			public ComparerWrapper ComparerWrapper {
				get { return comparerWrapper; }
				set { comparerWrapper = value; }
			}

			/// <summary>
			/// The shorter constructors default to width 120, String sorting, no wrapper and left
			/// alignment.
			/// </summary>
			public ColumnHeaderSorter () : this ("None", 120, SortingType.String, null, HorizontalAlignment.Left) {}
			public ColumnHeaderSorter (string name) : this (name, 120, SortingType.String, null, HorizontalAlignment.Left) {}
			public ColumnHeaderSorter (string name, SortingType type) : this (name, 120, type, null, HorizontalAlignment.Left) {}
			public ColumnHeaderSorter (string name, int width, SortingType type) : this (name, width, type, null, HorizontalAlignment.Left) {}
			public ColumnHeaderSorter (string name, int width, SortingType type, HorizontalAlignment textAlign) : this (name, width, type, null, textAlign) {}
			public ColumnHeaderSorter (string name, int width, ComparerWrapper comparerWrapper) : this (name, width, SortingType.String, comparerWrapper, HorizontalAlignment.Left) {}
			public ColumnHeaderSorter (string name, int width, SortingType type, ComparerWrapper comparerWrapper) : this (name, width, type, comparerWrapper, HorizontalAlignment.Left) {}
			
			public ColumnHeaderSorter (string name, int width, SortingType type, ComparerWrapper comparerWrapper, HorizontalAlignment textAlign) {
				this.Text = name;
				this.sortingType = type;
				this.Width = width;
				this.TextAlign = textAlign;
				this.comparerWrapper = comparerWrapper;
			}

			/// <summary>
			/// Copies the wrapper reference, so both headers share one ComparerWrapper, and a
			/// prototype set through either is seen by both.
			/// </summary>
			public ColumnHeaderSorter (ColumnHeaderSorter sorter) {
				this.Text = sorter.Text;
				this.sortingType = sorter.sortingType;
				this.Width = sorter.Width;
				this.TextAlign = sorter.TextAlign;
				this.comparerWrapper = sorter.comparerWrapper;
			}
		}

		public class StringComparer : IComparer {

			private int column;
			private bool asc;

			public StringComparer(int column, bool asc){
				this.column = column;
				this.asc = asc;
			}
				
			public int Compare(object x, object y){
				string str1 = ((ListViewItem)x).SubItems[column].Text;
				string str2 = ((ListViewItem)y).SubItems[column].Text;
	
				// string.Compare uses the current culture; negating the result reverses the order
				// for descending.
				int result = string.Compare(str1, str2);

				if (!asc){result = -result;}

				return result;
			}
		}

		public class IntComparer : IComparer {

			/// <summary>
			/// A new NumberFormatInfo has culture-independent defaults, so its group separator is a
			/// comma unless a caller changes this shared static.
			/// </summary>
			static public NumberFormatInfo SizeFormat = new NumberFormatInfo();

			private int column;
			private bool asc;

			public IntComparer(int column, bool asc){
				this.column = column;
				this.asc = asc;
			}
				
			public int Compare(object x, object y){
				string str1 = ((ListViewItem)x).SubItems[column].Text;
				string str2 = ((ListViewItem)y).SubItems[column].Text;
				
				int result = 0;

				try{
					// Group separators are stripped first, e.g. "1,024" becomes 1024; long.Parse
					// then uses the current culture.
					long n1 = long.Parse(str1.Replace(SizeFormat.CurrencyGroupSeparator, ""));
					long n2 = long.Parse(str2.Replace(SizeFormat.CurrencyGroupSeparator, ""));
					
					long diff = n1-n2;
					if (diff>0L){result = 1;
					}else if (diff<0L){result = -1;
					}else{result = 0;}
				}catch (FormatException){
					// Only FormatException falls back to text order; a number beyond long range
					// throws OverflowException out of Compare.
					result = string.Compare(str1, str2);
				}
				
				if (!asc){result = -result;}

				return result;
			}
		}
		
		public class DoubleComparer : IComparer {

			private int column;
			private bool asc;

			public DoubleComparer(int column, bool asc){
				this.column = column;
				this.asc = asc;
			}
				
			public int Compare(object x, object y){
				string str1 = ((ListViewItem)x).SubItems[column].Text;
				string str2 = ((ListViewItem)y).SubItems[column].Text;
				
				// Both '.' and ',' become the current culture's currency decimal separator, so
				// "1.5" and "1,5" parse alike. "1,234.5" ends up with two separators, fails to
				// parse and is compared as text.
				string sep = NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
				
				str1 = str1.Replace(".", sep);
				str1 = str1.Replace(",", sep);
				str2 = str2.Replace(".", sep);
				str2 = str2.Replace(",", sep);
				
				int result = 0;

				try{
					double n1 = double.Parse(str1);
					double n2 = double.Parse(str2);
					
					double diff = n1-n2;
					if (diff>0.0){result = 1;
					}else if (diff<0.0){result = -1;
					}else{result = 0;}
				}catch (FormatException){
					result = string.Compare(str1, str2);
				}
				
				if (!asc){result = -result;}

				return result;
			}
		}

		public class ImageSizeComparer : IComparer {

			private struct ImSize{
				public long x;
				public long y;
				public ImSize(long x, long y)
				{
					this.x = x;
					this.y = y;
				}
			}

			private int column;
			private bool asc;

			public ImageSizeComparer(int column, bool asc){
				this.column = column;
				this.asc = asc;
			}
				
			public int Compare(object x, object y){
				string str1 = ((ListViewItem)x).SubItems[column].Text;
				string str2 = ((ListViewItem)y).SubItems[column].Text;
				
				// Split uses a lower-case 'x' only. Text with no 'x' gives a one-element array,
				// and such cells are then compared as text.
				string[] n1 = str1.Split('x');
				string[] n2 = str2.Split('x');
				
				int result = 0;

				try{
					ImSize s1 = new ImSize(long.Parse(n1[0]), long.Parse(n1[1]));
					ImSize s2 = new ImSize(long.Parse(n2[0]), long.Parse(n2[1]));
					
					// Widths decide first and heights only break ties, e.g. 800x600 sorts after
					// 640x1024 ascending.
					long diff = s1.x - s2.x;

					//equal
					if (diff == 0L){
						diff = s1.y - s2.y;
						if (diff == 0L){
							result = 0;
						}else if (diff > 0L){
							result = 1;
						}else{
							result = -1;
						}
					}else if (diff > 0L){
						result = 1;
					}else{
						result = -1;
					}
				}catch (FormatException){
					result = string.Compare(str1, str2);
				}catch (IndexOutOfRangeException){
					result = string.Compare(str1, str2);
				}
				
				if (!asc){result = -result;}

				return result;
			}
		}

		public class DateTimeComparer : IComparer {

			private int column;
			private bool asc;

			public DateTimeComparer(int column, bool asc){
				this.column = column;
				this.asc = asc;
			}
				
			public int Compare(object x, object y){
				string str1 = ((ListViewItem)x).SubItems[column].Text;
				string str2 = ((ListViewItem)y).SubItems[column].Text;
				
				// The literal "undefined" is kept after every real date whichever the direction.
				// Two "undefined" cells are equal. Text that is no date, such as an empty cell,
				// counts as "undefined".
				DateTime d1, d2;
				// TryParse leaves d1 or d2 at its default on failure; those values are never
				// compared, because the undefined checks return first.
				if (!DateTime.TryParse(str1, out d1)){str1 = "undefined";}
				if (!DateTime.TryParse(str2, out d2)){str2 = "undefined";}
				if ("undefined" == str1 && "undefined" == str2){
					return 0;
				}
				if ("undefined" == str1){
					if (!asc){return -1;}
					return 1;
				}

				if ("undefined" == str2){
					if (!asc){return 1;}
					return -1;
				}

				// Parsing uses the current culture.
				int result = DateTime.Compare(d1,d2);

				if (!asc){result = -result;}

				return result;
			}
		}

		public class ComparerWrapper : IComparer {
			/// <summary>
			/// Base for custom column comparers; the click handler sets PrototypeComparer to the
			/// built-in comparer for the header's SortingType and Ascending to the direction before
			/// installing the wrapper.
			/// </summary>
			protected IComparer prototypeComparer;
			protected bool asc = true;
			
			public ComparerWrapper(){}

			/// <summary>
			/// The base implementation forwards to the prototype as is, so the prototype's own
			/// direction decides the order; asc is only stored for derived classes.
			/// </summary>
			public virtual int Compare(object x, object y){
				return prototypeComparer.Compare (x, y);
			}

			public IComparer PrototypeComparer {
				get { return prototypeComparer; }
				set { prototypeComparer = value; }
			}

			public bool Ascending {
				get { return asc; }
				set { asc = value; }
			}
		}

	}
}
