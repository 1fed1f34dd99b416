using System;
using System.Runtime.InteropServices;

namespace UtilsLib.Utills
{
    /// <summary>
    /// Класс предназначен для конвертации OLE даты и времени (double) в System.DateTime и обратно.
    /// </summary>
    public class DateTimeConvertor
    {
        /// <summary>
        /// Конвертация оле времени в .net
        /// </summary>
        /// <param name="value">оле время</param>
        /// <returns>.net время</returns>
        public static DateTime ToDateTime(double value)
        {
            // Если время 0, то...
            if (value == 0)
            {
                // вернем минимальное .net datetime
                return DateTime.MinValue;
            }

            // VariantTimeToSystemTime returns 0 on failure, so a zero result is turned into
            // FormatException.
            _SYSTEMTIME SysTime = new _SYSTEMTIME();
            // The address of a local struct is passed, which needs unsafe code and /unsafe. The
            // struct cannot move because it is on the stack.
            unsafe
            {
                // сконвертируем оле время в .net и положим результат в буффер
                if (VariantTimeToSystemTime(value, new IntPtr(&SysTime)) == 0)
                {
                    throw new FormatException("Convertion 'double' to 'DateTime' was failed.");
                }
            }

            // Возвращаем конвертированное время
            return new DateTime(SysTime.wYear, SysTime.wMonth, SysTime.wDay, SysTime.wHour, SysTime.wMinute, SysTime.wSecond);
        }

        /// <summary>
        /// Конвертация .net datetime в оле время
        /// </summary>
        /// <param name="value">исходное .net время</param>
        /// <returns>оле время</returns>
        public static double ToDouble(DateTime value)
        {
            // если указано минимальное или максимальное .net времы...
            if (value == DateTime.MinValue || value == DateTime.MaxValue)
            {
                // То конвертировать такое время невозможно.
                // Вернем ноль - говорящий, что время указано неверно или не определено
                return 0;
            }

            // Сконвертируем .net время в SYSTEMTIME
            _SYSTEMTIME SysTime = new _SYSTEMTIME(value);

            double res = 0;
            unsafe
            {
                // сконвертируем время в оле, и положим в res.
                if (SystemTimeToVariantTime(new IntPtr(&SysTime), new IntPtr(&res)) == 0)
                {
                    throw new FormatException("Convertion 'DateTime' to 'double' was failed.");
                }
            }

            // вернуть конверированное время
            return res;
        }

        /// <summary>
        /// Both APIs return non-zero on success and 0 on failure.
        /// </summary>
        [DllImport("oleaut32.dll")]
        static extern int VariantTimeToSystemTime(double vtime, System.IntPtr lpSystemTime);

        [DllImport("oleaut32.dll")]
        static extern int SystemTimeToVariantTime(System.IntPtr lpSystemTime, System.IntPtr vtime);

        /// <summary>
        /// The field order must match the Win32 SYSTEMTIME layout: eight 16-bit fields, with
        /// wDayOfWeek third.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct _SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;

            public _SYSTEMTIME(DateTime time)
            {
                wYear = (ushort)time.Year;
                wMonth = (ushort)time.Month;
                wDay = (ushort)time.Day;
                wHour = (ushort)time.Hour;
                wMinute = (ushort)time.Minute;
                wSecond = (ushort)time.Second;
                wMilliseconds = (ushort)time.Millisecond;
                wDayOfWeek = (ushort)(time.DayOfWeek);
            }
        }
    }
}
