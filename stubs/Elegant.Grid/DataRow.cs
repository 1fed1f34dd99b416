// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;

namespace Elegant.Grid
{
    /// <summary>
    /// A row of cells, one a column.
    /// </summary>
    public class DataRow : Row
    {
        public CellCollection Cells { get { return Children; } }

        /// <summary>
        /// Adds a cell of cellType (a Cell type) under column and returns it.
        /// </summary>
        public Cell AddNewCell(Type cellType, Column column)
        {
            var cell = (Cell)Activator.CreateInstance(cellType);
            cell.Row = this;
            cell.Column = column;
            cell.GridControl = GridControl;
            Children.Add(cell);
            return cell;
        }
    }
}
