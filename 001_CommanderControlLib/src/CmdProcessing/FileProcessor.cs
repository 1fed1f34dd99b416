using System;
using System.IO;
using System.Collections.Generic;

namespace CommanderControlLib.CmdProcessing
{
    /// <summary>
    /// Expands each source "folder\mask" into the files and folders that match, raising an event
    /// for each. Sources with no backslash or slash, a missing folder or an empty mask are skipped
    /// silently.
    /// </summary>
    public class FileProcessor
    {
        public delegate void OnItemDelegate(string path);
        public event OnItemDelegate FileFound;
        public event OnItemDelegate DirectoryFound;
        public event OnItemDelegate OnProgress;

        public void StartProcessing(List<SourceItem> toOpen)
        {
            foreach (SourceItem source in toOpen)
            {
                // The mask is everything after the last backslash or slash. For example,
                // "C:\img\*.E01" gives folder "C:\img" and mask "*.E01", and "/tmp/ev1" gives folder
                // "/tmp" and mask "ev1".
                int pos = source.SourcePath.Replace('/', '\\').LastIndexOf('\\');
                if(pos == -1)
                    continue;

                string folder = source.SourcePath.Substring(0, pos);
                if (!Directory.Exists(folder))
                    continue;

                string searchMask = source.SourcePath.Substring(pos + 1);
                if (searchMask.Length == 0)
                    continue;

                GetItems(folder, searchMask, source.isRecursive);
            }
        }

        private void GetItems(string rootFolder, string searchMask, bool recursive)
        {
            if (OnProgress != null)
                OnProgress(rootFolder);

            DirectoryInfo dir = new DirectoryInfo(rootFolder); 

            // The same mask applies to both files and folders, so "*" matches both.
            FileInfo[] fileInfo = dir.GetFiles(searchMask);
            DirectoryInfo[] dirInfo = dir.GetDirectories(searchMask);

            foreach (FileInfo file in fileInfo)
            {
                if (FileFound != null)
                    FileFound(file.FullName);
            }

            foreach (DirectoryInfo folder in dirInfo)
            {
                if (DirectoryFound != null)
                    DirectoryFound(folder.FullName);
            }

            // The recursive walk goes into every subfolder, not only those that match the mask.
            // Access errors propagate out and end the whole run.
            if (recursive)
            {
                DirectoryInfo[] dirs = dir.GetDirectories();
                foreach (DirectoryInfo d in dirs)
                    GetItems(d.FullName, searchMask, recursive);
            }
        }
    }
}
