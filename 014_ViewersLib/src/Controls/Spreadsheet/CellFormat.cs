/*
 * A mutable set of per-cell styling values (borders, font, background element, text colour,
 * alignment and wrapping), each a get/set property over a private field with no validation or
 * change notification.
 */
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;

using System.Drawing;


namespace ViewersLib.Controls.Spreadsheet
{
    public class CellFormat
    {
        public IBorder Borders { get { return borders; } set { borders = value; } }
        public Font Font { get { return font; } set { font = value; } }
        public IVisualElement Background { get { return background; } set { background = value; } }
        public Color TextColor { get { return textColor; } set { textColor = value; } }
        public DevAge.Drawing.ContentAlignment TextAlign { get { return textAlign; } set { textAlign = value; } }
        public bool Wrap { get { return wrap; } set { wrap = value; } }

        /// <summary>
        /// Until assigned, the reference fields are null and textColor is Color.Empty, so readers
        /// must handle unset values.
        /// </summary>
        IBorder borders;
        Font font;
        IVisualElement background;
        Color textColor;
        DevAge.Drawing.ContentAlignment textAlign;
        bool wrap;

    }
}
