// Stand-in for DevAge.Drawing (the drawing library under SourceGrid): alignment, the graphics a cell
// draws on, border lines and the rectangle border made of them.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevAge.Drawing
{
    public enum ContentAlignment
    {
        TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight
    }

    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; private set; }
    }

    public class MeasureHelper
    {
        public MeasureHelper(GraphicsCache graphics) { Graphics = graphics.Graphics; }
        public Graphics Graphics { get; private set; }
    }

    public struct BorderLine
    {
        public Color Color;
        public float Width;
        public DashStyle DashStyle;

        public BorderLine(Color color, float width) : this(color, width, DashStyle.Solid) { }
        public BorderLine(Color color, float width, DashStyle dashStyle)
        {
            Color = color;
            Width = width;
            DashStyle = dashStyle;
        }

        internal void Draw(Graphics g, float x1, float y1, float x2, float y2)
        {
            if (Width <= 0 || Color.A == 0)
                return;
            using (Pen pen = new Pen(Color, Width) { DashStyle = DashStyle })
                g.DrawLine(pen, x1, y1, x2, y2);
        }
    }

    public interface IBorder
    {
        void Draw(GraphicsCache graphics, RectangleF area);
    }

    /// <summary>
    /// Draws its four lines on the edges of the cell; the right and bottom ones just inside.
    /// </summary>
    public struct RectangleBorder : IBorder
    {
        public BorderLine Top, Bottom, Left, Right;

        public RectangleBorder(BorderLine all) : this(all, all, all, all) { }
        public RectangleBorder(BorderLine top, BorderLine bottom, BorderLine left, BorderLine right)
        {
            Top = top;
            Bottom = bottom;
            Left = left;
            Right = right;
        }

        public void Draw(GraphicsCache graphics, RectangleF a)
        {
            Graphics g = graphics.Graphics;
            Top.Draw(g, a.Left, a.Top, a.Right - 1, a.Top);
            Bottom.Draw(g, a.Left, a.Bottom - 1, a.Right - 1, a.Bottom - 1);
            Left.Draw(g, a.Left, a.Top, a.Left, a.Bottom - 1);
            Right.Draw(g, a.Right - 1, a.Top, a.Right - 1, a.Bottom - 1);
        }
    }
}
