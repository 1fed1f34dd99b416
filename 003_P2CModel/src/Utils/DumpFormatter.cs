/*
 * Renders a byte array as a hex dump. Each line shows the offset of its first byte, then the bytes
 * in hex, then a column of printable characters, with bytesPerLine bytes per line.
 */
using System;
using System.Linq;
using System.Text;

namespace P2CModel.Utils
{
    public static class DumpFormatter
    {
        public static string Dump(byte[] data, int bytesPerLine)
        {
            StringBuilder sb = new StringBuilder();
            int length = data.Length;
            // This is ceiling division: 20 bytes at 16 per line give 1 + 1 = 2 lines. Empty data
            // gives no lines and an empty string, and a bytesPerLine of 0 throws
            // DivideByZeroException.
            int lines = length / bytesPerLine + (length % bytesPerLine == 0 ? 0 : 1);
            int indx = 0;
            for (int i = 0; i < lines; ++i)
            {
                //print ofset
                sb.AppendFormat("{0,8:X8}: ", i * bytesPerLine);
                for (int j = 0; j < bytesPerLine; ++j)
                {
                    indx = i * bytesPerLine + j;
                    if (indx >= length)
                    {
                        // Each missing byte of a short last line is padded with three spaces, the
                        // width of one hex cell, so the character column lines up with the full
                        // lines above it.
                        for (int z = j; z < bytesPerLine; ++z)
                        {
                            sb.Append("   ");
                        }
                        break;
                    }
                    sb.AppendFormat(" {0,2:X2}", data[indx]);
                }
                sb.Append("   ");
                for (int j = 0; j < bytesPerLine; ++j)
                {
                    indx = i * bytesPerLine + j;
                    if (indx >= length)
                        break;
                    // Byte values map straight to U+0000 through U+00FF, and control or whitespace
                    // characters are shown as '.'.
                    char c = Convert.ToChar(data[indx]);
                    if (Char.IsControl(c) || Char.IsWhiteSpace(c))
                        c = (char)46;
                    sb.Append(c); 
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }
    }
}
