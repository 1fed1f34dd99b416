// Stand-in for SourceGrid.GridVirtual (SourceGrid grid library): a scrollable grid whose rows, columns
// and cells a subclass supplies. Fixed rows and columns stay in place while the rest scrolls; cells are
// painted range by range through PaintCell; a Resizable controller lets the user drag the edges in the
// fixed rows and columns to resize.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevAge.Drawing;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;

namespace SourceGrid
{
    public abstract class GridVirtual : ScrollableControl
    {
        const int ResizeGrip = 3;
        int[] rowY = new int[1], colX = new int[1];
        int resizeRow = -1, resizeCol = -1;

        protected GridVirtual()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            AutoScroll = true;
            BackColor = SystemColors.Window;
            Rows = CreateRowsObject();
            Columns = CreateColumnsObject();
        }

        public RowsBase Rows { get; private set; }
        public ColumnsBase Columns { get; private set; }
        public int FixedRows { get; set; }
        public int FixedColumns { get; set; }
        public ControllerContainer Controller { get; } = new ControllerContainer();
        public ToolTip ToolTip { get; } = new ToolTip();
        public Position MouseCellPosition { get; private set; } = Position.Empty;
        public virtual bool EnableSort { get; set; }

        protected abstract RowsBase CreateRowsObject();
        protected abstract ColumnsBase CreateColumnsObject();
        public abstract ICellVirtual GetCell(int col, int row);

        public CellResizeMode CellResizeMode
        {
            get
            {
                CellResizeMode mode = CellResizeMode.None;
                foreach (Resizable r in Controller.Resizers)
                    mode |= r.ResizeMode;
                return mode;
            }
        }

        public virtual Range PositionToCellRange(Position position) { return new Range(position, position); }

        /// <summary>
        /// Rows and columns may have changed: the scroll size follows them before repainting.
        /// </summary>
        public override void Refresh()
        {
            Measure();
            AutoScrollMinSize = new Size(colX[colX.Length - 1], rowY[rowY.Length - 1]);
            base.Refresh();
        }

        void Measure()
        {
            rowY = new int[Rows.Count + 1];
            for (int i = 0; i < rowY.Length - 1; i++)
                rowY[i + 1] = rowY[i] + Rows.GetHeight(i);
            colX = new int[Columns.Count + 1];
            for (int i = 0; i < colX.Length - 1; i++)
                colX[i + 1] = colX[i] + (Columns.IsColumnVisible(i) ? Columns.GetWidth(i) : 0);
        }

        int FixedRowCount { get { return Math.Min(FixedRows, rowY.Length - 1); } }
        int FixedColCount { get { return Math.Min(FixedColumns, colX.Length - 1); } }
        int RowTop(int row) { return rowY[row] + (row < FixedRowCount ? 0 : AutoScrollPosition.Y); }
        int ColLeft(int col) { return colX[col] + (col < FixedColCount ? 0 : AutoScrollPosition.X); }

        Rectangle CellRectangle(int row, int col)
        {
            return new Rectangle(ColLeft(col), RowTop(row), colX[col + 1] - colX[col], rowY[row + 1] - rowY[row]);
        }

        public Rectangle RangeToRectangle(Range range)
        {
            return Rectangle.Union(CellRectangle(range.Start.Row, range.Start.Column), CellRectangle(range.End.Row, range.End.Column));
        }

        int RowAt(int y)
        {
            for (int i = 0; i < rowY.Length - 1; i++)
            {
                int top = RowTop(i);
                if ((i >= FixedRowCount && y < rowY[FixedRowCount]) || y < top)
                    continue;
                if (y < top + rowY[i + 1] - rowY[i])
                    return i;
            }
            return -1;
        }

