/*
 * Parses one log line of the form "[date] message" into a LogNode. The date is the text between
 * the first brackets, and the message is everything after the first ']'. When the message starts
 * with "Close handle for " or "Close ", the line is also split into file name, hash, size and
 * times. These values are found by searching the whole line for named parameters. IsCurrentVersion
 * accepts every input.
 */
using System;

namespace mm.GUI
{
    class LogParserV_0_0: ILogParser
    {
        #region Cutting text
        /// <summary>
        /// Granicy daty
        /// </summary>
        const string DATE_BEGIN_SEPARATOR = "[";
        const string DATE_END_SEPARATOR = "]";
        const char BEGIN_SEPARATOR = '[';
        const char END_SEPARATOR = ']';

        /// <summary>
        /// The longer prefix, tested before the plain "Close " prefix.
        /// </summary>
        const string FILE_CLOSE_START_TEXT1 = "Close handle for ";
        const string FILE_CLOSE_START_TEXT = "Close ";
        const string FILE_MD5_TEXT = "MD5";
        const string FILE_EQUAL_TEXT = "=";
        const string FILE_SPACE_TEXT = " ";
        const char FILE_SPACE_SEP  = ' ';
        const string FILE_SIZE_TEXT = "FileSize";
        const string FILE_SIZE_TEXT1 = "file size";
        const string FILE_CREATE_TEXT = "TimeCreated";
        const string FILE_ACCESS_TEXT = "TimeLastAccessed";
        const string FILE_MODIFY_TEXT = "TimeLastModified";




        #endregion
        /// <summary>
        /// Vydelenie daty
        /// </summary>
        private string GetDate(string text)
        {
            // For example, "[t1] Close x" gives beg 1, end 3 and the date "t1". Without '[' beg is
            // 0, so the date starts at the beginning of the line. Without ']' the length is
            // negative and Substring throws, which ParseNode does not catch.
            int beg = text.IndexOf(DATE_BEGIN_SEPARATOR) + 1;
            int end = text.IndexOf(DATE_END_SEPARATOR);
            string date = text.Substring(beg, end - beg);
            return date;
        }
        /// <summary>
        /// Vydelenie soobstenija
        /// </summary>
        private string GetMessage(string text)
        {
            // Everything after the first ']', trimmed; for "[t1] Close x" that is "Close x".
            int end = text.IndexOf(END_SEPARATOR);
            int beg_msg = end + 1;
            string msg = text.Substring(beg_msg, text.Length - beg_msg);
            return msg.Trim();
        }

        public bool IsCurrentVersion(string mess)
        {
            return true;
        }

        /// <summary>
        /// Works like FindParameter, but the value starts after the first '[' following the
        /// parameter name. For example, "MD5 [ab12] x" leaves "ab12] x", which is cut at ']' to
        /// give "ab12".
        /// </summary>
        private string FindParameterWithOutEqual(string messIn, string PARAMETER, string END_SEPARATOR_IMPL)
        {
            try
            {
                string x = messIn;
                int index = x.IndexOf(PARAMETER);
                if (index == -1) return "";
                // If no '[' follows, IndexOf returns -1 and adding 1 makes index 0, so the whole
                // input is scanned from its start.
                index = x.IndexOf(DATE_BEGIN_SEPARATOR, index + PARAMETER.Length) + DATE_BEGIN_SEPARATOR.Length;
                x = x.Substring(index).TrimStart(FILE_SPACE_SEP);
                int lastIndex = x.IndexOf(END_SEPARATOR_IMPL);
                if (lastIndex == -1)
                {
                    lastIndex = x.IndexOf(FILE_SPACE_TEXT);
                }
                if (lastIndex == -1)
                {
                    lastIndex = x.Length;
                }
                // Strips spaces, a leading '[' and a trailing ']' left around the value.
                string outString = x.Substring(0, lastIndex).Trim(FILE_SPACE_SEP).TrimStart(BEGIN_SEPARATOR).TrimEnd(END_SEPARATOR);
                return outString;


            }
            catch
            {
                // Any exception returns an empty string, the same result as a missing parameter.
                return "";
            }
        }

