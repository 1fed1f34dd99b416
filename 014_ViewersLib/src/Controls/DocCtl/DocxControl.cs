using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ViewersLib.Generic;
using ViewersLib.Generic.Utils;

namespace ViewersLib.Controls.DocCtl
{
    /// <summary>
    /// Viewer for the XML Word format; it reuses the thread, cancellation and result handling of
    /// DocControl and changes only the native entry point.
    /// </summary>
    public class DocxControl : DocControl
    {
        private IContainer components;

        /// <summary>
        /// External function for convering OpenXml Word format to RTF format
        /// </summary>
        /// <param name="stream">C++ Stream object</param>
        /// <param name="receiver">receiver functor for receiving RTF string from C++ code</param>
        /// <param name="stopperPtr">C++ stopper object</param>
        /// <returns>RetCode</returns>
        ///
        [DllImport("ConverterLib.dll", EntryPoint = "docxConvertToRtf")]
        private static extern IntPtr docxConvertToRtf(IntPtr stream, StringReceiverHandler receiver, IntPtr stopperPtr);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

        public DocxControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Actual iplementation of calling native *.dll function for converting Word document to RTF
        /// </summary>
        /// <param name="nativeViewerStream">C++ Stream object</param>
        /// <param name="receiveHandler">receiver functor for receiving RTF string from C++ code</param>
        ///
        protected override IntPtr CallNativeConvertFn(IntPtr nativeViewerStream, StringReceiverHandler receiveHandler)
        {
            // Same rule as the base: with no stopper the control is closed, and a zero code is
            // returned without calling native code.
            ParsingStopperWrapper stopper = this.CreateStopper();
            if (stopper == null)
            {
                return IntPtr.Zero;
            }
            return docxConvertToRtf(nativeViewerStream, receiveHandler, stopper.Self);
        }
    }
}
