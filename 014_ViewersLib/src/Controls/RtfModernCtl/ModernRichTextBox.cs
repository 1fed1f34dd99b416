/*
 * Read-only viewer that fills itself with a rich text box and loads a whole stream into it as RTF
 * text. It reports start, error and completion through the base class events, and hands the same
 * box out as its rich box manager.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using ViewersLib.Generic;
using ViewersLib.Generic.Utils;

namespace ViewersLib.Controls.RtfModernCtl
{
    public class ModernRichTextBox: ViewerBase
    {
        private ModRichTextBox rtb;

        public ModernRichTextBox()
        {
            rtb = new ModRichTextBox(this);
            rtb.CreateControl();

            this.SuspendLayout();
            this.Controls.Add(rtb);
            rtb.Dock = DockStyle.Fill;
            this.ResumeLayout();
            rtb.ReadOnly = true;
            rtb.BackColor = SystemColors.Window;
        }

        public string Rtf
        {
            get { return rtb.Rtf; }
            set { rtb.Rtf = value; }
        }

        public override void LoadFile(System.IO.Stream input)
        {
            RaiseLoadFileStarted(this);
            IDisposable inputDisposer = null;
            try
            {
                string str;
                // A cloneable stream is cloned, and the clone is read and then disposed, because
                // disposing the StreamReader closes the stream it reads; any other stream is
                // closed by that reader.
                ICloneable c = input as ICloneable;
                if (c != null)
                {
                    input = (Stream)c.Clone();
                    inputDisposer = input;
                }
                // The encoding comes from a byte order mark if there is one, otherwise UTF-8.
                using(StreamReader reader = new StreamReader(input, true))
                    str = reader.ReadToEnd();

                Rtf = str;
                rtb.Visible = true;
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
            // Reached only on success; a failure raises the error event and rethrows instead.
            RaiseLoadFileCompleted(this);
        }

        public override void CloseFile()
        {
            rtb.Clear();
            GC.Collect();
        }

        public override IRichBoxManager GetRichBoxManager()
        {
            return rtb;
        }
    }
}