        /// <summary>
        /// Vydelenie poluparametrov
        /// </summary>
        private string FindParameter(string messIn, string PARAMETER, string END_SEPARATOR_IMPL)
        {
            try
            {
                string x = messIn;
                int index = x.IndexOf(PARAMETER);
                if (index == -1) return "";
                // The value begins after the first '=' that follows the name. Take "FileSize =
                // 1024 TimeCreated = [t2]": with end " ", x becomes "1024 TimeCreated = [t2]" and
                // the result is "1024". For TimeCreated with end "]", x is "[t2]", cut at index 3
                // to "[t2", and TrimStart('[') gives "t2".
                index = x.IndexOf(FILE_EQUAL_TEXT, index + PARAMETER.Length) + FILE_EQUAL_TEXT.Length;
                x = x.Substring(index).TrimStart(FILE_SPACE_SEP);
                // If the chosen end marker is absent, the cut falls back to the first space, then
                // to the end of the text.
                int lastIndex = x.IndexOf(END_SEPARATOR_IMPL);
                if (lastIndex == -1)
                {
                    lastIndex = x.IndexOf(FILE_SPACE_TEXT);
                }
                if (lastIndex == -1)
                {
                    lastIndex = x.Length;
                }
                string outString = x.Substring(0, lastIndex).Trim(FILE_SPACE_SEP).TrimStart(BEGIN_SEPARATOR).TrimEnd(END_SEPARATOR);
                return outString;


            }
            catch
            {
                return "";
            }
        }


        /// <summary>
        /// Parsim informacii o faile- titla i test sygnala
        /// </summary>
        private void ParseFileInfo(LogNode node, string mess)
        {
            // Only the message part is tested for the prefixes, but parameter values are searched
            // in the whole line, date included.
            string txt = GetMessage(mess);

            if (txt.StartsWith(FILE_CLOSE_START_TEXT1))
            {
                txt = txt.Substring(FILE_CLOSE_START_TEXT1.Length);

                // The file name is all text before the last "MD5", minus one character for the
                // separating space. For "C:\a.txt MD5 [ab]", prom is 9 and the name is "C:\a.txt".
                // With no "MD5", prom is -1 and Substring throws.
                int prom = txt.LastIndexOf(FILE_MD5_TEXT);
                node.FileName = txt.Substring(0, prom - 1);
                // This form writes the hash in brackets and the size as "file size = n".
                node.MD5 = FindParameterWithOutEqual(mess, FILE_MD5_TEXT, DATE_END_SEPARATOR);
                node.FileSize = FindParameter(mess, FILE_SIZE_TEXT1, FILE_SPACE_TEXT);

                node.CreateTime = FindParameter(mess, FILE_CREATE_TEXT, DATE_END_SEPARATOR);
                node.LastAccessTime = FindParameter(mess, FILE_ACCESS_TEXT, DATE_END_SEPARATOR);
                node.LastModifyTime = FindParameter(mess, FILE_MODIFY_TEXT, DATE_END_SEPARATOR);

                node.IsFile = true;
            }

            // This is tested on txt as possibly shortened above. After a "Close handle for " line
            // it matches only if the remainder itself starts with "Close ".
            if (txt.StartsWith(FILE_CLOSE_START_TEXT))
            {
                txt = txt.Substring(FILE_CLOSE_START_TEXT.Length);

                int prom = txt.LastIndexOf(FILE_MD5_TEXT);
                node.FileName = txt.Substring(0, prom - 1);
                // In this form the hash follows '=' and the size is named "FileSize".
                node.MD5 = FindParameter(mess, FILE_MD5_TEXT, DATE_END_SEPARATOR);
                node.FileSize = FindParameter(mess, FILE_SIZE_TEXT, FILE_SPACE_TEXT);

                node.CreateTime = FindParameter(mess, FILE_CREATE_TEXT, DATE_END_SEPARATOR);
                node.LastAccessTime = FindParameter(mess, FILE_ACCESS_TEXT, DATE_END_SEPARATOR);
                node.LastModifyTime = FindParameter(mess, FILE_MODIFY_TEXT, DATE_END_SEPARATOR);

                node.IsFile = true;
            }
        }

        #region ILogParser Members


        public LogNode ParseNode(string mess)
        {
            LogNode node = new LogNode();

            // Date and message are always set; the file fields are set only for close lines.
            node.Date = GetDate(mess);
            node.Message = GetMessage(mess);
            ParseFileInfo(node, mess);

            return node;
        }

        #endregion
    }
}
