// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;

namespace Elegant.Grid
{
    public class ColumnEventArgs : EventArgs
    {
        public ColumnEventArgs(Column column) { Column = column; }
        public Column Column { get; private set; }
    }
}
