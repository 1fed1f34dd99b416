/*
 * Parses one log message whose LogFormat value is "1" into a LogNode. Fields are written as Name =
 * [value]; and FindParameter pulls out a value by finding its name, then the next " = [", then the
 * following "]; ". ParseNode checks the format value and splits the message on ';' for the date
 * lookup. It then dispatches on the LogType value to build either a plain info node or a file-copy
 * node, whose Message is rebuilt from the parsed file fields.
 */
using System;
using System.Linq;

namespace mm.GUI
{
    class LogParserV_0_1 : ILogParser
    {
        const string BEGIN_SEPARATOR = " = [";
        const string BUG_BEGIN_SEPARATOR = " = ";
        const string END_SEPARATOR = "]; ";
        const string BUG_END_SEPARATOR = "]";

        const string LOG_FORMAT = "LogFormat";
        const string LOG_TYPE = "LogType";
        const string LOG_INFO = "LogInfo";
        const string FILE_INFO = "FileInfo";
        const string DATE = "Date";
        const string MESSAGE = "Message";
        const string PATH = "Path";
        const string MD5 = "MD5";
        const string SHA1 = "SHA1";
        const string SOURCE = "Source";
        const string FILEATTRS = "FileAttributes";
        const string FILESIZE = "FileSize";
        const string CREATETIME = "CreationTime";
        const string ACCESSTIME = "LastAccessTime";
        const string WRITETIME = "LastWriteTime";

        /// <summary>
        /// Returns the text between the first " = [" after the first occurrence of PARAMETER and
        /// the next "]; ", or "" when the name or the end separator is missing. For example,
        /// "LogFormat = [1]; LogType = [LogInfo]; " with LOG_FORMAT gives "1". The name is matched
        /// by plain substring search, so its first occurrence anywhere in the message is used. A
        /// field that ends the message without a trailing "; " comes back as "".
        /// </summary>
        string FindParameter(string messIn, string PARAMETER)
        {
            var mess = messIn;
            var iIndex = mess.IndexOf(PARAMETER);
            if (iIndex == -1)
                return "";
            iIndex = mess.IndexOf(BEGIN_SEPARATOR, iIndex + PARAMETER.Length) + BEGIN_SEPARATOR.Length;
            mess = mess.Substring(iIndex);
            iIndex = mess.IndexOf(END_SEPARATOR);
            if (iIndex == -1)
                return "";
            return mess.Substring(0, iIndex);
        }

        /// <summary>
        /// LogNodeParserManager uses this to choose the parser. It is true only when the LogFormat
        /// value is exactly "1".
        /// </summary>
        public bool IsCurrentVersion(string mess)
        {
            return FindParameter(mess, LOG_FORMAT) == "1";
        }

        /// <summary>
        /// Scans the ';'-split pieces for the first one that contains "Date". When " = [" follows
        /// the name, the text up to the next "]" is returned. Otherwise the " = " form is tried and
        /// the rest of the piece is returned. Returns "" when no piece yields a date.
        /// </summary>
        string FindDateParameter(string messIn, string[] lines)
        {
            for (int i = 0; i < lines.Length; i++)
            {
                var mess = lines[i];
                var iIndex = mess.IndexOf(DATE);
                if (iIndex != -1)
                {
                    iIndex = mess.IndexOf(BEGIN_SEPARATOR, iIndex + DATE.Length);
                    if (iIndex != -1)
                    {
                        mess = mess.Substring(iIndex + BEGIN_SEPARATOR.Length);
                        // The value ends at "]" rather than "]; " because splitting on ';' has
                        // already removed the separator's semicolon.
                        iIndex = mess.IndexOf("]");
                        if (iIndex == -1)
                            continue;
                        mess = mess.Substring(0, iIndex);
                    }
                    else
                    {
                        // Handles a date written without brackets, as in "Date = value"; the value
                        // runs to the end of the ';' piece.
                        iIndex = mess.IndexOf(BUG_BEGIN_SEPARATOR, iIndex + DATE.Length);
                        if (iIndex == -1)
                            continue;
                        mess = mess.Substring(iIndex + BUG_BEGIN_SEPARATOR.Length);
                    }
                    return mess;
                }
            }
            return "";
        }

        /// <summary>
        /// Builds a node for LogInfo messages from the full text, the date and the Message field.
        /// IsGetHandle is set when that text begins with "Writable handle".
        /// </summary>
        LogNode ParseLogInfoType(string mess, string[] lines)
        {
            var node = new LogNode();
            node.FullMessage = mess;
            node.Date = FindDateParameter(mess, lines);
            node.Message = FindParameter(mess, MESSAGE);
            if (node.Message.StartsWith("Writable handle"))
                node.IsGetHandle = true;

            return node;
        }

        /// <summary>
        /// Overwrites Message with a readable summary of the file fields, so it must run after they
        /// are filled, as ParseFileLogInfoType does.
        /// </summary>
        void BuildMess(LogNode node)
        {
            node.Message = "Copy File \"" + node.FileName + "\" from \"" + node.Source + "\" with info:  MD5 = " + node.MD5 +
                " SHA1 = " + node.SHA1 + ", File Attributes = " + node.Attributes + ", File Size = " + node.FileSize +
                ", Create Time = " + node.CreateTime + ", Last Access Time = " + node.LastAccessTime + ", Last Modify Time = " + node.LastModifyTime;

        }

        /// <summary>
        /// Handles FileInfo messages: it marks the node as a file entry and reads each file field
        /// by name. A missing field stays "" both on the node and in the summary text.
        /// </summary>
        LogNode ParseFileLogInfoType(string mess, string[] lines)
        {
            var node = new LogNode();
            node.FullMessage = mess;
            node.IsFile = true;
            node.Date = FindDateParameter(mess, lines);
            node.FileName = FindParameter(mess, PATH);
            node.MD5 = FindParameter(mess, MD5);
            node.SHA1 = FindParameter(mess, SHA1);
            node.Source = FindParameter(mess, SOURCE);
            node.Attributes = FindParameter(mess, FILEATTRS);
            node.FileSize = FindParameter(mess, FILESIZE);
            node.CreateTime = FindParameter(mess, CREATETIME);
            node.LastAccessTime = FindParameter(mess, ACCESSTIME);
            node.LastModifyTime = FindParameter(mess, WRITETIME);

            BuildMess(node);

            return node;
        }

        public LogNode ParseNode(string mess)
        {
            // The format is checked here as well, so ParseNode throws even when IsCurrentVersion
            // was not called first.
            if (FindParameter(mess, LOG_FORMAT) != "1")
                throw new Exception("Invalid format");

            // The split pieces serve only the date lookup; every other field is read from the
            // whole message.
            string[] lines = mess.Split(";".ToCharArray());

            string sLogType = FindParameter(mess, LOG_TYPE);
            switch (sLogType)
            {
                case LOG_INFO:
                    return ParseLogInfoType(mess, lines);

                case FILE_INFO:
                    return ParseFileLogInfoType(mess, lines);

                default:
                    // Any LogType other than LogInfo or FileInfo, including a missing one, is
                    // rejected.
                    throw new Exception("Invalid format");
            }
        }
    }
}
