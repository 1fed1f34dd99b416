// Stand-in for PDFLibNet.PDFWrapper (the xpdf renderer wrapper): LoadPDF checks the %PDF header and
// reads the page count and the first page's MediaBox from the file; pages are drawn as blank sheets
// (no renderer here) at the zoom the caller sets.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace PDFLibNet
{
    public class PDFWrapper : IDisposable
    {
        double zoom = 1, mediaWidth = 612, mediaHeight = 792;

        public int PageCount { get; private set; }
        public int CurrentPage { get; set; }
        public int CurrentX { get; set; }
        public int CurrentY { get; set; }
        public Rectangle ClientBounds { get; set; }
        public int PageWidth { get { return (int)(mediaWidth * zoom * 96 / 72); } }
        public int PageHeight { get { return (int)(mediaHeight * zoom * 96 / 72); } }

        public bool LoadPDF(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            string text = Encoding.GetEncoding(28591).GetString(ms.ToArray());
            if (!text.StartsWith("%PDF-"))
                throw new IOException("Not a PDF document");
            PageCount = Regex.Matches(text, @"/Type\s*/Page(?![a-zA-Z])").Count;
            Match box = Regex.Match(text, @"/MediaBox\s*\[\s*([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s*\]");
            if (box.Success)
            {
                Func<int, double> v = i => double.Parse(box.Groups[i].Value, CultureInfo.InvariantCulture);
                mediaWidth = v(3) - v(1);
                mediaHeight = v(4) - v(2);
            }
            CurrentPage = PageCount > 0 ? 1 : 0;
            return true;
        }

        public bool RenderPage(IntPtr handle, bool force)
        {
            return CurrentPage >= 1 && CurrentPage <= PageCount;
        }

        public void ZoomIN() { zoom *= 1.25; }
        public void ZoomOut() { zoom /= 1.25; }

        public void FitToWidth(IntPtr handle)
        {
            int width = System.Windows.Forms.Control.FromHandle(handle) is System.Windows.Forms.Control c ? c.ClientSize.Width : 0;
            if (width > 0)
                zoom = width * 72.0 / 96 / mediaWidth;
        }

        /// <summary>
        /// Draws the part of the page from CurrentX, CurrentY on into ClientBounds.
        /// </summary>
        public void DrawPageHDC(IntPtr hdc)
        {
            using (Graphics g = Graphics.FromHdc(hdc))
            {
                Rectangle page = new Rectangle(ClientBounds.X - CurrentX, ClientBounds.Y - CurrentY, PageWidth, PageHeight);
                g.FillRectangle(Brushes.White, page);
                g.DrawRectangle(Pens.Gray, page.X, page.Y, page.Width - 1, page.Height - 1);
            }
        }

        public void Dispose() { }
    }
}
