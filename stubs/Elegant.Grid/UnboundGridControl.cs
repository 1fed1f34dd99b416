// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Grid
{
    /// <summary>
    /// A grid that holds its own rows: data rows of cells and group rows that expand and collapse.
    /// </summary>
    public class UnboundGridControl : GridControlBase
    {
        private readonly RowCollection rows;
        private readonly List<Row> shown = new List<Row>();

        public UnboundGridControl()
        {
            rows = new RowCollection(this);
            View.SelectionChanged += delegate { if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty); };
            View.CellClick += View_CellClick;
            View.RowPostPaint += View_RowPostPaint;
        }

        /// <summary>
        /// A group row's caption spans the whole row.
        /// </summary>
        private void View_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            var group = e.RowIndex < shown.Count ? shown[e.RowIndex] as GroupRow : null;
            if (group == null)
                return;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            var bounds = new Rectangle(e.RowBounds.X, e.RowBounds.Y, e.RowBounds.Width, e.RowBounds.Height - 1);
            e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Control, bounds);
            using (var font = new Font(View.Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, (group.Expanded ? "- " : "+ ") + group.Text, font, bounds,
                    selected ? SystemColors.HighlightText : SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }

        public event EventHandler SelectionChanged;

        public RowCollection Rows { get { return rows; } }

        public bool FullRowFocus
        {
            get { return View.SelectionMode == DataGridViewSelectionMode.FullRowSelect; }
            set { View.SelectionMode = value ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect; }
        }

        public bool ShowSelectionAlways { get; set; }

        /// <summary>
        /// The selected rows, top to bottom.
        /// </summary>
        public Row[] SelectedRows
        {
            get
            {
                var res = new List<Row>();
                foreach (DataGridViewRow r in View.SelectedRows)
                    res.Add(shown[r.Index]);
                res.Sort((a, b) => a.Index.CompareTo(b.Index));
                return res.ToArray();
            }
        }

        /// <summary>
        /// A new data row of this grid, not yet added to Rows.
        /// </summary>
        public DataRow NewDataRow()
        {
            return new DataRow { GridControl = this };
        }

        public GroupRow NewGroupRow()
        {
            return new GroupRow(this);
        }

        internal protected override void OnRowsChanged()
        {
            if (IsUpdating)
                return;
            var selected = new HashSet<Row>(SelectedRows);
            foreach (Row r in shown)
                r.Index = -1;
            shown.Clear();
            View.Rows.Clear();
            foreach (Row r in rows)
                Lay(r);
            View.ClearSelection();
            foreach (Row r in shown)
                if (selected.Contains(r))
                    View.Rows[r.Index].Selected = true;
        }

        private void Lay(Row row)
        {
            row.GridControl = this;
            row.Index = shown.Count;
            shown.Add(row);
            int index = View.Rows.Add();
            var group = row as GroupRow;
            if (group != null)
            {
                DataGridViewRow viewRow = View.Rows[index];
                viewRow.DefaultCellStyle.Font = new Font(View.Font, FontStyle.Bold);
                viewRow.ReadOnly = true;
                int first = FirstShownColumn();
                if (first >= 0)
                    viewRow.Cells[first].Value = (group.Expanded ? "- " : "+ ") + group.Text;
                if (group.Expanded)
                    foreach (Row child in group.Rows)
                        Lay(child);
                return;
            }
            foreach (Cell cell in row.Children)
            {
                cell.GridControl = this;
                WriteCellValue(cell, cell.DataValue);
            }
        }

        private int FirstShownColumn()
        {
            DataGridViewColumn first = null;
            foreach (DataGridViewColumn c in View.Columns)
                if (c.Visible && (first == null || c.DisplayIndex < first.DisplayIndex))
                    first = c;
            return first == null ? -1 : first.Index;
        }

        private void View_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < shown.Count && shown[e.RowIndex] is GroupRow)
            {
                var group = (GroupRow)shown[e.RowIndex];
                group.Expanded = !group.Expanded;
            }
        }

        internal protected override Cell CellAt(int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex >= shown.Count)
                return null;
            return shown[rowIndex].Children.FindByColumn(ColumnOf(columnIndex));
        }

        internal override void WriteCellValue(Cell cell, object value)
        {
            if (cell.Row == null || cell.Row.Index < 0 || cell.Row.Index >= View.Rows.Count || cell.Column == null
                || cell.Column.ViewColumn == null || cell.Column.ViewColumn.Index < 0)
                return;
            View.Rows[cell.Row.Index].Cells[cell.Column.ViewColumn.Index].Value = value;
        }
    }
}
