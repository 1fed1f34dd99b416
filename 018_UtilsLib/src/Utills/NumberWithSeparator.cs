using System;
using System.Collections.Generic;
using System.Globalization;

namespace UtilsLib.Utills
{
    public static class NumberWithSeparator
    {
        static Dictionary<Type, object> integerTypes;
        static CultureInfo locale;

        // формат за который отвечает компонент
        static string format;

        /// <summary>
        /// Конструктор
        /// </summary>
        static NumberWithSeparator()
        {
            integerTypes = new Dictionary<Type, object>();

            // A clone of the UI culture is taken, because the culture's own NumberFormat may be
            // read-only and would throw on change.
            locale = (CultureInfo)CultureInfo.CurrentUICulture.Clone();
            locale.NumberFormat.NumberDecimalDigits = 3; //  количество разрядов после точки.
            // Groups of three digits, so 1234567 is written as "1,234,567" with the group
            // separator of the current culture.
            locale.NumberFormat.NumberGroupSizes = new int[]{3}; // количество разрядов группы


            // муть для целых типов
            integerTypes.Add(typeof(Int32), null);
            integerTypes.Add(typeof(UInt32), null);
            integerTypes.Add(typeof(Int64), null);
            integerTypes.Add(typeof(UInt64), null);
            integerTypes.Add(typeof(Int16), null);
            integerTypes.Add(typeof(UInt16), null);

            // формат по умолчанию. 0-я локаль. 3-и разряда с запятой
            format = "{0:N0}";
        }

        /// <summary>
        /// Проверка на соответствие целочисленному типу
        /// </summary>
        public static bool IsIntegerType(Type type)
        {
            // Only these six types count. Byte, SByte and Decimal fall through to ToString without
            // separators.
            if (integerTypes.ContainsKey(type)) { return true; } 
            return false;
        }

        /// <summary>
        /// Конвертировать объект
        /// </summary>
        public static string Convert(this object intVal)
        {
            // Throws NullReferenceException for null.
            if (IsIntegerType(intVal.GetType()))
            {
                return string.Format(locale.NumberFormat, format, intVal);
            }
            return intVal.ToString();
        }

    }
}