        int ColAt(int x)
        {
            for (int i = 0; i < colX.Length - 1; i++)
            {
                int left = ColLeft(i);
                if ((i >= FixedColCount && x < colX[FixedColCount]) || x < left)
                    continue;
                if (x < left + colX[i + 1] - colX[i])
                    return i;
            }
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (rowY.Length != Rows.Count + 1 || colX.Length != Columns.Count + 1)
                Measure();
            int fr = FixedRowCount, fc = FixedColCount, rows = rowY.Length - 1, cols = colX.Length - 1;
            int r0 = fr, r1 = rows - 1, c0 = fc, c1 = cols - 1;
            while (r0 <= r1 && RowTop(r0) + rowY[r0 + 1] - rowY[r0] <= rowY[fr]) r0++;
            while (r1 >= r0 && RowTop(r1) >= ClientSize.Height) r1--;
            while (c0 <= c1 && ColLeft(c0) + colX[c0 + 1] - colX[c0] <= colX[fc]) c0++;
            while (c1 >= c0 && ColLeft(c1) >= ClientSize.Width) c1--;

            GraphicsCache cache = new GraphicsCache(e.Graphics);
            PaintRange(cache, r0, c0, r1, c1);
            PaintRange(cache, 0, c0, fr - 1, c1);
            PaintRange(cache, r0, 0, r1, fc - 1);
            PaintRange(cache, 0, 0, fr - 1, fc - 1);
        }

        void PaintRange(GraphicsCache cache, int r0, int c0, int r1, int c1)
        {
            if (r0 <= r1 && c0 <= c1)
                OnRangePaint(new RangePaintEventArgs(cache, new Range(r0, c0, r1, c1)));
        }

        protected virtual void OnRangePaint(RangePaintEventArgs e)
        {
            Range range = e.DrawingRange;
            for (int r = range.Start.Row; r <= range.End.Row; r++)
                for (int c = range.Start.Column; c <= range.End.Column; c++)
                    if (Columns.IsColumnVisible(c))
                        PaintCell(e.GraphicsCache, new CellContext(this, new Position(r, c)), CellRectangle(r, c));
        }

        protected virtual void PaintCell(GraphicsCache graphics, CellContext cellContext, RectangleF drawRectangle)
        {
            ICellVirtual cell = GetCell(cellContext.Position.Column, cellContext.Position.Row);
            if (cell != null && cell.View != null)
                cell.View.DrawCell(cellContext, graphics, drawRectangle);
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Invalidate();
        }

        /// <summary>
        /// The column whose right edge (in the fixed rows) or the row whose bottom edge (in the fixed
        /// columns) is under x, y; -1 when none.
        /// </summary>
        void EdgeAt(int x, int y, out int row, out int col)
        {
            row = col = -1;
            CellResizeMode mode = CellResizeMode;
            if (y < rowY[FixedRowCount] && (mode & CellResizeMode.Width) != 0)
                for (int i = 0; i < colX.Length - 1 && col < 0; i++)
                    if (Math.Abs(ColLeft(i) + colX[i + 1] - colX[i] - x) <= ResizeGrip)
                        col = i;
            if (x < colX[FixedColCount] && (mode & CellResizeMode.Height) != 0)
                for (int i = 0; i < rowY.Length - 1 && row < 0; i++)
                    if (Math.Abs(RowTop(i) + rowY[i + 1] - rowY[i] - y) <= ResizeGrip)
                        row = i;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                EdgeAt(e.X, e.Y, out resizeRow, out resizeCol);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (resizeCol >= 0)
                Columns.SetWidth(resizeCol, e.X - ColLeft(resizeCol));
            else if (resizeRow >= 0)
                Rows.SetHeight(resizeRow, e.Y - RowTop(resizeRow));
            if (resizeCol >= 0 || resizeRow >= 0)
                Refresh();
            resizeRow = resizeCol = -1;
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            int row, col;
            EdgeAt(e.X, e.Y, out row, out col);
            Cursor = resizeCol >= 0 || col >= 0 ? Cursors.VSplit : resizeRow >= 0 || row >= 0 ? Cursors.HSplit : Cursors.Default;
            int r = RowAt(e.Y), c = ColAt(e.X);
            MouseCellPosition = r < 0 || c < 0 ? Position.Empty : new Position(r, c);
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            MouseCellPosition = Position.Empty;
            base.OnMouseLeave(e);
        }
    }
}
