/*
 * Reports whether the volume containing a path has more than 1 MiB free for the calling user, by
 * passing the path's root to the Win32 GetDiskFreeSpaceEx. A zero return from that call is treated
 * as failure and throws.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace P2CDatabase
{
    internal static class Utils
    {
        [DllImport("kernel32", CharSet = CharSet.Auto)]
        private static extern int GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable,
                                                     out ulong lpTotalNumberOfBytes,
                                                     out ulong lpTotalNumberOfFreeBytes);

        public static bool DiscHasFreeSpace(string path)
        {
            string root = Path.GetPathRoot(path);
            ulong freeBytesForuser, totalNumOfBytes, totalNumOfFreeBytes;
            if (GetDiskFreeSpaceEx(root, out freeBytesForuser, out totalNumOfBytes, out totalNumOfFreeBytes) == 0)
            {
                throw new Exception("Cannot get amount of free space for " + root);
            }
            // The threshold is 1,048,576 bytes; a volume with exactly that much free returns
            // false.
            return freeBytesForuser > 1 * 1024 * 1024;
        }
    }
}
