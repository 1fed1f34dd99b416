using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ViewersLib.Generic;

namespace ViewersLib.Controls.DocCtl
{
    /// <summary>
    /// Viewer for OpenDocument text (odt): shows the text of the document's paragraphs and
    /// headings (content.xml of the package), one a line.
    /// </summary>
    public class OdtControl : ViewerBase
    {
        private static readonly XNamespace text = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
        private ModRichTextBox rtb;

        public OdtControl()
        {
            rtb = new ModRichTextBox(this);
            rtb.ReadOnly = true;
            rtb.Dock = DockStyle.Fill;
            this.Controls.Add(rtb);
        }

        /// <summary>
        /// Like the RTF viewer: a cloneable stream is read through a clone, and a failure is
        /// raised as LoadFileError and rethrown.
        /// </summary>
        public override void LoadFile(Stream input)
        {
            RaiseLoadFileStarted(this);
            IDisposable inputDisposer = null;
            try
            {
                ICloneable c = input as ICloneable;
                if (c != null)
                {
                    input = (Stream)c.Clone();
                    inputDisposer = input;
                }
                XDocument content;
                using (ZipArchive zip = new ZipArchive(input, ZipArchiveMode.Read, true))
                {
                    ZipArchiveEntry entry = zip.GetEntry("content.xml");
                    if (entry == null)
                        throw new InvalidDataException("content.xml is missing");
                    using (Stream s = entry.Open())
                        content = XDocument.Load(s);
                }
                rtb.Text = string.Join("\n", content.Descendants()
                    .Where(e => (e.Name == text + "p" || e.Name == text + "h") && !e.Ancestors().Any(a => a.Name == text + "p" || a.Name == text + "h"))
                    .Select(e => e.Value));
            }
            catch (Exception ex)
            {
                RaiseLoadFileError(this, ex);
                throw;
            }
            finally
            {
                if (inputDisposer != null)
                    inputDisposer.Dispose();
            }
            RaiseLoadFileCompleted(this);
        }

        public override void CloseFile()
        {
            rtb.Clear();
        }

        public override IRichBoxManager GetRichBoxManager()
        {
            return rtb;
        }
    }
}
