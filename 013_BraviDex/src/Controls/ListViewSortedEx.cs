/*
 * Extends ListViewEx with a header context menu for hiding a column or opening the column dialog,
 * and with sorting by the same comparers as ListViewSorted. The nested holder is registered as
 * ComparerHolder in the constructor. Its GetComparer builds a comparer from the column's
 * SortingType, records it in lastComparer and returns either it or the header's ComparerWrapper.
 * RestoreLastSorting reapplies the recorded comparer.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using BraviDex.Controls;

namespace BraviDex.Controls
{
	public class ListViewSortedEx : ListViewEx {
		
		private IComparer lastComparer = null;
		
		private class ComparerHolderSorter : IComparerHolder
		{
			private ListViewSortedEx lv;
			
			public ComparerHolderSorter (ListViewSortedEx lv)
			{
				this.lv = lv;
			}
			
			/// <summary>
			/// Each sorting type is mapped to the same comparer ListViewSorted picks for it.
			/// </summary>
			IComparer ListViewEx.IComparerHolder.GetComparer(int column, bool asc) {
				if (this.lv.ColumnsEx [column] is ListViewSorted.ColumnHeaderSorter)
				{
					ListViewSorted.ColumnHeaderSorter sorter = this.lv.ColumnsEx[column] as ListViewSorted.ColumnHeaderSorter;
					switch(sorter.SortingType){
						case ListViewSorted.SortingType.DateTime:
							this.lv.lastComparer = new ListViewSorted.DateTimeComparer (column, asc);
							break;
						case ListViewSorted.SortingType.Int:
							this.lv.lastComparer = new ListViewSorted.IntComparer (column, asc);
							break;
						case ListViewSorted.SortingType.String:
							this.lv.lastComparer = new ListViewSorted.StringComparer (column, asc);
							break;
						case ListViewSorted.SortingType.Double:
							this.lv.lastComparer = new ListViewSorted.DoubleComparer (column, asc);
							break;
						case ListViewSorted.SortingType.DOUBLE_DESC_SORT:
							this.lv.lastComparer = new ListViewSorted.DoubleComparer (column, !asc);
							break;
						case ListViewSorted.SortingType.ImageSize:
							this.lv.lastComparer = new ListViewSorted.ImageSizeComparer (column, asc);
							break;
					}
					// lastComparer keeps the inner comparer; what gets returned is the wrapper,
					// with that comparer as its prototype.
					if ((this.lv.ColumnsEx [column] as ListViewSorted.ColumnHeaderSorter).ComparerWrapper != null){
						(this.lv.ColumnsEx [column] as ListViewSorted.ColumnHeaderSorter).ComparerWrapper.PrototypeComparer = this.lv.lastComparer;
						return (this.lv.ColumnsEx [column] as ListViewSorted.ColumnHeaderSorter).ComparerWrapper;
					}
				}else {
					// Headers of other types are sorted as plain text.
					this.lv.lastComparer = new ListViewSorted.StringComparer (column, asc);
				}
				
				return this.lv.lastComparer;
			}
		}
		
		public ListViewSortedEx()
		{
			// HideSelection false keeps the selection highlighted when the list loses focus.
			HeaderContextMenu = new ContextMenu ();
			HideSelection = false;

			this.menuItemHide    = new MenuItem("Hide", new EventHandler (this.menu_hide_column_Click));
			this.menuItemColumns = new MenuItem("Columns...", new EventHandler (this.menu_customize_Click));
			HeaderContextMenu.MenuItems.AddRange (new MenuItem[] {menuItemColumns, menuItemHide});
			HeaderContextMenu.Popup += new EventHandler(HeaderContextMenu_Popup);

			ComparerHolder = new ListViewSortedEx.ComparerHolderSorter (this);
		}
		
		private MenuItem menuItemHide;
		private MenuItem menuItemColumns;

		private void HeaderContextMenu_Popup(object sender, EventArgs e){
			menuItemColumns.Enabled = true;
			menuItemHide.Enabled = true;
			// LastContextMenuHeaderItem below 1 means the first header or none; Hide is then
			// enabled only if CanHideFirstColumn allows it.
			if (LastContextMenuHeaderItem < 1){
				menuItemHide.Enabled = CanHideFirstColumn;
			}
		}

		/// <summary>
		/// Declared without new, so it hides ListView.Columns only for callers typed as
		/// ListViewSortedEx; through a ListView reference the base collection is returned.
		/// </summary>
		public ColumnHeaderCollectionEx Columns{
			get { return ColumnsEx; }
		}

		/// <summary>
		/// Iterate trough hidden columns and display them
		/// </summary>
		/// <returns>List of displayed columns</returns>
		public ArrayList ShowHiddenColumns(){
			ArrayList list = new ArrayList ();
			for (int i = 0; i < ColumnsEx.Count; i++){
				ColumnHeaderEx header = ColumnsEx[i];

				if (!header.Visible){
					list.Add (header);
					header.Visible = true;
				}
			}
			return list;
		}
		
		/// <summary>
		/// Hide all columns from given list
		/// </summary>
		/// <param name="headers">List of columns to hide</param>
		public void RestoreHiddenColumns(ArrayList headers){
			foreach(ColumnHeaderEx header in headers){
				header.Visible = false;
			}
		}

		private void menu_hide_column_Click(object sender, EventArgs e){
			// don't hide the last column
			int viscount = 0;
			
			for (int i = 0; i < Columns.Count; ++i){
				if (Columns[i].Visible){
					viscount++;
				}
			}

			// At least one column must stay visible, so Hide does nothing when one or none is
			// visible.
			if (viscount < 2){
				return;
			}
			
			int lastItem = LastContextMenuHeaderItem;
			
			if (lastItem < 0){
				return;
			}

			int visibleColumn = 0;
			int index = 0;
			
			// LastContextMenuHeaderItem counts visible columns only, so the loop skips hidden
			// ones; e.g. with A visible, B hidden and C visible, item 1 hides C.
			while (true){
				if (Columns[index++].Visible){
					if (visibleColumn == lastItem){
						Columns[index - 1].Visible = false;
						return;
					}
					++visibleColumn;
				}
			}
		}

		private void menu_customize_Click(object sender, EventArgs e){
			ShowCustomizeDialog ();
		}
		
		/// <summary>
		/// Restore last set sorting.
		/// </summary>
		public void RestoreLastSorting(){
			if (lastComparer != null){
				this.ListViewItemSorter = lastComparer;
			}
		}
	}
}
