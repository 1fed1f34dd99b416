/*
 * String constants, each starting with "Properties." and ending in "." or "_", naming a per-source
 * prefix. Because they are const, their values are compiled into code that references them, so a
 * changed value takes effect there only after that code is rebuilt.
 */
namespace P2CModel.Nodes.Storage
{
    public static class StorageResourcePrefixes
    {
        public const string ArchiveResourcePrefix = "Properties.Archive.";
        public const string HelloResourcePrefix = "Properties.Hello.";
        /// <summary>
        /// The Hello sub-prefixes all begin with HelloResourcePrefix, so a string matching one also
        /// matches the shorter Hello prefix; when testing with StartsWith, check the longer ones
        /// first. The MSN and Skype sub-prefixes nest the same way.
        /// </summary>
        public const string HelloContactResourcePrefix = "Properties.Hello.contact_";
        public const string HelloJournalResourcePrefix = "Properties.Hello.journal_";
        public const string HelloProfileResourcePrefix = "Properties.Hello.profile_";
        public const string HelloThumbnailResourcePrefix = "Properties.Hello.thumbnail_";
        public const string ICQResourcePrefix = "Properties.ICQ.";
        /// <summary>
        /// "Properties.ICQ." is not a prefix of this value: after ICQ comes "." there and "_" here.
        /// FS and FS_Drive or FS_Partition differ in the same way.
        /// </summary>
        public const string ICQ_99_2003a_ResourcePrefix = "Properties.ICQ_99_2003a.";
        public const string MSNResourcePrefix = "Properties.MSN.";
        public const string MSNContactResourcePrefix = "Properties.MSN.contact_";
        public const string SkypeResourcePrefix = "Properties.Skype.";
        public const string SkypeContactResourcePrefix = "Properties.Skype.contact_";
        public const string SkypeHistoryResourcePrefix = "Properties.Skype.history_";
        public const string SkypeTransferResourcePrefix = "Properties.Skype.transfer_";
        public const string SkypeIPAddressesResourcePrefix = "Properties.Skype.ipAddresses_";
        public const string TrillianResourcePrefix = "Properties.Trillian.";
        public const string YahooResourcePrefix = "Properties.Yahoo.";
        public const string ChromeResourcePrefix = "Properties.Chrome.";
        public const string DumpResourcePrefix = "Properties.Dump.";
        public const string EventLogResourcePrefix = "Properties.EventLog.";
        public const string EXTResourcePrefix = "Properties.EXT.";
        public const string FATResourcePrefix = "Properties.FAT.";
        public const string FSResourcePrefix = "Properties.FS.";
        public const string FirefoxResourcePrefix = "Properties.Firefox.";
        public const string FS_DriveResourcePrefix = "Properties.FS_Drive.";
        public const string FS_PartitionResourcePrefix = "Properties.FS_Partition.";
        public const string HFSResourcePrefix = "Properties.HFS.";
        public const string IECacheRecordResourcePrefix = "Properties.IECacheRecord.";
        public const string NEMXResourcePrefix = "Properties.NEMX.";
        /// <summary>
        /// This value does not begin with NEMXResourcePrefix; it sits directly under "Properties.".
        /// </summary>
        public const string NEMXContactBookRecordResourcePrefix = "Properties.ContactBookRecord.";
        public const string NFSResourcePrefix = "Properties.NFS.";
        public const string NTFSResourcePrefix = "Properties.NTFS.";
        public const string RegistryResourcePrefix = "Properties.Registry.";
        public const string DSAttachedResourcePrefix = "Properties.DS.Attached.";
        public const string DSDeviceResourcePrefix = "Properties.DS.Device.";
        /// <summary>
        /// Its value is "Properties.DS.Grid.", which is not under "Properties.DS.Device.".
        /// </summary>
        public const string DSDeviceGridResourcePrefix = "Properties.DS.Grid.";
        public const string SQLiteResourcePrefix = "Properties.SQLite.";
        public const string FilePropertiesPrefix = "Properties.FileProperties.";
        public const string JTAGResourcePrefix = "Properties.JTAG.";
    }
}
