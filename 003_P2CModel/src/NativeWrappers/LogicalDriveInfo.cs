using System.IO;

namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// A logical drive offered as evidence.
    /// </summary>
    public class LogicalDriveInfo : VolumeInfo
    {
        internal LogicalDriveInfo(DriveInfo drive) : base(drive) { }

        /// <summary>
        /// File system and size, for example "NTFS, 465.76 GB".
        /// </summary>
        public string BuildInfoString()
        {
            return string.Format("{0}, {1}", FileSystemName, UtilsLib.Utills.DriveSizeToStringConvertor.sizeStringFromLong(TotalBytes, true));
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Label) ? MountPath : string.Format("{0} ({1})", MountPath, Label);
        }
    }
}
