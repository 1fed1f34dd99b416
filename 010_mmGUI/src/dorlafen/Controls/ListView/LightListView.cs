using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using dorlafen.Controls.Actions;
using dorlafen.Controls.Common;
using Elegant.Grid;

namespace dorlafen.Controls.ListView
{
    /// <summary>
    /// Grid list of objects: one column per ColumnAttribute field of the items, one row per item.
    /// A header click sorts by that column with the column's IComparer, again reverses it;
    /// grouping puts the rows under one group row per value of the sorted (else the first) column.
    /// The selection is the selected items as an object[].
    /// </summary>
    public class LightListView : UnboundGridControl, ISupportInitialize
    {
        private readonly Dictionary<Column, KeyValuePair<FieldInfo, ColumnAttribute>> fields = new Dictionary<Column, KeyValuePair<FieldInfo, ColumnAttribute>>();
        private readonly Dictionary<Column, IOnModifyCellStyle> styleModifiers = new Dictionary<Column, IOnModifyCellStyle>();
        private readonly List<object> items = new List<object>();
        private Type itemType;
        private Column sortColumn;
        private bool ascending = true;
        private bool grouping;
        private bool fit;

        public event Action<object, MouseEventArgs> ItemMouseUp;
        public event Action<object> ItemDoubleClick;

        public LightListView(ActionListViewObserver observer)
        {
            FullRowFocus = true;
            ImageList = ControlManager.IconsKeeper.ImageList;
            View.ReadOnly = true;
            ColumnHeaderClicked += LightListView_ColumnHeaderClicked;
            View.MouseDown += View_MouseDown;
            View.MouseUp += delegate (object s, MouseEventArgs e) { if (ItemMouseUp != null) ItemMouseUp(ItemAt(e.Location), e); };
            View.CellDoubleClick += delegate (object s, DataGridViewCellEventArgs e)
            {
                object item = e.RowIndex < 0 ? null : RowItem(e.RowIndex);
                if (item != null && ItemDoubleClick != null) ItemDoubleClick(item);
            };
            observer.Attach(this);
        }

