/*
 * Prints RTF text page by page through a RichTextBoxPrintCtrl. The index of the next character to
 * print is kept between calls, and only the first page starts below firstPageOffset.
 */
using System.Drawing.Printing;

namespace CommanderControlLib.Printing
{
    class RtfPagePrintIterator : IPagePrintIterator
    {
		public RtfPagePrintIterator(string rtfText)
		{
			this.richTextBox.Rtf = rtfText;
		}

		public void Init(int offset)
		{
			this.firstPageOffset = offset;
		}


		public bool PrintPage(System.Drawing.Printing.PrintPageEventArgs e, out int newInpageOffset)
		{
			int nextInpageOffset;
			this.lastChar = this.richTextBox.Print(this.lastChar, this.richTextBox.TextLength, this.firstPageOffset, e, out nextInpageOffset);

			if (this.lastChar >= this.richTextBox.TextLength)
			{
				// Subtracts the top margin from the value returned by Print to give the offset for
				// following content.
				newInpageOffset = nextInpageOffset - e.MarginBounds.Top;
				return true;
			}

			this.firstPageOffset = 0;
			newInpageOffset = e.MarginBounds.Height;
			return false;
		}

		public void Dispose()
		{
			this.richTextBox.Dispose();
		}

		RichTextBoxPrintCtrl richTextBox = new RichTextBoxPrintCtrl();
		int firstPageOffset = 0;
		int lastChar = 0;
	}
}
