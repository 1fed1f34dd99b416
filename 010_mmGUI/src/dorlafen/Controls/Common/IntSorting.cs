using System;
using System.Collections;

namespace dorlafen.Controls.Common
{
    /// <summary>
    /// Sorts cell texts as whole numbers, ignoring group separators ("1,234" is 1234); an empty
    /// or non-numeric text sorts before every number.
    /// </summary>
    public class IntSorting : IComparer
    {
        public int Compare(object x, object y)
        {
            return Parse(x).CompareTo(Parse(y));
        }

        private static decimal Parse(object value)
        {
            string digits = "";
            foreach (char c in Convert.ToString(value))
                if (char.IsDigit(c) || (c == '-' && digits.Length == 0))
                    digits += c;
            decimal res;
            return decimal.TryParse(digits, out res) ? res : decimal.MinValue;
        }
    }
}
