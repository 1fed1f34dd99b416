// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;

namespace Elegant.Grid
{
    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(Cell cell) { Cell = cell; }
        public Cell Cell { get; private set; }
    }
}
