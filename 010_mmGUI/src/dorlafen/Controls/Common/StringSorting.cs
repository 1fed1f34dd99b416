using System;
using System.Collections;

namespace dorlafen.Controls.Common
{
    /// <summary>
    /// Sorts cell texts alphabetically, ignoring case.
    /// </summary>
    public class StringSorting : IComparer
    {
        public int Compare(object x, object y)
        {
            return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