        /// <summary>
        /// The selected items (object[]); empty when nothing is selected.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                var res = new List<object>();
                foreach (Row row in SelectedRows)
                    if (row is Elegant.Grid.DataRow && row.Tag != null)
                        res.Add(row.Tag);
                return res.ToArray();
            }
        }

        public void BeginInit() { BeginUpdate(); }

        public void EndInit() { EndUpdate(); }

        /// <summary>
        /// Shows the items of the updater, keeping the selection of rows with the same first
        /// column text.
        /// </summary>
        public void OnFillList<T>(ColumnAttributeUpdater<T> updater)
        {
            if (itemType != typeof(T))
                MakeColumns(ColumnAttributeUpdater<T>.Columns, typeof(T));
            items.Clear();
            foreach (T item in updater.Items)
                items.Add(item);
            Rebuild();
        }

        public void OnAllowColumnGroup(object obj)
        {
            grouping = !grouping;
            Rebuild();
        }

        public void OnFitGrid(object obj)
        {
            fit = !fit;
            View.AutoSizeColumnsMode = fit ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
        }

        /// <summary>
        /// Lets the user choose the columns shown.
        /// </summary>
        public void OnColumns(object obj)
        {
            using (var form = new Form { Text = "Columns", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(240, 260),
                StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var list = new CheckedListBox { Bounds = new Rectangle(8, 8, 224, 210), CheckOnClick = true };
                foreach (Column c in Columns)
                    list.Items.Add(c.HeaderText, c.Visible);
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(76, 228, 75, 23) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(157, 228, 75, 23) };
                form.Controls.AddRange(new Control[] { list, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog(FindForm()) != DialogResult.OK)
                    return;
                for (int i = 0; i < Columns.Count; i++)
                    Columns[i].Visible = list.GetItemChecked(i);
            }
        }

        public void AdjustScrollBars()
        {
            VerticalScrollBarVisible = true;
            HorizontalScrollBarVisible = !fit;
            View.PerformLayout();
        }

        private void MakeColumns(List<KeyValuePair<FieldInfo, ColumnAttribute>> columns, Type type)
        {
            BeginUpdate();
            Columns.Clear();
            fields.Clear();
            styleModifiers.Clear();
            foreach (var pair in columns)
            {
                var column = new Column { HeaderText = pair.Value.Name, Width = pair.Value.Width, AllowEditing = false };
                fields[column] = pair;
                if (pair.Value.ModifyCellStyleType != null)
                {
                    styleModifiers[column] = (IOnModifyCellStyle)Activator.CreateInstance(pair.Value.ModifyCellStyleType);
                    ((TextCellStyle)column.CellStyles[typeof(TextCellStyle)]).CustomContentViewerType = typeof(StyledCellViewer);
                }
                Columns.Add(column);
            }
            itemType = type;
            sortColumn = null;
            EndUpdate();
        }

        private string Text(object item, Column column)
        {
            return Convert.ToString(fields[column].Key.GetValue(item));
        }

        private void Rebuild()
        {
            var selected = new HashSet<string>();
            Column key = Columns.Count == 0 ? null : Columns[0];
            foreach (object item in (object[])SelectedItem)
                selected.Add(Text(item, key));

            var sorted = new List<object>(items);
            if (sortColumn != null)
            {
                var comparer = (IComparer)Activator.CreateInstance(fields[sortColumn].Value.SortingType ?? typeof(StringSorting));
                Column c = sortColumn;
                MergeSort(sorted, (a, b) => (ascending ? 1 : -1) * comparer.Compare(Text(a, c), Text(b, c)));
            }
            BeginUpdate();
            Rows.Clear();
            Column groupColumn = sortColumn ?? key;
            var groups = new Dictionary<string, GroupRow>();
            foreach (object item in sorted)
            {
                Elegant.Grid.DataRow row = NewDataRow();
                row.Tag = item;
                foreach (Column column in Columns)
                    row.AddNewCell(typeof(TextCell), column).DataValue = Text(item, column);
                if (!grouping || groupColumn == null)
                {
                    Rows.Add(row);
                    continue;
                }
                string value = Text(item, groupColumn);
                GroupRow group;
                if (!groups.TryGetValue(value, out group))
                {
                    groups[value] = group = NewGroupRow();
                    group.Text = groupColumn.HeaderText + ": " + value;
                    group.Expanded = true;
                    Rows.Add(group);
                }
                group.Rows.Add(row);
            }
            EndUpdate();
            View.ClearSelection();
            foreach (DataGridViewRow viewRow in View.Rows)
            {
                object item = RowItem(viewRow.Index);
                if (item != null && selected.Contains(Text(item, key)))
                    viewRow.Selected = true;
            }
        }

        /// <summary>
        /// Stable sort, so rows equal in the sorted column keep their order.
        /// </summary>
        private static void MergeSort(List<object> list, Comparison<object> compare)
        {
            var indexed = new List<KeyValuePair<int, object>>();
            for (int i = 0; i < list.Count; i++)
                indexed.Add(new KeyValuePair<int, object>(i, list[i]));
            indexed.Sort((a, b) => { int r = compare(a.Value, b.Value); return r != 0 ? r : a.Key.CompareTo(b.Key); });
            for (int i = 0; i < list.Count; i++)
                list[i] = indexed[i].Value;
        }

        private object RowItem(int viewRowIndex)
        {
            Cell cell = Columns.Count == 0 ? null : CellAt(viewRowIndex, 0);
            return cell == null ? null : cell.Row.Tag;
        }

        private object ItemAt(Point p)
        {
            DataGridView.HitTestInfo hit = View.HitTest(p.X, p.Y);
            return hit.RowIndex < 0 ? null : RowItem(hit.RowIndex);
        }

        private void View_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            DataGridView.HitTestInfo hit = View.HitTest(e.X, e.Y);
            if (hit.RowIndex >= 0 && !View.Rows[hit.RowIndex].Selected)
            {
                View.ClearSelection();
                View.Rows[hit.RowIndex].Selected = true;
            }
        }

        private void LightListView_ColumnHeaderClicked(object sender, Cell cell, Point p)
        {
            ascending = cell.Column == sortColumn ? !ascending : true;
            sortColumn = cell.Column;
            Rebuild();
        }

        /// <summary>
        /// Draws the cells of a column that has an IOnModifyCellStyle: the style it gives for the
        /// row's item (e.g. an icon) and the text.
        /// </summary>
        private class StyledCellViewer : ICellContentViewer
        {
            public Size Measure(Cell cell, Graphics g)
            {
                return Size.Ceiling(g.MeasureString(Convert.ToString(cell.DisplayValue), cell.GridControl.Font)) + new Size(20, 0);
            }

            public void Paint(Cell cell, Graphics g)
            {
                var list = (LightListView)cell.GridControl;
                CellStyle style = cell.GetInheritedStyleClone();
                list.styleModifiers[cell.Column].OnModifyCellStyle(cell.Row.Tag, new ModifyCellStyleEventArgs(cell, style));
                Rectangle r = cell.ContentRectangle;
                int x = r.X + 2;
                if (style.LeftImageIndex >= 0 && style.LeftImageIndex < list.ImageList.Images.Count)
                {
                    Image img = list.ImageList.Images[style.LeftImageIndex];
                    g.DrawImage(img, x, r.Y + (r.Height - img.Height) / 2);
                    x += img.Width + 2;
                }
                bool selected = cell.Row.Index >= 0 && list.View.Rows[cell.Row.Index].Selected;
                TextRenderer.DrawText(g, Convert.ToString(cell.DisplayValue), list.Font, new Rectangle(x, r.Y, r.Right - x, r.Height),
                    selected ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
