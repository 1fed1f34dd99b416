namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// One partition of a physical drive.
    /// </summary>
    public class ExtendedPartitionInfo
    {
        public string Name;
        public string Letter;
        public bool Hidden;
        public bool ActivePartition;
        public string FileSystem;
        public string Type;
        public long StartSector;
        public long Size;
    }
}
