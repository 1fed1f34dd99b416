using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ViewersLib.Controls;
using ViewersLib.Controls.DocCtl;
using ViewersLib.Controls.RtfModernCtl;
using ViewersLib.Controls.Spreadsheet;
using ViewersLib.Controls.Spreadsheet.Xls;
using ViewersLib.Generic;
using ViewersLib.Generic.Utils;
using Xunit;

namespace Security.Tests.ViewersLib
{
    public class ViewersTests
    {
        [Fact]
        public void DetectedFormatsChooseTheirViewer()
        {
            Assert.Equal(ViewerType.Rtf, ViewFactory.GetDetectedViewerType(ViewFactory.RtfDetectID));
            Assert.Equal(ViewerType.MsWord, ViewFactory.GetDetectedViewerType(ViewFactory.MsWord97DetectID));
            Assert.Equal(ViewerType.MsExcelXml, ViewFactory.GetDetectedViewerType(ViewFactory.MsExcelXmlDetectID));
            Assert.Equal(ViewerType.Image, ViewFactory.GetDetectedViewerType(1832));
            Assert.Equal(ViewerType.Html, ViewFactory.GetDetectedViewerType(1456));
            Assert.Equal(ViewerType.None, ViewFactory.GetDetectedViewerType(12345));

            using (IViewer rtf = ViewFactory.CreateView(ViewerType.Rtf))
                Assert.IsType<ModernRichTextBox>(rtf);
            using (IViewer odt = ViewFactory.CreateView(ViewerType.OOOdt))
                Assert.IsType<OdtControl>(odt);
            using (IViewer xls = ViewFactory.CreateView(ViewerType.MsExcelXml))
                Assert.IsType<SpreadsheetControl>(xls);
            Assert.Throws<NotImplementedException>(() => ViewFactory.CreateView(ViewerType.None));
        }

        [Fact]
        public void AWordDocumentsTextReachesTheViewer()
        {
            // A binary document: its text is stored as UTF-16 among other bytes.
            MemoryStream doc = new MemoryStream();
            doc.Write(new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0, 0, 0, 0 }, 0, 8);
            byte[] text = Encoding.Unicode.GetBytes("Hello {world}\r");
            doc.Write(text, 0, text.Length);
            doc.Write(new byte[16], 0, 16);
            doc.Position = 0;

            using (DocControl viewer = new DocControl())
            {
                IntPtr handle = viewer.Handle;
                bool done = false;
                Exception error = null;
                viewer.LoadFileCompleted += s => done = true;
                viewer.LoadFileError += (s, e) => { error = e; done = true; };
                viewer.LoadFile(doc);
                Stopwatch sw = Stopwatch.StartNew();
                while (!done && sw.ElapsedMilliseconds < 10000) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
                Assert.Null(error);
                Assert.True(done);
                Assert.Contains("Hello {world}", ((RichTextBox)viewer.GetRichBoxManager()).Text);
            }
        }

        static XlsWorkbook Workbook(byte[] data, ViewerType type)
        {
            using (CsStreamWrapper stream = new CsStreamWrapper(new MemoryStream(data)))
                return new XlsWorkbook(stream.NativeViewerStream, (int)type, IntPtr.Zero);
        }

        [Fact]
        public void ASpreadsheetShowsItsCellsBelowAndRightOfTheHeaders()
        {
            using (XlsWorkbook wb = Workbook(Encoding.UTF8.GetBytes("name;size\nalpha;10\nbeta\n"), ViewerType.MsExcel))
            {
                Assert.Equal(1, wb.SheetCount);
                ISheet sheet = wb.GetSheet(0);
                Assert.Equal("Sheet1", sheet.Name);
                Assert.Equal(4, sheet.RowCount);
                Assert.Equal(3, sheet.ColumnCount);
                string text, formula, comment;
                CellFormat format;
                sheet.GetCell(1, 2, out text, out formula, out format, out comment);
                Assert.Equal("alpha", text);
                sheet.GetCell(2, 2, out text, out formula, out format, out comment);
                Assert.Equal("10", text);
                Assert.Same(wb.FormatTable[0], format);
                Assert.Equal(string.Empty, comment);
                sheet.GetCell(2, 3, out text, out formula, out format);
                Assert.Equal(string.Empty, text);
                Assert.Equal(40, sheet.GetColumnWidth(0));
                Assert.Equal(20, sheet.GetRowHeight(1));
                sheet.SetColumnWidth(1, 5);
                Assert.Equal(20, sheet.GetColumnWidth(1));
            }
        }

        [Fact]
        public void CopyAndSelectAllBeforeAnyFileIsShownDoNothing()
        {
            using (UniViewCtl view = new UniViewCtl())
            {
                view.SelectAll();
                view.Copy();
            }
        }

        [Fact]
        public void NativeErrorsBecomeTheirViewerExceptions()
        {
            ViewerLibException.Dispatch(IntPtr.Zero);
            byte[] zip = { (byte)'P', (byte)'K', 3, 4, 0, 0, 0, 0 };
            Assert.Throws<global::ViewersLib.Generic.NotSupportedException>(() => Workbook(zip, ViewerType.MsExcelXml));

            using (CsStreamWrapper stream = new CsStreamWrapper(new MemoryStream(new byte[1])))
            using (ParsingStopperWrapper stopper = new ParsingStopperWrapper())
            {
                stopper.SetStopped(true);
                GenericErrorException e = Assert.Throws<GenericErrorException>(() => new XlsWorkbook(stream.NativeViewerStream, (int)ViewerType.MsExcel, stopper.Self));
                Assert.Equal("Stopped", e.Message);
                Assert.Equal(ViewerLibExceptionType.GenericError, e.ExceptionType);
                e.Dispose();
            }
        }
    }
}
