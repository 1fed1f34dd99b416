/*
 * Hosts a native HTML window, created through wxHTML in the constructor as a child of this
 * control's window, and shows documents in it. LoadFile runs on the caller's thread: it reads the
 * whole stream into text, hands that text to the native window, and raises the started, error or
 * completed events around those steps. The Resize handler keeps the native window covering the
 * client area, CloseFile replaces the shown content, and Dispose closes the native window.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ViewersLib.Generic;

namespace ViewersLib.Controls.HtmlCtl
{
    public class HTMLControl : ViewerBase
    {
        /// <summary>
        /// Fills htmlWnd and parent through the ref arguments and returns the handle that the other
        /// wxHTML calls take as their first argument.
        /// </summary>
        [DllImport("wxHTML", EntryPoint = "CreateHTMLWindow")]
        private static extern IntPtr CreateHTMLWindow(
            IntPtr instance, IntPtr parentWindow, ref IntPtr htmlWnd, ref IntPtr parent);

        [DllImport("wxHTML", EntryPoint = "CloseHTMLWindow")]
        private static extern int CloseHTMLWindow(IntPtr htmlWindow, IntPtr parent);

        /// <summary>
        /// The text is marshalled as a UTF-16 string; LoadFile treats a zero result as failure.
        /// </summary>
        [DllImport("wxHTML", EntryPoint = "HTMLWindow_SetHTML")]
        private static extern int HTMLWindow_SetHTML(
            IntPtr htmlWindow, [MarshalAs(UnmanagedType.LPWStr)] string html);

        [DllImport("user32.dll", EntryPoint = "MoveWindow")]
        private static extern int MoveWindow(IntPtr handle, int x, int y, int width, int height, int repaint);

        private IContainer components;
        // Html window handle, main hwnd handle, parent window handle
        private IntPtr htmlWindow = IntPtr.Zero;
        /// <summary>
        /// Set by CreateHTMLWindow; it stays zero if no window was made, which the Resize handler
        /// checks before moving it.
        /// </summary>
        private IntPtr htmlWnd = IntPtr.Zero;
        private IntPtr parent = IntPtr.Zero;
        // Encoding of the html data
        private Encoding encoding;

        protected override void Dispose(bool disposing)
        {
            CloseHTMLWindow(htmlWindow, parent);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HTMLControl";
            this.Resize += new System.EventHandler(this.HTMLControl_Resize);
            this.ResumeLayout(false);
        }

        public IntPtr HtmlWnd
        {
            get { return htmlWnd; }
        }

        // Encoding
        public Encoding Encoding
        {
            get
            {
                return encoding;
            }
            set
            {
                encoding = value;
            }
        }

        // Construct
        public HTMLControl()
            : this((Encoding)null)
        {
        }

        public HTMLControl(Encoding encoding)
        {
            this.InitializeComponent();
            this.encoding = encoding;
            Module currentModule = Assembly.GetExecutingAssembly().GetModules()[0];
            // Reading this.Handle makes WinForms create the control's own window if it does not
            // exist yet, so the native window gets a real parent.
            htmlWindow = CreateHTMLWindow(Marshal.GetHINSTANCE(currentModule), this.Handle, ref htmlWnd, ref parent);
        }

        /// <summary>
        /// Start loading the html file.
        /// </summary>
        ///
        /// <param name="input">Html data stream</param>
        ///
        public override void LoadFile(Stream input)
        {
            this.RaiseLoadFileStarted(this);

            string html;

            IDisposable strm = null;
            try
            {
                try
                {
                    // A cloneable stream is copied so reading moves only the copy's position; the
                    // copy is disposed in the finally block, while the caller's stream is not
                    // disposed here.
                    ICloneable interfaceClone = input as ICloneable;
                    if (interfaceClone != null)
                    {
                        input = (Stream)interfaceClone.Clone();
                        strm = input;
                    }
                    // Create stream reader and read all data
                    StreamReader sr = null;
                    using (sr)
                    {
                        // With no encoding set, the reader detects it from a byte order mark and
                        // otherwise falls back to UTF-8.
                        if (this.encoding != null)
                        {
                            sr = new StreamReader(input, this.encoding);
                        }
                        else
                        {
                            sr = new StreamReader(input, true);
                        }
                        html = sr.ReadToEnd();
                    }
                    // Set loaded HTML text to the control
                    if (HTMLWindow_SetHTML(htmlWindow, html) == 0)
                    {
                        // Fail
                        throw new Exception("Can't set html text to control.");
                    }
                }
                catch (Exception excep)
                {
                    this.RaiseLoadFileError(this, excep);
                    // The error event is raised first, then the exception reaches the caller, and
                    // the completed event is skipped.
                    throw;
                }
            }
            finally
            {
                if (strm != null)
                {
                    strm.Dispose();
                }
            }

            this.RaiseLoadFileCompleted(this);
        }

        /// <summary>
        /// Completely close control and deinitialize all resources.
        /// </summary>
        ///
        public override void CloseFile()
        {
            HTMLWindow_SetHTML(htmlWindow, "");
        }

        /// <summary>
        /// Help function for resizing HTML window when resized
        /// </summary>
        ///
        private void HTMLControl_Resize(object sender, EventArgs e)
        {
            // Any exception here is caught and dropped, so a resize never throws out of the event
            // handler.
            try
            {
                if (htmlWnd != IntPtr.Zero)
                {
                    // Places the native window at the top left corner, sized to the client area;
                    // the last argument asks Windows to repaint it.
                    MoveWindow(htmlWnd, 0, 0, this.ClientSize.Width, this.ClientSize.Height, 1);
                }
            }
            catch (Exception)
            {
                // Do nothing here
            }
        }
    }
}
