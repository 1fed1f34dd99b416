/*
 * Trace listener that stamps each text line with the local time, and with the category when one is
 * given, and flushes after every write. Writes are serialized with lock(this). When a traced
 * object is an exception, and it or its direct inner exception is a managed or native
 * out-of-memory exception, the process memory report is written after it.
 */
using System;
using System.IO;
using System.Diagnostics;
using P2CModel.NativeWrappers;
using P2CModel.Model;
using P2CModel;

namespace P2CModel.Utils
{
    public class CustomTextWriterTraceListener : TextWriterTraceListener
    {
        public CustomTextWriterTraceListener(TextWriter writer)
            : base(writer)
        { }

        public override void WriteLine(string message)
        {
            lock (this)
            {
                base.WriteLine(String.Format("{0} : {1}", DateTime.Now.ToString(), message));
                base.Flush();
            }
        }

        public override void WriteLine(string message, string category)
        {
            lock (this)
            {
                base.WriteLine(String.Format("[{0}] {1} : {2}", category, DateTime.Now.ToString(), message));
                base.Flush();
            }
        }

        public override void WriteLine(object o)
        {
            lock (this)
            {
                base.WriteLine(o);
                WriteException(o as Exception);
                base.Flush();
            }
        }

        public override void WriteLine(object o, string category)
        {
            lock (this)
            {
                base.WriteLine(o, category);
                WriteException(o as Exception);
                base.Flush();
            }
        }

        private bool IsMemoryException(Exception ex)
        {
            return ex is OutOfMemoryException || ex is BadAllocNativeException;
        }

        /// <summary>
        /// Only one level of InnerException is inspected. A failure while collecting the memory
        /// report is written to the log instead of being thrown out of the trace call.
        /// </summary>
        private void WriteException(Exception ex)
        {
            if (ex != null && (IsMemoryException(ex) || IsMemoryException(ex.InnerException)))
            {
                try
                {
                    base.WriteLine(RefCounterChecker.GetProcessMemoryInfo(Model.Model.MainModel.ConnectionManager.LocalConnection));
                }
                catch (Exception memEx)
                {
                    base.WriteLine(String.Format("Unexpected exception {0} during processing exception {1}", memEx, ex));
                }
            }
        }
    }
}
