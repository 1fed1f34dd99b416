using System;
using System.IO;

namespace P2CModel.Utils
{
    /// <summary>
    /// Turns an evidence path into one relative to the folder of the case file, and back, so a
    /// case moved together with its evidence still finds it.
    /// </summary>
    public static class RelativePathsBuilder
    {
        /// <summary>
        /// The part of the path that is not shared with the case folder, climbing up with ".."
        /// where needed; for C:\s\cases\c1.p2c and C:\s\ev\a.img it is ..\ev\a.img.
        /// </summary>
        public static string GetUniqueReminder(string casePath, string path)
        {
            Uri caseFolder = new Uri(AppendSlash(Path.GetDirectoryName(casePath)));
            Uri target = new Uri(path);
            string relative = Uri.UnescapeDataString(caseFolder.MakeRelativeUri(target).ToString());
            return relative.Replace('/', '\\');
        }

        public static string RestoreFullPath(string casePath, string relativePath)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(casePath), relativePath));
        }

        private static string AppendSlash(string folder)
        {
            return folder.EndsWith("\\") || folder.EndsWith("/") ? folder : folder + Path.DirectorySeparatorChar;
        }
    }
}
