// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elegant.Grid
{
    /// <summary>
    /// A column of the grid; it shows as a DataGridView column once added to a grid's Columns.
    /// </summary>
    public class Column : Component
    {
        private string headerText = "";
        private bool visible = true;
        private int width = 100;
        private int minimumWidth = 5;
        private float fillWeight = 100;
        private bool allowEditing = true;
        private bool allowResizing = true;
        private bool allowSorting = true;
        private string dataPropertyName = "";
        private readonly CellStyle.Collection cellStyles = new CellStyle.Collection();

        internal DataGridViewColumn ViewColumn;

        public string HeaderText { get { return headerText; } set { headerText = value ?? ""; Sync(); } }
        public bool Visible { get { return visible; } set { visible = value; Sync(); } }
        public int Width
        {
            get { return ViewColumn != null ? ViewColumn.Width : width; }
            set { width = value; if (ViewColumn != null) ViewColumn.Width = Math.Max(value, ViewColumn.MinimumWidth); }
        }
        public int MinimumWidth { get { return minimumWidth; } set { minimumWidth = value; Sync(); } }
        public float FillWeight { get { return fillWeight; } set { fillWeight = value; Sync(); } }
        public bool AllowEditing { get { return allowEditing; } set { allowEditing = value; Sync(); } }
        public bool AllowResizing { get { return allowResizing; } set { allowResizing = value; Sync(); } }
        public bool AllowSorting { get { return allowSorting; } set { allowSorting = value; Sync(); } }
        public string DataPropertyName { get { return dataPropertyName; } set { dataPropertyName = value ?? ""; Sync(); } }
        /// <summary>
        /// The kind of cell (a Cell type) the column shows; CheckBoxCell gives check boxes.
        /// </summary>
        public Type CellType { get; set; } = typeof(TextCell);
        public string MappingDisplayDataMember { get; set; }
        public string MappingValueDataMember { get; set; }
        public CellStyle.Collection CellStyles { get { return cellStyles; } }

        internal DataGridViewColumn CreateViewColumn()
        {
            ViewColumn = typeof(CheckBoxCell).IsAssignableFrom(CellType)
                ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                : new DataGridViewTextBoxColumn();
            Sync();
            ViewColumn.Width = Math.Max(width, ViewColumn.MinimumWidth);
            return ViewColumn;
        }

        internal void Sync()
        {
            if (ViewColumn == null)
                return;
            ViewColumn.HeaderText = headerText;
            ViewColumn.Visible = visible;
            ViewColumn.MinimumWidth = Math.Max(2, minimumWidth);
            ViewColumn.FillWeight = fillWeight;
            ViewColumn.ReadOnly = !allowEditing;
            ViewColumn.Resizable = allowResizing ? DataGridViewTriState.True : DataGridViewTriState.False;
            ViewColumn.SortMode = allowSorting && ViewColumn.DataGridView != null && ViewColumn.DataGridView.DataSource != null ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            ViewColumn.DataPropertyName = dataPropertyName;
        }
    }
}
