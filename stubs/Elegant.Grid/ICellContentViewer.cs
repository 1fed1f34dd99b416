// Stand-in for Elegant.Grid (third-party grid, not available here), built on DataGridView.
using System.Drawing;

namespace Elegant.Grid
{
    /// <summary>
    /// Draws a cell's content itself; named by a style's CustomContentViewerType.
    /// </summary>
    public interface ICellContentViewer
    {
        Size Measure(Cell cell, Graphics g);
        void Paint(Cell cell, Graphics g);
    }
}
