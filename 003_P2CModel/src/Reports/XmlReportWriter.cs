using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace P2CModel.Reports
{
    /// <summary>
    /// Writes the report as an XML document, the input of the report's style sheet. Objects are
    /// written with XmlSerializer as elements of the document.
    /// </summary>
    public class XmlReportWriter : ReportWriter
    {
        private readonly Stream stream;
        private readonly XmlWriter writer;
        private readonly Encoding encoding;
        private readonly List<long> positionStack = new List<long>();
        private static readonly XmlSerializerNamespaces noNamespaces = CreateNoNamespaces();

        public XmlReportWriter(Stream s, Encoding enc)
        {
            stream = s;
            encoding = enc;
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = enc;
            settings.ConformanceLevel = ConformanceLevel.Auto;
            writer = XmlWriter.Create(s, settings);
        }

        public void WriteStartElement(string name)
        {
            writer.WriteStartElement(name);
        }

        public void WriteEndElement()
        {
            writer.WriteEndElement();
        }

        public void WriteElementString(string name, string val)
        {
            writer.WriteElementString(name, val);
        }

        public void SerializeObject(object obj)
        {
            new XmlSerializer(obj.GetType()).Serialize(writer, obj, noNamespaces);
        }

        public void WriteRaw(char[] buff, int start, int count)
        {
            writer.WriteRaw(buff, start, count);
        }

        public void RememberPosition()
        {
            writer.Flush();
            positionStack.Add(stream.Position);
        }

        /// <summary>
        /// Writes the text just before the last remembered position, over what stood there, and
        /// goes back to the end.
        /// </summary>
        public void WriteAtLastPosition(string data)
        {
            writer.Flush();
            long position = positionStack[positionStack.Count - 1];
            positionStack.RemoveAt(positionStack.Count - 1);
            byte[] bytes = encoding.GetBytes(data);
            long end = stream.Position;
            stream.Seek(position - bytes.Length, SeekOrigin.Begin);
            stream.Write(bytes, 0, bytes.Length);
            stream.Seek(end, SeekOrigin.Begin);
        }

        public void Dispose()
        {
            writer.Close();
        }

        private static XmlSerializerNamespaces CreateNoNamespaces()
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");
            return namespaces;
        }
    }
}
