using System;

namespace P2CModel.Reports
{
    /// <summary>
    /// Opens an element of the report on creation and closes it on Dispose, so a using block
    /// keeps the report's elements matched.
    /// </summary>
    public class ElementGuard : IDisposable
    {
        private ReportWriter writer;

        public ElementGuard(ReportWriter writer, string name)
        {
            this.writer = writer;
            writer.WriteStartElement(name);
        }

        /// <summary>
        /// The element takes the name of the object's type.
        /// </summary>
        public ElementGuard(ReportWriter writer, object obj)
            : this(writer, obj.GetType().Name)
        {
        }

        public void WriteElement(string name, string value)
        {
            writer.WriteElementString(name, value);
        }

        public void SerializeObject(object obj)
        {
            writer.SerializeObject(obj);
        }

        public void RememberPosition()
        {
            writer.RememberPosition();
        }

        public void Dispose()
        {
            if (writer != null)
            {
                writer.WriteEndElement();
                writer = null;
            }
        }
    }
}
