/*
 * Wraps one long offset as a value type that sorts ascending by that offset through non-generic
 * IComparable.
 */
using System;

namespace Tarpan.Common
{
    public struct HexLocation: IComparable
    {
        public long start;

        public HexLocation(long start)
        {
            this.start = start;
        }

        public int CompareTo(object obj)
        {
            // Throws unless obj is a boxed HexLocation.
            HexLocation hl = (HexLocation)obj;
            long diff = start - hl.start;

            if (diff > 0) return 1;
            if (diff == 0) return 0;

            return -1;
        }
    }
}
