using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ViewersLib.Generic;
using ViewersLib.Generic.Utils;

namespace ViewersLib.Controls.DocCtl
{
    /// <summary>
    /// Control for reading from MS Word doc-file.
    /// </summary>
    public class DocControl : ViewerBase
    {
        private IContainer components;
        private ModRichTextBox internalRtb;
        protected bool isDisposed;
        protected ParsingStopperWrapper stopper;

        /// <summary>
        /// External function for convering Word 97-2003 binary format to RTF format
        /// </summary>
        /// <param name="stream">C++ Stream object</param>
        /// <param name="receiver">receiver functor for receiving RTF string from C++ code</param>
        /// <param name="stopperPtr">C++ stopper object</param>
        /// <returns>error code</returns>
        ///
        [DllImport("ConverterLib.dll", EntryPoint = "docConvertToRtf")]
        private static extern IntPtr docConvertToRtf(IntPtr stream, StringReceiverHandler receiver, IntPtr stopperPtr);

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WordControl";
            this.Size = new System.Drawing.Size(236, 195);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Start loading doc-file from specified stream and convert it into RTF string.
        /// </summary>
        ///
        /// <param name="input">Word document data stream</param>
        ///
        public override void LoadFile(Stream input)
        {
            this.RaiseLoadFileStarted(this);
            // Resetting the flag lets a control that was closed earlier accept a new load;
            // CreateStopper returns null while it is set.
            lock (loDisposeSync)
            {
                isDisposed = false;
            }
            // Conversion runs on its own thread so the UI stays responsive; results come back
            // through BeginInvoke.
            parsingThread = new Thread(new ParameterizedThreadStart(this.ConvertThread));
            parsingThread.Start(input);
        }

        /// <summary>
        /// Completely close contol and deinitialize all resources.
        /// </summary>
        ///
        public override void CloseFile()
        {
            // The flag and the stop request are set under the same lock the worker checks before
            // posting results, so nothing is posted once this block ends.
            lock (loDisposeSync)
            {
                isDisposed = true;
                if (stopper != null)
                {
                    stopper.SetStopped(true);
                }
            }
            // Blocks until the worker ends, so the text box is not cleared while a conversion can
            // still fill it.
            this.WaitParsingThread();
            internalRtb.Clear();
            GC.Collect();
        }

        /// <summary>
        /// Non-blocking call for stopping Word document parsing.
        /// </summary>
        ///
        public override void AbortReadingAsync()
        {
            // Only signals the native converter to stop and returns at once; it does not join the
            // thread or set the disposed flag.
            lock (loDisposeSync)
            {
                if (stopper != null)
                {
                    stopper.SetStopped(true);
                }
            }
        }

        /// <summary>
        /// Internal sync object to provide synch access to dispose.
        /// </summary>
        ///
        protected readonly object loDisposeSync = new object();

        /// <summary>
        /// Construct doc-viewer.
        /// </summary>
        ///
        public DocControl()
        {
            internalRtb = new ModRichTextBox(this);
            this.InitializeComponent();
            this.SuspendLayout();
            this.Controls.Add(internalRtb);
            internalRtb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResumeLayout();
        }

        /// <summary>
        /// Create new ParsingStopperWrapper
        /// </summary>
        ///
        protected ParsingStopperWrapper CreateStopper()
        {
            // Checking the flag and assigning the stopper under one lock keeps a concurrent
            // CloseFile from missing a stopper created after it ran.
            lock (loDisposeSync)
            {
                if (isDisposed)
                {
                    // A null stopper means the control was closed before conversion began.
                    return null;
                }
                stopper = new ParsingStopperWrapper();
                return stopper;
            }
        }

        /// <summary>
        /// Call native conversion functions.
        /// Override this method in child classes serving concrete formats.
        /// </summary>
        ///
        /// <param name="nativeViewerStream">C++ Stream object</param>
        /// <param name="receiveHandler">receiver functor for receiving RTF string from C++ code</param>
        /// <returns>error</returns>
        ///
        protected virtual IntPtr CallNativeConvertFn(IntPtr nativeViewerStream, StringReceiverHandler receiveHandler)
        {
            // The stopper is created just before the native call so a close issued earlier skips
            // the conversion entirely.
            ParsingStopperWrapper stopper = this.CreateStopper();
            if (stopper == null)
            {
                // A zero return is passed to ViewerLibException.Dispatch like any other native
                // result.
                return IntPtr.Zero;
            }
            return docConvertToRtf(nativeViewerStream, receiveHandler, stopper.Self);
        }

        /// <summary>
        /// Worker thread body; each result or failure goes back to the UI thread through
        /// BeginInvoke, and only while the control is not closed.
        /// </summary>
        private void ConvertThread(object o)
        {
            IDisposable input = null;
            try
            {
                try
                {
                    Stream strm = (Stream)o;
                    // A cloneable stream is copied so the worker gets its own read position; only
                    // that copy is disposed here, never the caller's stream.
                    ICloneable interfaceClone = strm as ICloneable;
                    if (interfaceClone != null)
                    {
                        strm = (Stream)interfaceClone.Clone();
                        input = strm;
                    }
                    using (CsStreamWrapper csStream = new CsStreamWrapper(strm))
                    {
                        using (AnsiStringReceiver receiver = new AnsiStringReceiver())
                        {
                            // Dispatch turns the native return code into an exception, which the
                            // catch below reports as a load error.
                            ViewerLibException.Dispatch(this.CallNativeConvertFn(csStream.NativeViewerStream, receiver.ReceiveHandler));
                            if (receiver.String != null)
                            {
                                // The check and the BeginInvoke share the lock with CloseFile, so
                                // no callback is queued after the control was closed.
                                lock (loDisposeSync)
                                {
                                    if (!isDisposed)
                                    {
                                        this.BeginInvoke(new EventHandler(this.ConvertThread_InvokeRes), new object[] { receiver.String, EventArgs.Empty });
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception excep)
                {
                    lock (loDisposeSync)
                    {
                        if (!isDisposed)
                        {
                            this.BeginInvoke(new EventHandler(this.ConvertThread_InvokeResFail), new object[] { excep, EventArgs.Empty });
                        }
                    }
                }
            }
            finally
            {
                if (input != null)
                {
                    input.Dispose();
                }
            }
        }

        private void ConvertThread_InvokeRes(object o, EventArgs a)
        {
            lock (loDisposeSync)
            {
                // The flag is checked again on the UI thread because CloseFile may have run
                // between queueing and running this callback.
                if (isDisposed)
                {
                    return;
                }
            }
            internalRtb.Rtf = (string)o;
            this.RaiseLoadFileCompleted(this);
        }

        private void ConvertThread_InvokeResFail(object o, EventArgs a)
        {
            lock (loDisposeSync)
            {
                if (isDisposed)
                {
                    return;
                }
            }
            this.RaiseLoadFileError(this, (Exception)o);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        ///
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        ///
        protected override void Dispose(bool disposing)
        {
            // Closing first stops and joins the worker before the stopper it may still use is
            // disposed.
            this.CloseFile();
            lock (loDisposeSync)
            {
                if (stopper != null)
                {
                    stopper.Dispose();
                    stopper = null;
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Get richboxmanager(will be used by higher modules)
        /// </summary>
        ///
        public override IRichBoxManager GetRichBoxManager()
        {
            return internalRtb;
        }
    }
}
