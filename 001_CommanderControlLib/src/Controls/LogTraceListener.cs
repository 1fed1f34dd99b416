using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Collects the program's trace lines, each with its category (none for common lines), for the
    /// log panel to take; an exception is logged by its message, or whole (with its stack) when
    /// extended logs are on.
    /// </summary>
    public class LogTraceListener : TraceListener
    {
        public bool useExtendedLogs;
        private readonly List<KeyValuePair<string, string>> lines = new List<KeyValuePair<string, string>>();
        private readonly StringBuilder partial = new StringBuilder();

        /// <summary>
        /// The lines traced since the last call, as (category, text) pairs.
        /// </summary>
        public List<KeyValuePair<string, string>> TakeLines()
        {
            lock (lines)
            {
                List<KeyValuePair<string, string>> taken = new List<KeyValuePair<string, string>>(lines);
                lines.Clear();
                return taken;
            }
        }

        private void Add(string message, string category)
        {
            lock (lines)
            {
                lines.Add(new KeyValuePair<string, string>(category, string.Format("{0} : {1}{2}", DateTime.Now, partial, message)));
                partial.Length = 0;
            }
        }

        private string Format(object o)
        {
            Exception ex = o as Exception;
            if (ex != null && !useExtendedLogs)
                return ex.Message;
            return o == null ? string.Empty : o.ToString();
        }

        public override void Write(string message)
        {
            lock (lines)
                partial.Append(message);
        }

        public override void WriteLine(string message)
        {
            Add(message, null);
        }

        public override void WriteLine(string message, string category)
        {
            Add(message, category);
        }

        public override void WriteLine(object o)
        {
            Add(Format(o), null);
        }

        public override void WriteLine(object o, string category)
        {
            Add(Format(o), category);
        }
    }
}
