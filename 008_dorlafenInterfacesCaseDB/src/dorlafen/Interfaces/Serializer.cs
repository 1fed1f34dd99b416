using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace dorlafen.Interfaces
{
    /// <summary>
    /// Turns an object into the XML text that the case database stores, and back. The text has no
    /// XML declaration, so it starts with the root element (SerializableList.typeName relies on it).
    /// </summary>
    public static class Serializer<T>
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(T));

        public static string Serialize(T value)
        {
            using (StringWriter writer = new StringWriter())
            {
                using (XmlWriter xml = XmlWriter.Create(writer, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true }))
                    serializer.Serialize(xml, value);
                return writer.ToString();
            }
        }

        public static T Deserialize(string data)
        {
            using (StringReader reader = new StringReader(data))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
