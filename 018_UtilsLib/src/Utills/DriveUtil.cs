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
        /// any other path, or one whose mapping cannot be read, is returned as it is, with this
        /// system's separators, since native code such as the database server gets it.
        /// </summary>
        public static string ResolveMappedPath(string path)
        {
            if (path == null || path.Length < 2 || path[1] != ':')
                return path == null ? null : path.Replace('\\', Path.DirectorySeparatorChar);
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

        /// <summary>
        /// The drive mounted at the letter ("C" for C:\), or null when no drive has it.
        /// </summary>
        public static DriveInfo GetDriveByLetter(char letter)
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                string name = drive.Name;
                if (name.Length >= 2 && name[1] == ':' && char.ToUpperInvariant(name[0]) == char.ToUpperInvariant(letter))
                    return drive;
            }
            return null;
        }

        /// <summary>
        /// The drive that holds the path: the one whose root is the longest start of the full path
        /// (a mount point within another drive wins over that drive).
        /// </summary>
        public static DriveInfo GetDriveByPath(string path)
        {
            string fullPath = Path.GetFullPath(path);
            DriveInfo result = null;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                string root = drive.RootDirectory.FullName;
                bool within = fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                    && (fullPath.Length == root.Length || root.EndsWith("\\") || root.EndsWith("/")
                        || fullPath[root.Length] == '\\' || fullPath[root.Length] == '/');
                if (within
                    && (result == null || root.Length > result.RootDirectory.FullName.Length))
                    result = drive;
            }
            return result ?? new DriveInfo(Path.GetPathRoot(fullPath));
        }
    }
}
