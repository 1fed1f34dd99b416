// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;

namespace Elegant.Grid
{
    /// <summary>
    /// The style a cell is about to be drawn with; a handler may change it.
    /// </summary>
    public class ModifyCellStyleEventArgs : EventArgs
    {
        public ModifyCellStyleEventArgs(Cell cell, CellStyle style) { Cell = cell; Style = style; }
        public Cell Cell { get; private set; }
        public CellStyle Style { get; private set; }
    }
}
