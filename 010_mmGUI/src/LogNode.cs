/*
 * Holds one parsed log line. Fields the parser does not fill keep their defaults: "undefined" for
 * the date and time fields and empty strings elsewhere.
 */
using System.Xml.Serialization;

namespace mm.GUI
{
    public class LogNode
    {
        #region fields

        public bool IsFile;
        public bool IsGetHandle;
        public string Date = "undefined";
        public string Message = "";
        /// <summary>
        /// XmlIgnore keeps this field out of XmlSerializer output.
        /// </summary>
        [XmlIgnore]
        public string FullMessage = "";
        public string FileName = "";

        public string MD5 = "";
        public string SHA1 = "";
        public string FileSize = "";
        public string CreateTime = "undefined";
        public string LastAccessTime = "undefined";
        public string LastModifyTime = "undefined";
        public string Attributes = "";

        public string Source = "";
        #endregion

    }
}
