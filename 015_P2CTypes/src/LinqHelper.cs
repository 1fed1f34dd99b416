/*
 * Extension that lists the named enum values whose flags are all set in a given value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace P2CTypes
{
    public static class LinqHelper
    {
        public static IEnumerable<TSource> GetFlags<TSource>(this TSource e) where TSource : struct, IConvertible
        {
            var enumType = e as Enum;

            if (enumType == null)
            {
                throw new ArgumentException("TSource must be an enum type");
            }

            // A zero member such as None always passes HasFlag, so it is always returned.
            return Enum.GetValues(enumType.GetType()).Cast<Enum>().Where(enumType.HasFlag).Cast<TSource>();
        }
    }
}
