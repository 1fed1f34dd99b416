/*
 * Formats a byte count as a readable size in binary units, 1024 bytes per KB up to TB, with two
 * decimals. It can append the exact byte count, using the group separators from
 * NumberWithSeparator.
 */
using System;
using System.Text;

namespace UtilsLib.Utills
{
    /// <summary>
    /// Конвертит размер диска в строку
    /// </summary>
    public class DriveSizeToStringConvertor
    {
        // 1024 Gigabytes
        const float tbSize = 1099511627776.0f;
        // 1024 Megabytes
        const float gbSize = 1073741824.0f;
        // 1024 Kilobytes
        const float mbSize = 1048576.0f;
        // 1024 bytes
        const float kbSize = 1024.0f;

        public static string sizeStringFromLong(long size, bool showBytes)
        {
            StringBuilder res = new StringBuilder();
            float msize = 0;
            // Anything below 1024, including negative values, is printed as a plain byte count,
            // and showBytes is ignored here because the value is already exact.
            if (size < kbSize)
            {
                 res.Append(NumberWithSeparator.Convert(size));
                 res.Append(" bytes");
            } 
            else
            {
                // Each branch divides by its unit as float and prints with F2 in the current
                // culture; 1536 gives 1536/1024 = 1.5, printed as "1.50 KB".
                if (kbSize <= size && size < mbSize)
                {
                    msize = size / kbSize;
                    res.AppendFormat("{0:F2}", msize);
                    res.Append(" KB");
                }
                else if (mbSize <= size && size < gbSize)
                {
                    msize = size / mbSize;
                    res.AppendFormat("{0:F2}", msize);
                    res.Append(" MB");
                }
                else if (gbSize <= size && size < tbSize)
                {
                    msize = size / gbSize;
                    res.AppendFormat("{0:F2}", msize);
                    res.Append(" GB");
                }
                else if (size >= tbSize)
                {
                    msize = size / tbSize;
                    res.AppendFormat("{0:F2}", msize);
                    res.Append(" TB");
                }
                // For example, 1536 with showBytes yields "1.50 KB (1,536 bytes)" under a culture
                // that groups with commas.
                if (showBytes)
                {
                    res.Append(" (");
                    res.Append(NumberWithSeparator.Convert(size));
                    res.Append(" bytes)");
                }
            }
            return res.ToString();
        }
    }
}
