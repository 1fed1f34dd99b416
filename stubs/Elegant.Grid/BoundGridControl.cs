// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Grid
{
    /// <summary>
    /// A grid that shows the rows of a data source (e.g. a DataTable) in the columns whose
    /// DataPropertyName names its fields.
    /// </summary>
    public class BoundGridControl : GridControlBase
    {
        public BoundGridControl()
        {
            View.SelectionChanged += delegate { if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty); };
        }

        public event EventHandler SelectionChanged;

        public object DataSource
        {
            get { return View.DataSource; }
            set { View.DataSource = value; foreach (Column c in Columns) c.Sync(); }
        }

        public string DataMember
        {
            get { return View.DataMember; }
            set { View.DataMember = value; }
        }

        public bool AllowColumnSorting
        {
            get { return Columns.Count == 0 || Columns[0].AllowSorting; }
            set { foreach (Column c in Columns) c.AllowSorting = value; }
        }

        public bool AllowRowSelection
        {
            get { return View.SelectionMode == DataGridViewSelectionMode.FullRowSelect; }
            set { View.SelectionMode = value ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect; }
        }

        public Color CellVerticalBorderColor
        {
            get { return View.GridColor; }
            set { View.GridColor = value; }
        }

        // Group-by box of the real grid: this grid has no grouping.
        public bool AllowGroupRowSelection { get; set; }
        public Font GroupByBoxInfoTextFont { get; set; }

        /// <summary>
        /// Reads the data source again.
        /// </summary>
        public void ResetBinding()
        {
            if (DataSource != null)
                ((CurrencyManager)BindingContext[DataSource, DataMember ?? ""]).Refresh();
        }

        /// <summary>
        /// The data source item shown at row index, or null past the last row.
        /// </summary>
        public object GetDataSourceItemByRowIndex(int index)
        {
            return index >= 0 && index < View.Rows.Count ? View.Rows[index].DataBoundItem : null;
        }

        public object[] SelectedDataSourceItems
        {
            get
            {
                var rows = new List<DataGridViewRow>();
                foreach (DataGridViewRow r in View.SelectedRows)
                    rows.Add(r);
                rows.Sort((a, b) => a.Index.CompareTo(b.Index));
                return rows.ConvertAll(r => r.DataBoundItem).ToArray();
            }
        }

        public void EditFocusedCell()
        {
            View.BeginEdit(true);
        }

        internal protected override Cell CellAt(int rowIndex, int columnIndex)
        {
            Column column = ColumnOf(columnIndex);
            if (rowIndex < 0 || rowIndex >= View.Rows.Count || column == null)
                return null;
            var cell = (Cell)Activator.CreateInstance(column.CellType);
            cell.Row = new Row { GridControl = this, Index = rowIndex };
            cell.Column = column;
            cell.GridControl = this;
            return cell;
        }

        internal override object ReadCellValue(Cell cell, object stored)
        {
            return cell.Row == null || cell.Row.Index < 0 || cell.Row.Index >= View.Rows.Count || cell.Column.ViewColumn == null
                ? stored : View.Rows[cell.Row.Index].Cells[cell.Column.ViewColumn.Index].Value;
        }

        internal override void WriteCellValue(Cell cell, object value)
        {
            if (cell.Row != null && cell.Row.Index >= 0 && cell.Row.Index < View.Rows.Count && cell.Column.ViewColumn != null)
                View.Rows[cell.Row.Index].Cells[cell.Column.ViewColumn.Index].Value = value;
        }
    }
}
