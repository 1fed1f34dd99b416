
/*
 * Gathers the string keys for common file system nodes. These include node type paths for root,
 * folder and file, and the names of volume and entry properties such as sizes, times, clusters and
 * flags. They also include resource keys for the cluster chain and the file system category.
 */
namespace P2CModel.Nodes.Storage.FS
{
    public class Names
    {
        public const string fs_name = "fs_name";
        public const string root_name = "FS/Root";
        public const string folder_name = "FS/Folder";
        public const string file_name = "FS/File";
        public const string fs_metedata_size_name = "fs_metedata_size_name";
        public const string total_sector_name = "total_sector";
        public const string byte_per_sector_name = "byte_per_sector";
        public const string sector_per_cluster_name = "sector_per_cluster";
        public const string byte_per_cluster_name = "byte_per_cluster";
        public const string cluster_count_name = "cluster_count";
        public const string fat_sector_number_name = "fat_sector_number";
        public const string fat_type_name = "type";
        public const string property_common_name = "common";
        public const string file_size_name = "file_size";
        public const string short_name = "short_name";
        public const string long_name = "long_name";
        public const string size_name = "size";
        public const string allocated_size_name = "allocated_size";
        public const string creation_time_name = "creation_time";
        public const string last_access_time_name = "last_access_time";
        public const string last_modification_time_name = "last_modification_time";
        public const string is_directory_name = "is_directory";
        public const string is_deleted_name = "is_deleted";
        /// <summary>
        /// cluster and sector, like size, match entries in the free-space node's propertiesNames,
        /// whose headers are read as Properties.FS.cluster and Properties.FS.sector.
        /// </summary>
        public const string cluster_name = "cluster";
        public const string check_sum_name = "check_sum";
        public const string cluster_chain_name = "cluster_chain";
        /// <summary>
        /// These three start with Properties. and match the resource keys used with GetHeader;
        /// category_fs, for example, is the key FSCommonRootNode passes for its default category.
        /// They are therefore full resource keys rather than bare property names.
        /// </summary>
        public const string cluster_chain_property_name = "Properties.FS.cluster_chain";
        public const string cluster_chain_item_property = "Properties.FS.cluster_chain_item";
        public const string category_fs = "Properties.Category.FS";
        public const string unallocated_directory_name = "unallocated_directory";
        public const string sector_name = "sector";
        public const string fat_volume_serial_number = "volume_serial_number";
        public const string ext4_file_type = "EXT4.file_type";
        public const string hidden_stream_name = "hidden_type";
        public const string ntfs_system_reserved_stream_name = "system_reserved_ntfs";
    }
}
