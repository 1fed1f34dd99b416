/*
 * Custom formatter for byte counts: the format "fs", optionally followed by a digit count as in
 * {0:fs1}, scales a number to B, kB, MB or GB using 1024-based units. Other formats, strings and
 * values that Convert.ToDecimal cannot cast fall back to the value's own formatting. ToFileSize
 * wraps this for long values.
 */
using System;

namespace P2CModel.Utils
{
    public class FileSizeFormatProvider : IFormatProvider, ICustomFormatter
    {
        const string fileSizeFormat = "fs";
        const Decimal OneKiloByte = 1024M;
        const Decimal OneMegaByte = OneKiloByte * 1024M;
        const Decimal OneGigaByte = OneMegaByte * 1024M;

        #region IFormatProvider Members

        /// <summary>
        /// Returning itself for ICustomFormatter is what makes String.Format send each item through
        /// Format.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;

            return null;
        }

        #endregion

        #region ICustomFormatter Members

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (format == null || !format.StartsWith(fileSizeFormat))
            {
                return defaultFormat(format, arg, formatProvider);
            }

            if (arg is string)
            {
                return defaultFormat(format, arg, formatProvider);
            }

            Decimal size;
            try
            {
                size = Convert.ToDecimal(arg);
            }
            catch (InvalidCastException)
            {
                return defaultFormat(format, arg, formatProvider);
            }

            string suffix;
            // Thresholds are strict: 1024 stays in bytes, shown as 1,024.00 B in an en-US culture,
            // while 1536 becomes 1536 / 1024 = 1.5, shown as 1.50kB.
            if (size > OneGigaByte)
            {
                size /= OneGigaByte;
                suffix = "GB";
            }
            else if (size > OneMegaByte)
            {
                size /= OneMegaByte;
                suffix = "MB";
            }
            else if (size > OneKiloByte)
            {
                size /= OneKiloByte;
                suffix = "kB";
            }
            else
            {
                suffix = " B";
            }
            // Digits after "fs" become the N precision: "fs1" gives N1, and plain "fs" gives N2.
            String precision = format.Substring(2);
            if (String.IsNullOrEmpty(precision)) precision = "2";
            return String.Format("{0:N" + precision + "}{1}", size, suffix);

        }

        private static string defaultFormat(string format, object arg, IFormatProvider formatProvider)
        {
            IFormattable formattableArg = arg as IFormattable;
            if (formattableArg != null)
            {
                return formattableArg.ToString(format, formatProvider);
            }
            return arg.ToString();
        }

        #endregion
    }

    public static class ExtensionMethods
    {
        public static string ToFileSize(this long l)
        {
            return String.Format(new FileSizeFormatProvider(), "{0:fs}", l);
        }
    }
}
