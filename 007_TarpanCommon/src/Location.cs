/*
 * Describes a span by start and length plus a second offset, u_start; comparison looks only at
 * start, so equal starts compare equal whatever their lengths.
 */
using System;

namespace Tarpan.Common
{
    public struct Location : IComparable
    {
        public long start;
        public long length;
        public long u_start;

        public Location(long start, long length, long u_start)
        {
            this.start = start;
            this.length = length;
            this.u_start = u_start;
        }

        public int CompareTo(object obj)
        {
            // Throws unless obj is a boxed Location.
            Location tp = (Location)obj;
            long diff = this.start - tp.start;

            if (diff > 0) return 1;
            if (diff == 0) return 0;

            return -1;
        }
    }
}
