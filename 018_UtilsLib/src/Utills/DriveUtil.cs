using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace UtilsLib.Utills
{
    public static class DriveUtil
    {
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        /// <summary>
        /// A path on a mapped network drive ("Z:\dir") becomes its UNC form ("\\server\share\dir");
        /// any other path, or one whose mapping cannot be read, is returned as it is.
        /// </summary>
        public static string ResolveMappedPath(string path)
        {
            if (path == null || path.Length < 2 || path[1] != ':')
                return path;
            StringBuilder remote = new StringBuilder(512);
            int length = remote.Capacity;
            try
            {
                if (WNetGetConnection(path.Substring(0, 2), remote, ref length) != 0)
                    return path;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return path;
            }
            return Path.Combine(remote.ToString(), path.Substring(2).TrimStart('\\', '/'));
        }
    }
}
