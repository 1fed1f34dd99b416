using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace dorlafen.Controls.Controls
{
    /// <summary>
    /// Details list that sorts by a column when its header is clicked, as the column's SortingType
    /// says; a second click on the same column reverses the order.
    /// </summary>
    public class ListViewSorted : System.Windows.Forms.ListView
    {
        public enum SortingType { SortByString, SortByNumeric, SortByDate }

        public class ColumnHeaderSorter : ColumnHeader
        {
            public readonly SortingType Sorting;

            public ColumnHeaderSorter(string text, SortingType sorting) : this(text, 60, sorting) { }

            public ColumnHeaderSorter(string text, int width, SortingType sorting)
            {
                Text = text;
                Width = width;
                Sorting = sorting;
            }
        }

        private int sortColumn = -1;
        private bool ascending = true;

        public ListViewSorted()
        {
            ColumnClick += ListViewSorted_ColumnClick;
        }

        private void ListViewSorted_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ascending = e.Column == sortColumn ? !ascending : true;
            sortColumn = e.Column;
            var header = Columns[e.Column] as ColumnHeaderSorter;
            ListViewItemSorter = new ItemComparer(e.Column, header == null ? SortingType.SortByString : header.Sorting, ascending);
            Sort();
        }

        private class ItemComparer : IComparer
        {
            private readonly int column;
            private readonly SortingType sorting;
            private readonly bool ascending;

            public ItemComparer(int column, SortingType sorting, bool ascending)
            {
                this.column = column;
                this.sorting = sorting;
                this.ascending = ascending;
            }

            private static string Text(object item, int column)
            {
                var lvi = (ListViewItem)item;
                return column < lvi.SubItems.Count ? lvi.SubItems[column].Text : "";
            }

            public int Compare(object x, object y)
            {
                string a = Text(x, column), b = Text(y, column);
                int res;
                decimal na, nb;
                DateTime da, db;
                if (sorting == SortingType.SortByNumeric && decimal.TryParse(a, NumberStyles.Any, CultureInfo.CurrentCulture, out na)
                    && decimal.TryParse(b, NumberStyles.Any, CultureInfo.CurrentCulture, out nb))
                    res = na.CompareTo(nb);
                else if (sorting == SortingType.SortByDate && DateTime.TryParse(a, out da) && DateTime.TryParse(b, out db))
                    res = da.CompareTo(db);
                else
                    res = string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
                return ascending ? res : -res;
            }
        }
    }
}
