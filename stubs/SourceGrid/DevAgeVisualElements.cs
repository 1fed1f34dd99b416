// Stand-in for DevAge.Drawing.VisualElements (the drawing library under SourceGrid): elements a cell
// draws in its area: solid and gradient backgrounds and a GDI+ text.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevAge.Drawing.VisualElements
{
    public interface IVisualElement
    {
        void Draw(GraphicsCache graphics, RectangleF area);
        SizeF Measure(MeasureHelper measure, SizeF minSize, SizeF maxSize);
    }

    public class BackgroundSolid : IVisualElement
    {
        public Color BackColor;
        public BackgroundSolid(Color backColor) { BackColor = backColor; }

        public void Draw(GraphicsCache graphics, RectangleF area)
        {
            using (Brush b = new SolidBrush(BackColor))
                graphics.Graphics.FillRectangle(b, area);
        }

        public SizeF Measure(MeasureHelper measure, SizeF minSize, SizeF maxSize) { return minSize; }
    }

    public class BackgroundLinearGradient : IVisualElement
    {
        public Color FirstColor, SecondColor;
        public float Angle;

        public BackgroundLinearGradient(Color firstColor, Color secondColor, float angle)
        {
            FirstColor = firstColor;
            SecondColor = secondColor;
            Angle = angle;
        }

        public void Draw(GraphicsCache graphics, RectangleF area)
        {
            if (area.Width <= 0 || area.Height <= 0)
                return;
            using (Brush b = new LinearGradientBrush(area, FirstColor, SecondColor, Angle))
                graphics.Graphics.FillRectangle(b, area);
        }

        public SizeF Measure(MeasureHelper measure, SizeF minSize, SizeF maxSize) { return minSize; }
    }

    /// <summary>
    /// Text drawn with Graphics.DrawString, aligned in its area by Alignment.
    /// </summary>
    public class TextGDI : IVisualElement
    {
        public string Value = string.Empty;
        public Font Font;
        public Color ForeColor = Color.Black;
        public StringFormat StringFormat = new StringFormat();
        ContentAlignment alignment;

        public ContentAlignment Alignment
        {
            get { return alignment; }
            set
            {
                alignment = value;
                int v = (int)value / 3, h = (int)value % 3;
                StringFormat.LineAlignment = (StringAlignment)v;
                StringFormat.Alignment = (StringAlignment)h;
            }
        }

        Font UsedFont { get { return Font ?? SystemFonts.DefaultFont; } }

        public void Draw(GraphicsCache graphics, RectangleF area)
        {
            if (string.IsNullOrEmpty(Value))
                return;
            using (Brush b = new SolidBrush(ForeColor))
                graphics.Graphics.DrawString(Value, UsedFont, b, area, StringFormat);
        }

        public SizeF Measure(MeasureHelper measure, SizeF minSize, SizeF maxSize)
        {
            SizeF s = measure.Graphics.MeasureString(Value ?? string.Empty, UsedFont, new SizeF(maxSize.Width, maxSize.Height), StringFormat);
            return new SizeF(System.Math.Min(System.Math.Max(s.Width, minSize.Width), maxSize.Width),
                             System.Math.Min(System.Math.Max(s.Height, minSize.Height), maxSize.Height));
        }
    }
}
