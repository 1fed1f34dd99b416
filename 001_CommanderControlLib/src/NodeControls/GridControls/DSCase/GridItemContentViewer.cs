/*
 * Measures and draws a cell's text wrapped to its column width, in the text color and font of the
 * cell's inherited style. The measured height is never less than one line of the default font.
 */
using System;
using System.Windows.Forms;
using Elegant.Grid;
using UtilsLib;
using System.Net.Mail;
using System.Drawing;

namespace CommanderControlLib.NodeControls.GridControls.DSCase
{
    public class GridItemContentViewer : Elegant.Grid.ICellContentViewer
    {
        public Size Measure(Cell cell, Graphics g)
        {
            Size size = new Size();

            Font fnt = Control.DefaultFont;
            string textToMeasure = cell.DataValue.ToString();
            if (textToMeasure != null)
            {
                // The column width is the wrap width, and LineLimit counts only complete lines in
                // the measured height.
                SizeF stringSize = g.MeasureString(textToMeasure, fnt, cell.Column.Width, displayTextStringFormat);
                // Width is rounded up so the text is not clipped by a fraction of a pixel.
                size = new Size(Convert.ToInt32(Math.Ceiling(stringSize.Width)), Convert.ToInt32(stringSize.Height));
            }
            int minHeight = fnt.Height;
            // Empty or very short text still gets one full line of height.
            if (size.Height < minHeight)
                size.Height = minHeight;

            return size;
        }

        /// <summary>
        /// One shared format is used by every measure call.
        /// </summary>
        private static StringFormat displayTextStringFormat = new StringFormat(StringFormatFlags.LineLimit);

        public void Paint(Cell cell, Graphics g)
        {
            if (cell == null)
                return;

            string displayText = cell.DisplayValue.ToString();
            TextCellStyle style = cell.GetInheritedStyleClone() as TextCellStyle;
            Color color = style.TextColor;
            // The brush is disposed once the text is drawn, so no GDI handle is kept per paint.
            using (Brush backgroundColor = new SolidBrush(color))
                g.DrawString(displayText, style.TextFont, backgroundColor, cell.ContentRectangle);
        }


    }
}
