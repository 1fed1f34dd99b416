namespace P2CModel.Resources {
    using System;
    
    
    internal partial class HeaderResources_EN {
        
        /// <summary>
        ///   Looks up a localized string similar to Unlock Time.
        /// </summary>
        internal static string Properties_FileProperties_UnlockTime {
            get {
                return ResourceManager.GetString("Properties.FileProperties.UnlockTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        internal static string Properties_FileProperties_version {
            get {
                return ResourceManager.GetString("Properties.FileProperties.version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cache Control.
        /// </summary>
        internal static string Properties_Firefox_cache_control {
            get {
                return ResourceManager.GetString("Properties.Firefox.cache_control", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to file_name.
        /// </summary>
        internal static string Properties_Firefox_cache_file_name {
            get {
                return ResourceManager.GetString("Properties.Firefox.cache_file_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Content Encoding.
        /// </summary>
        internal static string Properties_Firefox_content_encoding {
            get {
                return ResourceManager.GetString("Properties.Firefox.content_encoding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Content Type.
        /// </summary>
        internal static string Properties_Firefox_content_type {
            get {
                return ResourceManager.GetString("Properties.Firefox.content_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to eTag.
        /// </summary>
        internal static string Properties_Firefox_etag {
            get {
                return ResourceManager.GetString("Properties.Firefox.etag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expiration Time.
        /// </summary>
        internal static string Properties_Firefox_expiration_time {
            get {
                return ResourceManager.GetString("Properties.Firefox.expiration_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fetch Count.
        /// </summary>
        internal static string Properties_Firefox_fetch_count {
            get {
                return ResourceManager.GetString("Properties.Firefox.fetch_count", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Size.
        /// </summary>
        internal static string Properties_Firefox_file_size {
            get {
                return ResourceManager.GetString("Properties.Firefox.file_size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to from_visit.
        /// </summary>
        internal static string Properties_Firefox_from_visit {
            get {
                return ResourceManager.GetString("Properties.Firefox.from_visit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Fetched.
        /// </summary>
        internal static string Properties_Firefox_last_fetched {
            get {
                return ResourceManager.GetString("Properties.Firefox.last_fetched", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Modified.
        /// </summary>
        internal static string Properties_Firefox_last_modified {
            get {
                return ResourceManager.GetString("Properties.Firefox.last_modified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to name.
        /// </summary>
        internal static string Properties_Firefox_name {
            get {
                return ResourceManager.GetString("Properties.Firefox.name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to physical-file_name.
        /// </summary>
        internal static string Properties_Firefox_phys_cache_file_name {
            get {
                return ResourceManager.GetString("Properties.Firefox.phys_cache_file_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request Method.
        /// </summary>
        internal static string Properties_Firefox_request_method {
            get {
                return ResourceManager.GetString("Properties.Firefox.request_method", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Response Head.
        /// </summary>
        internal static string Properties_Firefox_response_head {
            get {
                return ResourceManager.GetString("Properties.Firefox.response_head", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server Last Modified.
        /// </summary>
        internal static string Properties_Firefox_server_last_modified {
            get {
                return ResourceManager.GetString("Properties.Firefox.server_last_modified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server Name.
        /// </summary>
        internal static string Properties_Firefox_server_name {
            get {
                return ResourceManager.GetString("Properties.Firefox.server_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server Response.
        /// </summary>
        internal static string Properties_Firefox_server_response {
            get {
                return ResourceManager.GetString("Properties.Firefox.server_response", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server Time.
        /// </summary>
        internal static string Properties_Firefox_server_time {
            get {
                return ResourceManager.GetString("Properties.Firefox.server_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        internal static string Properties_Firefox_Title {
            get {
                return ResourceManager.GetString("Properties.Firefox.Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URL.
        /// </summary>
        internal static string Properties_Firefox_URL {
            get {
                return ResourceManager.GetString("Properties.Firefox.URL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Visit Count.
        /// </summary>
        internal static string Properties_Firefox_visit_count {
            get {
                return ResourceManager.GetString("Properties.Firefox.visit_count", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Visit Time.
        /// </summary>
        internal static string Properties_Firefox_visit_date {
            get {
                return ResourceManager.GetString("Properties.Firefox.visit_date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Visit ID.
        /// </summary>
        internal static string Properties_Firefox_visit_id {
            get {
                return ResourceManager.GetString("Properties.Firefox.visit_id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Visit Type.
        /// </summary>
        internal static string Properties_Firefox_visit_type {
            get {
                return ResourceManager.GetString("Properties.Firefox.visit_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link.
        /// </summary>
        internal static string Properties_Firefox_visit_type_1 {
            get {
                return ResourceManager.GetString("Properties.Firefox.visit_type_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Typed.
        /// </summary>
        internal static string Properties_Firefox_visit_type_2 {
            get {
                return ResourceManager.GetString("Properties.Firefox.visit_type_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bookmarked.
        /// </summary>
        internal static string Properties_Firefox_visit_type_3 {
            get {
                return ResourceManager.GetString("Properties.Firefox.visit_type_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Embedded.
        /// </summary>
        internal static string Properties_Firefox_visit_type_4 {
            get {
                return ResourceManager.GetString("Properties.Firefox.visit_type_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Redirected permanently.
        /// </summary>
        internal static string Properties_Firefox_visit_type_5 {
            get {
                return ResourceManager.GetString("Properties.Firefox.visit_type_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Redirected temporarily.
        /// </summary>
        internal static string Properties_Firefox_visit_type_6 {
            get {
                return ResourceManager.GetString("Properties.Firefox.visit_type_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloaded.
        /// </summary>
        internal static string Properties_Firefox_visit_type_7 {
            get {
                return ResourceManager.GetString("Properties.Firefox.visit_type_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allocated Clusters.
        /// </summary>
        internal static string Properties_FS_allocated_size {
            get {
                return ResourceManager.GetString("Properties.FS.allocated_size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bytes per Cluster.
        /// </summary>
        internal static string Properties_FS_bytes_per_cluster {
            get {
                return ResourceManager.GetString("Properties.FS.bytes_per_cluster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bytes per Sector.
        /// </summary>
        internal static string Properties_FS_bytes_per_sector {
            get {
                return ResourceManager.GetString("Properties.FS.bytes_per_sector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checksum.
        /// </summary>
        internal static string Properties_FS_check_sum {
            get {
                return ResourceManager.GetString("Properties.FS.check_sum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting Cluster.
        /// </summary>
        internal static string Properties_FS_cluster {
            get {
                return ResourceManager.GetString("Properties.FS.cluster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cluster Chain.
        /// </summary>
        internal static string Properties_FS_cluster_chain {
            get {
                return ResourceManager.GetString("Properties.FS.cluster_chain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cluster ID.
        /// </summary>
        internal static string Properties_FS_cluster_chain_item {
            get {
                return ResourceManager.GetString("Properties.FS.cluster_chain_item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cluster Count.
        /// </summary>
        internal static string Properties_FS_cluster_count {
            get {
                return ResourceManager.GetString("Properties.FS.cluster_count", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creation Time.
        /// </summary>
        internal static string Properties_FS_creation_time {
            get {
                return ResourceManager.GetString("Properties.FS.creation_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bytes per sector.
        /// </summary>
        internal static string Properties_FS_Drive_byte_per_sector {
            get {
                return ResourceManager.GetString("Properties.FS_Drive.byte_per_sector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cylinders.
        /// </summary>
        internal static string Properties_FS_Drive_cylinder {
            get {
                return ResourceManager.GetString("Properties.FS_Drive.cylinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disk Signature.
        /// </summary>
        internal static string Properties_FS_Drive_disk_signature {
            get {
                return ResourceManager.GetString("Properties.FS_Drive.disk_signature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sector Count.
        /// </summary>
        internal static string Properties_FS_Drive_lba_size {
            get {
                return ResourceManager.GetString("Properties.FS_Drive.lba_size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sectors per Track.
        /// </summary>
        internal static string Properties_FS_Drive_sector_per_track {
            get {
                return ResourceManager.GetString("Properties.FS_Drive.sector_per_track", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tracks per Cylinder.
        /// </summary>
        internal static string Properties_FS_Drive_track_per_cylinder {
            get {
                return ResourceManager.GetString("Properties.FS_Drive.track_per_cylinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Volume Type.
        /// </summary>
        internal static string Properties_FS_Drive_type {
            get {
                return ResourceManager.GetString("Properties.FS_Drive.type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fixed.
        /// </summary>
        internal static string Properties_FS_Drive_type_fixed {
            get {
                return ResourceManager.GetString("Properties.FS_Drive.type_fixed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removeable.
        /// </summary>
        internal static string Properties_FS_Drive_type_removeable {
            get {
                return ResourceManager.GetString("Properties.FS_Drive.type_removeable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Type.
        /// </summary>
        internal static string Properties_FS_EXT4_file_type {
            get {
                return ResourceManager.GetString("Properties.FS.EXT4.file_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        internal static string Properties_FS_EXT4_file_type_0 {
            get {
                return ResourceManager.GetString("Properties.FS.EXT4.file_type_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Directory.
        /// </summary>
        internal static string Properties_FS_EXT4_file_type_16384 {
            get {
                return ResourceManager.GetString("Properties.FS.EXT4.file_type_16384", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Block Device.
        /// </summary>
        internal static string Properties_FS_EXT4_file_type_24576 {
            get {
                return ResourceManager.GetString("Properties.FS.EXT4.file_type_24576", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Regular File.
        /// </summary>
        internal static string Properties_FS_EXT4_file_type_32768 {
            get {
                return ResourceManager.GetString("Properties.FS.EXT4.file_type_32768", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FIFO.
        /// </summary>
        internal static string Properties_FS_EXT4_file_type_4096 {
            get {
                return ResourceManager.GetString("Properties.FS.EXT4.file_type_4096", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Symbolic Link.
        /// </summary>
        internal static string Properties_FS_EXT4_file_type_40960 {
            get {
                return ResourceManager.GetString("Properties.FS.EXT4.file_type_40960", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unix Domain Socket.
        /// </summary>
        internal static string Properties_FS_EXT4_file_type_49152 {
            get {
                return ResourceManager.GetString("Properties.FS.EXT4.file_type_49152", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Character Device.
        /// </summary>
        internal static string Properties_FS_EXT4_file_type_8192 {
            get {
                return ResourceManager.GetString("Properties.FS.EXT4.file_type_8192", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inline Data.
        /// </summary>
        internal static string Properties_FS_EXT4_is_inline_data {
            get {
                return ResourceManager.GetString("Properties.FS.EXT4.is_inline_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Size.
        /// </summary>
        internal static string Properties_FS_file_size {
            get {
                return ResourceManager.GetString("Properties.FS.file_size", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sector Number.
        /// </summary>
        internal static string Properties_FS_fs_metadata_sector_number_name {
            get {
                return ResourceManager.GetString("Properties.FS.fs_metadata_sector_number_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Size.
        /// </summary>
        internal static string Properties_FS_fs_metadata_size_name {
            get {
                return ResourceManager.GetString("Properties.FS.fs_metadata_size_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Deleted.
        /// </summary>
        internal static string Properties_FS_is_deleted {
            get {
                return ResourceManager.GetString("Properties.FS.is_deleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Directory.
        /// </summary>
        internal static string Properties_FS_is_directory {
            get {
                return ResourceManager.GetString("Properties.FS.is_directory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Inline Data.
        /// </summary>
        internal static string Properties_FS_is_inline_data {
            get {
                return ResourceManager.GetString("Properties.FS.is_inline_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Recursive.
        /// </summary>
        internal static string Properties_FS_is_recursive {
            get {
                return ResourceManager.GetString("Properties.FS.is_recursive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Access Time.
        /// </summary>
        internal static string Properties_FS_last_access_time {
            get {
                return ResourceManager.GetString("Properties.FS.last_access_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Modification Time.
        /// </summary>
        internal static string Properties_FS_last_modification_time {
            get {
                return ResourceManager.GetString("Properties.FS.last_modification_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Long Name.
        /// </summary>
        internal static string Properties_FS_long_name {
            get {
                return ResourceManager.GetString("Properties.FS.long_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Suspect Malware.
        /// </summary>
        internal static string Properties_FS_malware_suspicious {
            get {
                return ResourceManager.GetString("Properties.FS.malware_suspicious", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        internal static string Properties_FS_malware_suspicious_high {
            get {
                return ResourceManager.GetString("Properties.FS.malware_suspicious_high", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        internal static string Properties_FS_malware_suspicious_low {
            get {
                return ResourceManager.GetString("Properties.FS.malware_suspicious_low", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Medium.
        /// </summary>
        internal static string Properties_FS_malware_suspicious_medium {
            get {
                return ResourceManager.GetString("Properties.FS.malware_suspicious_medium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden Type.
        /// </summary>
        internal static string Properties_FS_Partition_hidden_type {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.hidden_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        internal static string Properties_FS_Partition_length {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Partition Type.
        /// </summary>
        internal static string Properties_FS_Partition_non_mbr_partition_type {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.non_mbr_partition_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Partition Length.
        /// </summary>
        internal static string Properties_FS_Partition_partition_length_bytes {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.partition_length_bytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        internal static string Properties_FS_Partition_start {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State.
        /// </summary>
        internal static string Properties_FS_Partition_state {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.state", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System Reserved for NTFS.
        /// </summary>
        internal static string Properties_FS_Partition_system_reserved_ntfs {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.system_reserved_ntfs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Partition Type.
        /// </summary>
        internal static string Properties_FS_Partition_type {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty.
        /// </summary>
        internal static string Properties_FS_Partition_type0x00 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x00", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FAT12.
        /// </summary>
        internal static string Properties_FS_Partition_type0x01 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XENIX root.
        /// </summary>
        internal static string Properties_FS_Partition_type0x02 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XENIX usr.
        /// </summary>
        internal static string Properties_FS_Partition_type0x03 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FAT16 &lt;32MB.
        /// </summary>
        internal static string Properties_FS_Partition_type0x04 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extended.
        /// </summary>
        internal static string Properties_FS_Partition_type0x05 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FAT16.
        /// </summary>
        internal static string Properties_FS_Partition_type0x06 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NTFS/exFAT/HPFS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x07 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AIX.
        /// </summary>
        internal static string Properties_FS_Partition_type0x08 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AIX Bootable.
        /// </summary>
        internal static string Properties_FS_Partition_type0x09 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OS/2 Boot Manager.
        /// </summary>
        internal static string Properties_FS_Partition_type0x0a {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x0a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FAT32.
        /// </summary>
        internal static string Properties_FS_Partition_type0x0b {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x0b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FAT32 LBA.
        /// </summary>
        internal static string Properties_FS_Partition_type0x0c {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x0c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FAT16 LBA.
        /// </summary>
        internal static string Properties_FS_Partition_type0x0e {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x0e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extended LBA.
        /// </summary>
        internal static string Properties_FS_Partition_type0x0f {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x0f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden FAT12.
        /// </summary>
        internal static string Properties_FS_Partition_type0x11 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dell Utility.
        /// </summary>
        internal static string Properties_FS_Partition_type0x12 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden FAT16 &lt;32MB.
        /// </summary>
        internal static string Properties_FS_Partition_type0x14 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden FAT16.
        /// </summary>
        internal static string Properties_FS_Partition_type0x16 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden NTFS/HPFS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x17 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden AFS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x18 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden FAT32.
        /// </summary>
        internal static string Properties_FS_Partition_type0x1b {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x1b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden FAT32 LBA.
        /// </summary>
        internal static string Properties_FS_Partition_type0x1c {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x1c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden FAT16 LBA.
        /// </summary>
        internal static string Properties_FS_Partition_type0x1e {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x1e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NEC DOS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x24 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden NTFS - WinRE.
        /// </summary>
        internal static string Properties_FS_Partition_type0x27 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AGFS/SFS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x2a {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x2a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SFS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x2b {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x2b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plan 9 partition starting at 512 bytes.
        /// </summary>
        internal static string Properties_FS_Partition_type0x32 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Theos.
        /// </summary>
        internal static string Properties_FS_Partition_type0x35 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden AGFS/SFS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x38 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x38", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plan 9 edition 2 partition.
        /// </summary>
        internal static string Properties_FS_Partition_type0x39 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PartitionMagic recovery.
        /// </summary>
        internal static string Properties_FS_Partition_type0x3a {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x3a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden Netware.
        /// </summary>
        internal static string Properties_FS_Partition_type0x3b {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x3b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PartitionMagic FAT32 EISA.
        /// </summary>
        internal static string Properties_FS_Partition_type0x3c {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x3c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Venix 80286.
        /// </summary>
        internal static string Properties_FS_Partition_type0x3d {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x3d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PPC boot.
        /// </summary>
        internal static string Properties_FS_Partition_type0x40 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x40", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PReP Boot.
        /// </summary>
        internal static string Properties_FS_Partition_type0x41 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SFS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x42 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x42", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DR Linux FS/EXT2 Volume 1.
        /// </summary>
        internal static string Properties_FS_Partition_type0x43 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x43", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DR Linux FS/EXT2 Volume 2.
        /// </summary>
        internal static string Properties_FS_Partition_type0x44 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x44", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EUMEL/Elan.
        /// </summary>
        internal static string Properties_FS_Partition_type0x45 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x45", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EUMEL/Elan #2.
        /// </summary>
        internal static string Properties_FS_Partition_type0x46 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x46", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EUMEL/Elan #3.
        /// </summary>
        internal static string Properties_FS_Partition_type0x47 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x47", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alternate Linux.
        /// </summary>
        internal static string Properties_FS_Partition_type0x48 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x48", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ALFS/THIN.
        /// </summary>
        internal static string Properties_FS_Partition_type0x4a {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x4a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OS/2 access.
        /// </summary>
        internal static string Properties_FS_Partition_type0x4c {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x4c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linux XFS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x4d {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x4d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QNX4.x.
        /// </summary>
        internal static string Properties_FS_Partition_type0x4e {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x4e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QNX4.x 2nd part.
        /// </summary>
        internal static string Properties_FS_Partition_type0x4f {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x4f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DM / OnTrack Disk Manager, 3rd Drive.
        /// </summary>
        internal static string Properties_FS_Partition_type0x50 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x50", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DM (?) / Novell.
        /// </summary>
        internal static string Properties_FS_Partition_type0x51 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x51", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CP/M.
        /// </summary>
        internal static string Properties_FS_Partition_type0x52 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x52", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized name of partition type 0x53.
        /// </summary>
        internal static string Properties_FS_Partition_type0x53 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x53", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EZ-Drive.
        /// </summary>
        internal static string Properties_FS_Partition_type0x54 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x54", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive Master.
        /// </summary>
        internal static string Properties_FS_Partition_type0x55 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x55", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive Master/EZ-Drive.
        /// </summary>
        internal static string Properties_FS_Partition_type0x56 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x56", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive Master.
        /// </summary>
        internal static string Properties_FS_Partition_type0x57 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x57", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpeedStor.
        /// </summary>
        internal static string Properties_FS_Partition_type0x5c {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x5c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unix Boot.
        /// </summary>
        internal static string Properties_FS_Partition_type0x61 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x61", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GNU HURD or SysV / Mach-OS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x63 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x63", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novell Netware.
        /// </summary>
        internal static string Properties_FS_Partition_type0x64 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x64", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novell Netware Unix.
        /// </summary>
        internal static string Properties_FS_Partition_type0x65 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x65", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DiskSecure Multi-Boot.
        /// </summary>
        internal static string Properties_FS_Partition_type0x66 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x66", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novell Netware 386.
        /// </summary>
        internal static string Properties_FS_Partition_type0x67 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x67", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novell Netware SMS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x68 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x68", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Novell.
        /// </summary>
        internal static string Properties_FS_Partition_type0x69 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x69", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DiskSecure Multi-Boot.
        /// </summary>
        internal static string Properties_FS_Partition_type0x70 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x70", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V7/x86. Unix.
        /// </summary>
        internal static string Properties_FS_Partition_type0x72 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x72", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scramdisk.
        /// </summary>
        internal static string Properties_FS_Partition_type0x74 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x74", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IBM PCIX.
        /// </summary>
        internal static string Properties_FS_Partition_type0x75 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x75", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M2FS/M2CS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x77 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x77", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XOSL FS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x78 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x78", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MINIX &lt;1.4a.
        /// </summary>
        internal static string Properties_FS_Partition_type0x80 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x80", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MINIX &gt;1.4a.
        /// </summary>
        internal static string Properties_FS_Partition_type0x81 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x81", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linux Swap / Solaris.
        /// </summary>
        internal static string Properties_FS_Partition_type0x82 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x82", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linux / EXTFS / FFS / FUTURE FS / Manage FS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x83 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x83", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hiberfil.sys / OS/2 hidden C: drive.
        /// </summary>
        internal static string Properties_FS_Partition_type0x84 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x84", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linux Extended.
        /// </summary>
        internal static string Properties_FS_Partition_type0x85 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x85", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NTFS Volume Set.
        /// </summary>
        internal static string Properties_FS_Partition_type0x86 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x86", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linux Ext with Journaling.
        /// </summary>
        internal static string Properties_FS_Partition_type0x87 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x87", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HPFS Recoverable/FT.
        /// </summary>
        internal static string Properties_FS_Partition_type0x88 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x88", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linux Swap.
        /// </summary>
        internal static string Properties_FS_Partition_type0x8a {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x8a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linux LVM.
        /// </summary>
        internal static string Properties_FS_Partition_type0x8b {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x8b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AMOEBA.
        /// </summary>
        internal static string Properties_FS_Partition_type0x8c {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x8c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amoeba BBT.
        /// </summary>
        internal static string Properties_FS_Partition_type0x8d {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x8d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BSD/OS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x8e {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x8e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IBM Thinkpad hibernation partition.
        /// </summary>
        internal static string Properties_FS_Partition_type0x90 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x90", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FreeDOS hidden FAT12 partition.
        /// </summary>
        internal static string Properties_FS_Partition_type0x91 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x91", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linux hidden /home partition.
        /// </summary>
        internal static string Properties_FS_Partition_type0x92 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x92", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amoeba Treasure Filesystem.
        /// </summary>
        internal static string Properties_FS_Partition_type0x93 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x93", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amoeba BBT.
        /// </summary>
        internal static string Properties_FS_Partition_type0x94 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x94", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MIT EXOPC Native partition.
        /// </summary>
        internal static string Properties_FS_Partition_type0x95 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x95", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized name of partition type 0x96.
        /// </summary>
        internal static string Properties_FS_Partition_type0x96 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x96", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden Extended partition (0x05).
        /// </summary>
        internal static string Properties_FS_Partition_type0x97 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x97", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reserved (Acronis).
        /// </summary>
        internal static string Properties_FS_Partition_type0x98 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x98", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Old MINIX.
        /// </summary>
        internal static string Properties_FS_Partition_type0x99 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x99", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mac ADFAT.
        /// </summary>
        internal static string Properties_FS_Partition_type0x9a {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x9a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ESB.
        /// </summary>
        internal static string Properties_FS_Partition_type0x9b {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x9b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ECS.
        /// </summary>
        internal static string Properties_FS_Partition_type0x9e {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x9e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HP Volume/ARCA/Speedstor.
        /// </summary>
        internal static string Properties_FS_Partition_type0x9f {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0x9f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hibernation.
        /// </summary>
        internal static string Properties_FS_Partition_type0xa0 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0xa0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hibernation.
        /// </summary>
        internal static string Properties_FS_Partition_type0xa1 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0xa1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HP Volume/ARCA/Speedstor boot.
        /// </summary>
        internal static string Properties_FS_Partition_type0xa3 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0xa3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HP/NEC OmniBook.
        /// </summary>
        internal static string Properties_FS_Partition_type0xa4 {
            get {
                return ResourceManager.GetString("Properties.FS_Partition.type0xa4", resourceCulture);
            }
        }
    }
}
