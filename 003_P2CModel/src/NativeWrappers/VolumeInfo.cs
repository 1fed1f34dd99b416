using System.IO;

namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// A mounted volume: where it is mounted, its label, file system, sizes and kind of drive.
    /// </summary>
    public class VolumeInfo
    {
        public string MountPath;
        public string Label;
        public string FileSystemName;
        public long TotalBytes;
        public long FreeBytes;
        public bool Compressed;
        public string Serial;
        public DriveType Type;

        internal VolumeInfo(DriveInfo drive)
        {
            MountPath = drive.Name;
            Type = drive.DriveType;
            Serial = "";
            if (drive.IsReady)
            {
                Label = drive.VolumeLabel;
                FileSystemName = drive.DriveFormat;
                TotalBytes = drive.TotalSize;
                FreeBytes = drive.TotalFreeSpace;
            }
        }

        public string DriveTypeToString(DriveType type)
        {
            return P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("DriveType." + type);
        }
    }
}
