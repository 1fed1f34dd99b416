using System;
using System.IO;

namespace P2CModel.Parsers
{
    /// <summary>
    /// Reads an NSRL hash file (NSRLFile.txt): a CSV whose first line names its columns,
    /// "SHA-1","MD5","CRC32","FileName","FileSize","ProductCode","OpSystemCode","SpecialCode".
    /// </summary>
    public class NISTParser
    {
        private static readonly string[] header = { "SHA-1", "MD5", "CRC32", "FileName" };

        /// <summary>
        /// Whether the file starts with the NSRL header; the columns after FileName are not checked.
        /// </summary>
        public bool CheckNISTFile(string path)
        {
            string line;
            using (StreamReader reader = new StreamReader(path))
                line = reader.ReadLine();
            if (line == null)
                return false;
            string[] fields = line.Split(',');
            if (fields.Length < header.Length)
                return false;
            for (int i = 0; i < header.Length; i++)
            {
                if (!string.Equals(fields[i].Trim().Trim('"'), header[i], StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }
    }
}
