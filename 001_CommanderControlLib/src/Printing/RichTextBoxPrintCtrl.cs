using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace CommanderControlLib.Printing
{
    /// <summary>A rich text box that prints its text onto pages, continuing where the last page stopped.</summary>
    public class RichTextBoxPrintCtrl : RichTextBox
    {
        /// <summary>
        /// Prints the characters from charFrom (up to charTo) that fit on the page below
        /// firstPageOffset; returns the index after the last one printed. nextInpageOffset is the
        /// page position (from the page top) where the printed text ends.
        /// </summary>
        public int Print(int charFrom, int charTo, int firstPageOffset, PrintPageEventArgs e, out int nextInpageOffset)
        {
            string text = Text.Substring(charFrom, charTo - charFrom);
            SizeF area = new SizeF(e.MarginBounds.Width, e.MarginBounds.Height - firstPageOffset);
            int charsFitted, linesFilled;
            SizeF size = e.Graphics.MeasureString(text, Font, area, StringFormat.GenericTypographic, out charsFitted, out linesFilled);
            RectangleF printArea = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top + firstPageOffset, area.Width, size.Height + 1);
            e.Graphics.DrawString(text.Substring(0, charsFitted), Font, Brushes.Black, printArea, StringFormat.GenericTypographic);
            nextInpageOffset = e.MarginBounds.Top + firstPageOffset + (int)size.Height;
            return charFrom + charsFitted;
        }
    }
}
