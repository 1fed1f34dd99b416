/*
 * Prints an HTML string as a series of page images. Init passes the HTML and the print-area size
 * to the native RenderHTMLToBitmaps routine. Its callback collects one Bitmap per page, and its
 * return value is kept as the remaining height. Each PrintPage call then stretches the next bitmap
 * into the page margins and reports where any following content may start. Init must run before
 * the first PrintPage call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;

namespace CommanderControlLib.Printing
{
    class HtmlPagePrintIterator : IPagePrintIterator
    {
		internal delegate void BitmapReceiverDelegate(IntPtr hbitmap);

		internal class NativeMethods
		{
			[DllImport("wxhtml.dll")]
			internal static extern int RenderHTMLToBitmaps(
			IntPtr appInstance,
			[MarshalAs(UnmanagedType.LPWStr)] string html,
			int width,
			int height,
			int first_page_height,
			BitmapReceiverDelegate callback);
		}

		List<Bitmap> htmlBitmaps = new List<Bitmap>();
		
		string htmlText = null;
		Rectangle htmlPrintArea = new Rectangle();
		int currPage = 0;
		int heightLeft = 0;
		int firstPageOffset = 0;

		public HtmlPagePrintIterator(string html, Rectangle printArea)
		{
			this.htmlText = html;
			this.htmlPrintArea = printArea;
		}

		public void Init(int offset)
		{
			this.firstPageOffset = offset;
			// The first page gets the print-area height minus the offset that earlier content
			// already used on that page.
			this.heightLeft = Render(this.htmlText, this.htmlPrintArea.Width, this.htmlPrintArea.Height, this.htmlPrintArea.Height - this.firstPageOffset);
		}

		public bool PrintPage(System.Drawing.Printing.PrintPageEventArgs e, out int newInpageOffset)
		{
			int newTop = e.MarginBounds.Top + this.firstPageOffset;

			// For example, Top 100, Bottom 1000 and offset 200 give a 700-high area starting at
			// 300, and the bitmap is scaled into it.
			Rectangle printArea = new Rectangle(e.MarginBounds.Left, newTop, e.MarginBounds.Width, e.MarginBounds.Bottom - newTop);

			e.Graphics.DrawImage(this.htmlBitmaps[this.currPage], printArea);

			this.currPage++;

			if (this.currPage >= this.htmlBitmaps.Count)
			{
				// On the last page, this is the height left over from the native call, moved down
				// by the top margin.
				newInpageOffset = this.heightLeft + e.MarginBounds.Top;
				return true;
			}

			this.firstPageOffset = 0;
			this.heightLeft -= e.MarginBounds.Bottom - newTop;
			newInpageOffset = e.MarginBounds.Height;

			return false;
		}

		public void Dispose()
		{
			foreach(Bitmap b in this.htmlBitmaps)
			{
				b.Dispose();
			}
		}	

		private void ReceiveCallback(IntPtr hBitmap)
		{
			this.htmlBitmaps.Add(System.Drawing.Image.FromHbitmap(hBitmap));
		}

		private int Render(string html, int pageWidth, int pageHeight, int firstPageHeight)
		{
			Module mod = typeof(HtmlPagePrintIterator).Module;
			return NativeMethods.RenderHTMLToBitmaps(Marshal.GetHINSTANCE(mod), html, pageWidth, pageHeight, firstPageHeight, new BitmapReceiverDelegate(ReceiveCallback));
		}
	}
}
