// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
namespace Elegant.Grid
{
    /// <summary>
    /// A row with a caption that holds other rows, shown under it while it is expanded; a click on
    /// it expands or collapses it.
    /// </summary>
    public class GroupRow : Row
    {
        private readonly RowCollection rows;
        private string text = "";
        private bool expanded;

        internal GroupRow(GridControlBase grid)
        {
            GridControl = grid;
            rows = new RowCollection(grid);
        }

        public RowCollection Rows { get { return rows; } }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; if (GridControl != null) GridControl.OnRowsChanged(); }
        }

        public bool Expanded
        {
            get { return expanded; }
            set { expanded = value; if (GridControl != null) GridControl.OnRowsChanged(); }
        }
    }
}
