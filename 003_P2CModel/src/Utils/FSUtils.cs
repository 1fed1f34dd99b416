/*
 * Checks whether a directory can be written. It creates the folder if it is missing, then creates
 * and deletes a probe file in it, and reports through isIllegalChar whether a failure came from a
 * malformed path.
 */
using System;
using System.IO;

namespace P2CModel.Utils
{
    public static class FSUtils
    {
        public static bool TestWriteDirectoryPermissions(string path, out bool isIllegalChar)
        {
            try
            {
                //get dir
                string directory = Path.GetDirectoryName(path);
                // GetDirectoryName gives null or empty for a root or a bare name, so the path
                // itself is used with its file-name part removed.
                if (string.IsNullOrEmpty(directory))
                {
                    directory = path;
                    string filename = Path.GetFileName(path);
                    if (!String.IsNullOrEmpty(filename))
                        directory = directory.Replace(filename, String.Empty);
                }
                string testFile = directory + '\\' + Guid.Empty.ToString();
                if (!NativeUtils.IsP2xPath(testFile))
                {
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                    FileStream fs = File.Create(testFile);
                    fs.Dispose();
                    File.Delete(testFile);
                }
                isIllegalChar = false;
                return true;
            }
            catch (ArgumentException)
            {
                // ArgumentException, raised for invalid path characters, is reported as an illegal
                // path. Other exceptions, apart from UnauthorizedAccessException, propagate to the
                // caller.
                isIllegalChar = true;
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                isIllegalChar = false;
                return false;
            }
        }
    }
}
