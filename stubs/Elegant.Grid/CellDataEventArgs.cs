// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;

namespace Elegant.Grid
{
    /// <summary>
    /// A cell's value on its way to display; a handler may replace it through NewValue.
    /// </summary>
    public class CellDataEventArgs : EventArgs
    {
        public CellDataEventArgs(Cell cell) { Cell = cell; NewValue = cell.DataValue; }
        public Cell Cell { get; private set; }
        public object NewValue { get; set; }
    }
}
