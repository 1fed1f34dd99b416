/*
 * String keys for the FAT module. The first four name the node kinds: the module itself and its
 * root, folder and file types. The rest are property keys for volume geometry and for directory
 * entries. Lookups match these values exactly, so editing a value changes which property or node
 * kind a key refers to.
 */
using System;

namespace P2CModel.Nodes.Storage.FAT
{
    public class Names
    {
        public const String fat_name = "FAT";
        public const String fat_root_name = "FAT/Root";
        public const String fat_folder_name = "FAT/Folder";
        public const String fat_file_name = "FAT/File";

        /// <summary>
        /// Volume-level keys. The value of fs_metadata_sector_number_name keeps the _name suffix,
        /// and the value of fat_type_name is just "type", so use the constants rather than retyping
        /// the strings.
        /// </summary>
        public const String fat_size_name = "fat_size";
        public const String total_sector_name = "total_sector";
        public const String byte_per_sector_name = "byte_per_sector";
        public const String sector_per_cluster_name = "sector_per_cluster";
        public const String byte_per_cluster_name = "byte_per_cluster";
        public const String cluster_count_name = "cluster_count";
        public const String fs_metadata_sector_number_name = "fs_metadata_sector_number_name";
        public const String fat_type_name = "type";
        public const String property_common_name = "common";
        public const String file_size_name = "file_size";

        /// <summary>
        /// Mostly per-entry keys covering names, sizes, timestamps, flags and cluster location; the
        /// last one names the volume serial number.
        /// </summary>
        public const String fat_short_name = "short_name";
        public const String fat_long_name = "long_name";
        public const String size_name = "size";
        public const String allocated_size_name = "allocated_size";
        public const String creation_time_name = "creation_time";
        public const String last_access_time_name = "last_access_time";
        public const String last_modification_time_name = "last_modification_time";
        public const String is_directory_name = "is_directory";
        public const String is_deleted_name = "is_deleted";
        public const String cluster_name = "cluster";
        public const String check_sum_name = "check_sum";
        public const String cluster_chain_name = "cluster_chain";
        public const String unallocated_directory_name = "unallocated_directory";
        public const String sector_name = "sector";
        public const String fat_volume_serial_number = "volume_serial_number";
    }
}
