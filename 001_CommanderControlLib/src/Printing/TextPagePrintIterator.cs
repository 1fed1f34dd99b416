/*
 * Prints plain text in a single font, filling each page's margin area and resuming at the first
 * character that did not fit. Each PrintPage call measures the remaining text against the space
 * left on the page, draws what fits, and advances charsPrinted by that count.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Printing
{
    class TextPagePrintIterator : IPagePrintIterator
	{
		private int     charsPrinted = 0;
		private string  textToPrint = null;
		private Font    printFont = null;
		private int     firstPageOffset = 0;

		public TextPagePrintIterator(string text, Font font)
		{
			this.textToPrint = text;
			this.printFont = font;
		}

		public void Init(int offset)
		{
			this.firstPageOffset = offset;
		}


		public bool PrintPage(System.Drawing.Printing.PrintPageEventArgs e, out int newInpageOffset)
		{
			// For example, a margin height of 900 and an offset of 200 leave a 700-high box on the
			// first page.
			SizeF allocSize = new SizeF(e.MarginBounds.Width, e.MarginBounds.Height - this.firstPageOffset);

			string toPrint = this.textToPrint.Substring(this.charsPrinted);

            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			int charsFitted, linesFilled;
			SizeF printSize = e.Graphics.MeasureString(toPrint, this.printFont, allocSize, StringFormat.GenericTypographic,
			                                           out charsFitted, out linesFilled);
			
			RectangleF PrintArea = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top + this.firstPageOffset, printSize.Width, printSize.Height + 1);

			e.Graphics.DrawString(toPrint, this.printFont, Brushes.Black, PrintArea, StringFormat.GenericTypographic);

			this.charsPrinted += (int)charsFitted;

			if (this.charsPrinted == this.textToPrint.Length)
			{
				// The reported offset is the first-page offset plus the height of the drawn text,
				// measured from the top margin.
				newInpageOffset = this.firstPageOffset + (int)printSize.Height;
				return true;
			}

			newInpageOffset = e.MarginBounds.Height;
			this.firstPageOffset = 0;
			return false;
		}

		public void Dispose()
		{
		}
	}
}
