/*
 * Static helpers for names and paths. They check and repair names against fixed character sets,
 * validate a file mask, map text offsets across line-break styles, pick a non-colliding file or
 * directory name on disk, join path parts with single backslashes, and truncate long names. The
 * character sets are built once in the static constructor as dictionary keys used as lookup sets,
 * with '_' as the common replacement. Paths are split and joined with backslash as the only
 * separator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace UtilsLib.Utills
{
    public class NameChecker
    {
        static char[] forbiddenSymbols;
        static char[] forbiddenSymbolsLimited;
        static char replacementSymbol;

        static Dictionary<char, object> forbiddenSymbolsMap;
        static Dictionary<char, object> invalidFileNameChars;

        static NameChecker()
        {
            forbiddenSymbols = new char[] { '/', '?', '=', '&', '*', '\\' };
            forbiddenSymbolsLimited = new char[] { '/', '?' };
            replacementSymbol = '_';

            forbiddenSymbolsMap = new Dictionary<char, object>();
            invalidFileNameChars = new Dictionary<char, object>();

            foreach (char c in forbiddenSymbols)
            {
                forbiddenSymbolsMap.Add(c, null);
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                invalidFileNameChars.Add(c, null);
            }
        }

        public enum FileMaskState
        {
            FileMaskIsOK,
            FileMaskIsEmpty,
            FileMaskAllSymbolsAreSeparators,
            FileMaskNoSeparatorBefoge,
            FileMaskNoSeparatorAfter,
            FileMaskNoClosing,
            FileMaskNothingBetween,
            FileMaskIsNotValid
        }

        public static bool CheckName(string s)
        {
            foreach (char c in s)
            {
                if (forbiddenSymbolsMap.ContainsKey(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every forbidden character is replaced with '_' and s is always reassigned; "a/b?c"
        /// becomes "a_b_c" and the result is false.
        /// </summary>
        public static bool CheckNameAndCorrect(ref string s)
        {
            StringBuilder sb = new StringBuilder(s);

            bool ret = true;

            for (int i = 0; i < sb.Length; i++)
            {
                if (forbiddenSymbolsMap.ContainsKey(sb[i]))
                {
                    sb[i] = replacementSymbol;
                    ret = false;
                }
            }

            s = sb.ToString();

            return ret;
        }

        public static string FixWinName(string s)
        {
            StringBuilder sb = new StringBuilder(s);

            for (int i = 0; i < sb.Length; i++)
            {
                if (invalidFileNameChars.ContainsKey(sb[i]))
                {
                    sb[i] = replacementSymbol;
                }
            }

            // Only the single last character is checked, so "name " becomes "name_" while "a  "
            // becomes "a _".
            if (sb.Length != 0)
            {
                if (sb[sb.Length - 1] == ' ')
                {
                    sb[sb.Length - 1] = replacementSymbol;
                }
            }

            return sb.ToString();
        }

        public static bool CheckNameAndCorrectLimited(ref string s)
        {
            bool ret = true;

            for (int i = 0; i < forbiddenSymbolsLimited.Length; i++)
            {
                if (s.IndexOf(forbiddenSymbolsLimited[i]) != -1)
                {
                    s = s.Replace(forbiddenSymbolsLimited[i], replacementSymbol);
                    ret = false;
                }
            }

            return ret;
        }

        public static NameChecker.FileMaskState FileMaskIsValid(string mask)
        {
            if (mask.Length == 0)
            {
                return FileMaskState.FileMaskIsEmpty;
            }

            int currentPosition = -1;
            int oldPosition = -1;

            string separators = ", ;";

            // Scans from the start while characters are separators. oldPosition stays non-negative
            // only if the last character read was a separator, so together with i reaching the end
            // it means the whole mask was separators.
            int i = 0;
            do
            {
                oldPosition = separators.IndexOf(mask[i++]);
            }
            while(oldPosition != -1 && i < mask.Length);
            if(i >= mask.Length && oldPosition != -1)
            {
                return FileMaskState.FileMaskAllSymbolsAreSeparators;
            }

            currentPosition = -1;
            oldPosition = -1;
            // Walks each quoted segment in turn. The opening quote must come first or follow a
            // separator, and a closing quote must exist. The quotes may not be adjacent, and the
            // closing quote must end the mask or be followed by a separator. So "a"b fails while
            // "a b";*.txt passes, and the search resumes just past each closing quote.
            do
            {
                currentPosition = mask.IndexOf('\"', ++oldPosition);

                if(currentPosition != -1)
                {
                    if (currentPosition != 0)
                    {
                        if (separators.IndexOf(mask[currentPosition - 1]) == -1)
                        {
                            return FileMaskState.FileMaskNoSeparatorBefoge;
                        }
                    }

                    oldPosition = mask.IndexOf('\"', currentPosition + 1);

                    if(oldPosition == -1)
                    {
                        return FileMaskState.FileMaskNoClosing;
                    }

                    if(oldPosition - currentPosition == 1)
                    {
                        return FileMaskState.FileMaskNothingBetween;
                    }

                    if(oldPosition != mask.Length - 1 && separators.IndexOf(mask[oldPosition + 1]) == -1)
                    {
                        return FileMaskState.FileMaskNoSeparatorAfter;
                    }
                }
            }
            while(currentPosition != -1);
          
            return FileMaskState.FileMaskIsOK;
        }

        /// <summary>
        /// Converts an offset counted in text with CRLF breaks into one where each break is a
        /// single character. It takes the prefix up to start, collapses the breaks and returns the
        /// prefix's length; start must not be negative.
        /// </summary>
        public static int FixMessagePosition(int start, string text)
        {
            string str = text;

            if(start < text.Length)
            {
                str = text.Substring(0, start);                
            }

            // Runs before the CRLF replacement so "\r\r\n" counts as one character; in the other
            // order it would only shrink to "\r\n" and count as two. "ab\r\ncd" with start 5 gives
            // "ab\nc" and returns 4.
            str = str.Replace("\r\r\n", "\r\n");
            str = str.Replace("\r\n", "\n");

            return str.Length;
        }

        public static string CreateUniqueFileName(string path)
        {
            return CreateUniqueName(path, false);
        }

        public static string CreateUniqueDirName(string path)
        {
            return CreateUniqueName(path, true);
        }

        /// <summary>
        /// A path that exists as neither a file nor a directory is returned unchanged. Otherwise
        /// the path is split into directory, base name and extension. The base name gets "_(n)"
        /// appended, where n is one more than the highest number found among same-named siblings. A
        /// directory path without a backslash throws ArgumentException.
        /// </summary>
        private static string CreateUniqueName(string path, bool isDirPath)
        {
            bool fileExists = File.Exists(path);
            bool dirExists = Directory.Exists(path);
            if (fileExists || dirExists)
            {
                string dir;
                string name;
                string ext;

                if (fileExists)
                {
                    dir = Path.GetDirectoryName(path);
                    name = Path.GetFileNameWithoutExtension(path);
                    ext = Path.GetExtension(path);
                }
                else
                {
                    // An existing directory is split at its last backslash; with isDirPath true
                    // the whole last segment is the name and ext is empty.
                    int i = path.LastIndexOf("\\");
                    if (i == -1)
                    {
                        throw new ArgumentException("Bad path");
                    }
                    dir = path.Substring(0, i);
                    name = path.Substring(i + 1);

                    int e = name.LastIndexOf(".");
                    if (e != -1 && !isDirPath)
                    {
                        ext = name.Substring(e + 1);
                        name = name.Substring(0, e);
                    }
                    else
                    {
                        ext = "";
                    }
                }
                string pattern = String.Format(@"{0}_\((\d+)\){1}", System.Text.RegularExpressions.Regex.Escape(name), System.Text.RegularExpressions.Regex.Escape(ext));
                Regex regexp = new Regex(pattern, RegexOptions.IgnoreCase);

                int counter = 1;

                DirectoryInfo dirInfo = new DirectoryInfo(dir);
                // Matching is case-insensitive, unanchored and escaped, so dots in the name stay
                // literal. With "report.txt", "report_(1).txt" and "report_(4).txt" present,
                // counter ends at 5 and the result is "dir\report_(5).txt"; with no numbered
                // siblings it stays 1.
                foreach (FileSystemInfo fi in dirInfo.GetFileSystemInfos(name + "*"))
                {
                    Match match = regexp.Match(fi.Name);
                    if (match.Success)
                    {
                        int num = int.Parse(match.Groups[1].Value);
                        if (num >= counter)
                        {
                            counter = num + 1;
                        }
                    }
                }

                // TrimEnd avoids a doubled backslash when dir is a drive root such as "C:\".
                return string.Format("{0}\\{1}_({2}){3}", dir.TrimEnd('\\'), name, counter, ext);
            }
            return path;
        }

        /// <summary>
        /// An empty path2 returns path1 unchanged. Otherwise exactly one backslash joins them and
        /// one leading backslash of path2 is dropped, so "C:\dir" and "\file.txt" give
        /// "C:\dir\file.txt".
        /// </summary>
        public static string PathCombine(string path1, string path2)
        {
            StringBuilder sb = new StringBuilder(path1);
            if (path2.Length > 0)
            {
                if(path1.EndsWith("\\") == false)
                    sb.Append("\\");
                if (path2[0] != '\\')
                {
                    sb.Append(path2);
                }
                else
                {
                    sb.Append(path2.Substring(1));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Соединить папки и имя файла в один путь и имя.
        /// 0: Path(в конце бэкслеш) + FileName
        /// 1: Path(в конце бэкслеш) + FileName(c  бэкслешем)
        /// 2: Path(без бэкслеша)    + FileName 
        /// 3: Path(без бэкслеша)    + FileName(c  бэкслешем)
        /// </summary>
        public static string PathCombineList(List<string> param)
        {
            StringBuilder sb = new StringBuilder();

            // Each element, the first included, loses one leading backslash. A backslash follows
            // every element but the last unless it already ends with one. Elements must be
            // non-empty because [0] is read. ["C:\data", "\sub\", "f.txt"] gives
            // "C:\data\sub\f.txt".
            for(int j = 0; j < param.Count; ++j)
            {
                if (param[j][0] != '\\')
                {
                    sb.Append(param[j]);
                }
                else
                {
                    sb.Append(param[j].Substring(1));
                }

                if((param[j].EndsWith("\\") == false) && j != (param.Count - 1))
                {
                    sb.Append("\\");
                }
            }
            return sb.ToString();
        }

        public static bool CheckIEPath(string name, ref int badSymbolIndex)
        {
            // badSymbolIndex gets the position of the first '#', or -1 when there is none, in
            // which case the result is true.
            badSymbolIndex = name.IndexOf("#");
            return badSymbolIndex == -1;
        }

        public static string FixLongName(string name, int maxCountCharacters)
        {
            // The kept prefix is maxCountCharacters long and "..." is appended, so "abcdef" with 3
            // gives "abc..." of length 6.
            if(name.Length > maxCountCharacters)
            {
                return string.Format("{0}...", name.Substring(0, maxCountCharacters));
            }
            return name;
        }
    }
}
