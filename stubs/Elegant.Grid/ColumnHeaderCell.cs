// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
namespace Elegant.Grid
{
    /// <summary>
    /// The header cell of a column.
    /// </summary>
    public class ColumnHeaderCell : Cell
    {
        internal ColumnHeaderCell(GridControlBase grid, Column column)
        {
            GridControl = grid;
            Column = column;
        }
    }
}
