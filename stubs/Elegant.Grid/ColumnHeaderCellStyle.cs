// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System;

namespace Elegant.Grid
{
    public class ColumnHeaderCellStyle : CellStyle
    {
        /// <summary>
        /// An ICellContentViewer type that draws the header cell instead of its text.
        /// </summary>
        public Type CustomContentViewerType { get; set; }
    }
}
