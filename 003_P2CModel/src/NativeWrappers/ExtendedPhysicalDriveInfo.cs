using System.Collections.Generic;

namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// A physical drive with its geometry and partitions.
    /// </summary>
    public class ExtendedPhysicalDriveInfo : PhysicalDriveInfo
    {
        public string FriendlyName;
        public string VendorSerial;
        public string BussType;
        public bool ReadOnly;
        public string MediaType;
        public bool BootDisk;
        public long Cylinder;
        public long TracksPerCylinder;
        public long SectorsPerTrack;
        public long BytesPerSector;
        public long TotalSize;
        public List<ExtendedPartitionInfo> PartitionsDescription = new List<ExtendedPartitionInfo>();
    }
}
