namespace P2CModel.Resources {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    internal partial class HeaderResources_EN {
        
        internal static string Properties_AdvancedSa_NotExist {
            get {
                return ResourceManager.GetString("Properties.AdvancedSa.NotExist", resourceCulture);
            }
        }
        
        internal static string Properties_AdvancedSa_Path {
            get {
                return ResourceManager.GetString("Properties.AdvancedSa.Path", resourceCulture);
            }
        }
        
        internal static string Properties_AdvancedSa_SACategory {
            get {
                return ResourceManager.GetString("Properties.AdvancedSa.SACategory", resourceCulture);
            }
        }
        
        internal static string Properties_AdvancedSa_Size {
            get {
                return ResourceManager.GetString("Properties.AdvancedSa.Size", resourceCulture);
            }
        }
        
        internal static string Properties_AdvancedSa_Status {
            get {
                return ResourceManager.GetString("Properties.AdvancedSa.Status", resourceCulture);
            }
        }
        
        internal static string Properties_AdvancedSa_UserName {
            get {
                return ResourceManager.GetString("Properties.AdvancedSa.UserName", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_access_time {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_access_time", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_atr_archive {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_atr_archive", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_atr_compressed {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_atr_compressed", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_atr_encrypted {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_atr_encrypted", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_atr_hidden {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_atr_hidden", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_atr_indexed {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_atr_indexed", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_atr_offline {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_atr_offline", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_atr_readonly {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_atr_readonly", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_atr_reparse {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_atr_reparse", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_atr_sparse {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_atr_sparse", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_atr_system {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_atr_system", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_atr_temporary {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_atr_temporary", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_attributes {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_attributes", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_creation_time {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_creation_time", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_is_folder {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_is_folder", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_last_write_time {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_last_write_time", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_method {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_method", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_packed_size {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_packed_size", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_packer {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_packer", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_path {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_path", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_ratio {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_ratio", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_size {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_size", resourceCulture);
            }
        }
        
        internal static string Properties_Archive_archive_write_time {
            get {
                return ResourceManager.GetString("Properties.Archive.archive_write_time", resourceCulture);
            }
        }
        
        internal static string Properties_Calendar_common_attributes {
            get {
                return ResourceManager.GetString("Properties.Calendar.common_attributes", resourceCulture);
            }
        }
        
        internal static string Properties_Calendar_other_attributes {
            get {
                return ResourceManager.GetString("Properties.Calendar.other_attributes", resourceCulture);
            }
        }
        
        internal static string Properties_Calendar_reminder_attributes {
            get {
                return ResourceManager.GetString("Properties.Calendar.reminder_attributes", resourceCulture);
            }
        }
        
        internal static string Properties_Calendar_times_attributes {
            get {
                return ResourceManager.GetString("Properties.Calendar.times_attributes", resourceCulture);
            }
        }
        
        internal static string Properties_Category_ChromeAutofillItems {
            get {
                return ResourceManager.GetString("Properties.Category.ChromeAutofillItems", resourceCulture);
            }
        }
        
        internal static string Properties_Category_ChromeCookies {
            get {
                return ResourceManager.GetString("Properties.Category.ChromeCookies", resourceCulture);
            }
        }
        
        internal static string Properties_Category_ChromeHistory {
            get {
                return ResourceManager.GetString("Properties.Category.ChromeHistory", resourceCulture);
            }
        }
        
        internal static string Properties_Category_ChromeKeywords {
            get {
                return ResourceManager.GetString("Properties.Category.ChromeKeywords", resourceCulture);
            }
        }
        
        internal static string Properties_Category_ChromeLogins {
            get {
                return ResourceManager.GetString("Properties.Category.ChromeLogins", resourceCulture);
            }
        }
        
        internal static string Properties_Category_Common {
            get {
                return ResourceManager.GetString("Properties.Category.Common", resourceCulture);
            }
        }
        
        internal static string Properties_Category_Drive {
            get {
                return ResourceManager.GetString("Properties.Category.Drive", resourceCulture);
            }
        }
        
        internal static string Properties_Category_DSAttached {
            get {
                return ResourceManager.GetString("Properties.Category.DSAttached", resourceCulture);
            }
        }
        
        internal static string Properties_Category_DSDevice {
            get {
                return ResourceManager.GetString("Properties.Category.DSDevice", resourceCulture);
            }
        }
        
        internal static string Properties_Category_EXT {
            get {
                return ResourceManager.GetString("Properties.Category.EXT", resourceCulture);
            }
        }
        
        internal static string Properties_Category_FAT {
            get {
                return ResourceManager.GetString("Properties.Category.FAT", resourceCulture);
            }
        }
        
        internal static string Properties_Category_FATX {
            get {
                return ResourceManager.GetString("Properties.Category.FATX", resourceCulture);
            }
        }
        
        internal static string Properties_Category_FirefoxCache {
            get {
                return ResourceManager.GetString("Properties.Category.FirefoxCache", resourceCulture);
            }
        }
        
        internal static string Properties_Category_FirefoxPlaces {
            get {
                return ResourceManager.GetString("Properties.Category.FirefoxPlaces", resourceCulture);
            }
        }
        
        internal static string Properties_Category_FS {
            get {
                return ResourceManager.GetString("Properties.Category.FS", resourceCulture);
            }
        }
        
        internal static string Properties_Category_FS_Partition {
            get {
                return ResourceManager.GetString("Properties.Category.FS_Partition", resourceCulture);
            }
        }
        
        internal static string Properties_Category_HFS {
            get {
                return ResourceManager.GetString("Properties.Category.HFS", resourceCulture);
            }
        }
        
        internal static string Properties_Category_NEMX {
            get {
                return ResourceManager.GetString("Properties.Category.NEMX", resourceCulture);
            }
        }
        
        internal static string Properties_Category_NEMX_AdditionalInfo {
            get {
                return ResourceManager.GetString("Properties.Category.NEMX.AdditionalInfo", resourceCulture);
            }
        }
        
        internal static string Properties_Category_NEMX_Attachment {
            get {
                return ResourceManager.GetString("Properties.Category.NEMX.Attachment", resourceCulture);
            }
        }
        
        internal static string Properties_Category_NEMX_Dates {
            get {
                return ResourceManager.GetString("Properties.Category.NEMX.Dates", resourceCulture);
            }
        }
        
        internal static string Properties_Category_NEMX_MessageFlags {
            get {
                return ResourceManager.GetString("Properties.Category.NEMX.MessageFlags", resourceCulture);
            }
        }
        
        internal static string Properties_Category_NEMX_Recipients {
            get {
                return ResourceManager.GetString("Properties.Category.NEMX.Recipients", resourceCulture);
            }
        }
        
        internal static string Properties_Category_NEMX_RepresentSender {
            get {
                return ResourceManager.GetString("Properties.Category.NEMX.RepresentSender", resourceCulture);
            }
        }
        
        internal static string Properties_Category_NEMX_Sender {
            get {
                return ResourceManager.GetString("Properties.Category.NEMX.Sender", resourceCulture);
            }
        }
        
        internal static string Properties_Category_NEMX_Subject {
            get {
                return ResourceManager.GetString("Properties.Category.NEMX.Subject", resourceCulture);
            }
        }
        
        internal static string Properties_Category_NFS {
            get {
                return ResourceManager.GetString("Properties.Category.NFS", resourceCulture);
            }
        }
        
        internal static string Properties_Category_NTFS {
            get {
                return ResourceManager.GetString("Properties.Category.NTFS", resourceCulture);
            }
        }
        
        internal static string Properties_Category_Volume {
            get {
                return ResourceManager.GetString("Properties.Category.Volume", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_access_time {
            get {
                return ResourceManager.GetString("Properties.Chrome.access_time", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_action_url {
            get {
                return ResourceManager.GetString("Properties.Chrome.action_url", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_called_from {
            get {
                return ResourceManager.GetString("Properties.Chrome.called_from", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_created_time {
            get {
                return ResourceManager.GetString("Properties.Chrome.created_time", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_element_id {
            get {
                return ResourceManager.GetString("Properties.Chrome.element_id", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_encoding {
            get {
                return ResourceManager.GetString("Properties.Chrome.encoding", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_expire_date {
            get {
                return ResourceManager.GetString("Properties.Chrome.expire_date", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_host_key {
            get {
                return ResourceManager.GetString("Properties.Chrome.host_key", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_name {
            get {
                return ResourceManager.GetString("Properties.Chrome.name", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_origin_url {
            get {
                return ResourceManager.GetString("Properties.Chrome.origin_url", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_password_element {
            get {
                return ResourceManager.GetString("Properties.Chrome.password_element", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_password_value {
            get {
                return ResourceManager.GetString("Properties.Chrome.password_value", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_path {
            get {
                return ResourceManager.GetString("Properties.Chrome.path", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_search_engine_short_name {
            get {
                return ResourceManager.GetString("Properties.Chrome.search_engine_short_name", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_submit_element {
            get {
                return ResourceManager.GetString("Properties.Chrome.submit_element", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_term {
            get {
                return ResourceManager.GetString("Properties.Chrome.term", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_Title {
            get {
                return ResourceManager.GetString("Properties.Chrome.Title", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_URL {
            get {
                return ResourceManager.GetString("Properties.Chrome.URL", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_username_element {
            get {
                return ResourceManager.GetString("Properties.Chrome.username_element", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_username_value {
            get {
                return ResourceManager.GetString("Properties.Chrome.username_value", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_value {
            get {
                return ResourceManager.GetString("Properties.Chrome.value", resourceCulture);
            }
        }
        
        internal static string Properties_Chrome_visit_date {
            get {
                return ResourceManager.GetString("Properties.Chrome.visit_date", resourceCulture);
            }
        }
        
        internal static string Properties_DS_Attached_file_description {
            get {
                return ResourceManager.GetString("Properties.DS.Attached.file_description", resourceCulture);
            }
        }
        
        internal static string Properties_DS_Attached_file_name {
            get {
                return ResourceManager.GetString("Properties.DS.Attached.file_name", resourceCulture);
            }
        }
        
        internal static string Properties_DS_Attached_file_path {
            get {
                return ResourceManager.GetString("Properties.DS.Attached.file_path", resourceCulture);
            }
        }
        
        internal static string Properties_DS_Attached_file_size {
            get {
                return ResourceManager.GetString("Properties.DS.Attached.file_size", resourceCulture);
            }
        }
        
        internal static string Properties_DSCase_Grid {
            get {
                return ResourceManager.GetString("Properties.DSCase.Grid", resourceCulture);
            }
        }
        
        internal static string Properties_Dump_CategoryName {
            get {
                return ResourceManager.GetString("Properties.Dump.CategoryName", resourceCulture);
            }
        }
        
        internal static string Properties_Dump_CreateTime {
            get {
                return ResourceManager.GetString("Properties.Dump.CreateTime", resourceCulture);
            }
        }
        
        internal static string Properties_Dump_DumpCreationTime {
            get {
                return ResourceManager.GetString("Properties.Dump.DumpCreationTime", resourceCulture);
            }
        }
        
        internal static string Properties_Dump_Length {
            get {
                return ResourceManager.GetString("Properties.Dump.Length", resourceCulture);
            }
        }
        
        internal static string Properties_Dump_OsVersion {
            get {
                return ResourceManager.GetString("Properties.Dump.OsVersion", resourceCulture);
            }
        }
        
        internal static string Properties_Dump_ParentId {
            get {
                return ResourceManager.GetString("Properties.Dump.ParentId", resourceCulture);
            }
        }
        
        internal static string Properties_Dump_Path {
            get {
                return ResourceManager.GetString("Properties.Dump.Path", resourceCulture);
            }
        }
        
        internal static string Properties_Dump_ProcessId {
            get {
                return ResourceManager.GetString("Properties.Dump.ProcessId", resourceCulture);
            }
        }
        
        internal static string Properties_Dump_ProcessName {
            get {
                return ResourceManager.GetString("Properties.Dump.ProcessName", resourceCulture);
            }
        }
        
        internal static string Properties_Dump_ProcessPath {
            get {
                return ResourceManager.GetString("Properties.Dump.ProcessPath", resourceCulture);
            }
        }
        
        internal static string Properties_Dump_StartPosition {
            get {
                return ResourceManager.GetString("Properties.Dump.StartPosition", resourceCulture);
            }
        }
        
        internal static string Properties_Eudora_LoginName {
            get {
                return ResourceManager.GetString("Properties.Eudora.LoginName", resourceCulture);
            }
        }
        
        internal static string Properties_Eudora_POPAccount {
            get {
                return ResourceManager.GetString("Properties.Eudora.POPAccount", resourceCulture);
            }
        }
        
        internal static string Properties_Eudora_PopServer {
            get {
                return ResourceManager.GetString("Properties.Eudora.PopServer", resourceCulture);
            }
        }
        
        internal static string Properties_Eudora_RealName {
            get {
                return ResourceManager.GetString("Properties.Eudora.RealName", resourceCulture);
            }
        }
        
        internal static string Properties_Eudora_ReturnAdress {
            get {
                return ResourceManager.GetString("Properties.Eudora.ReturnAdress", resourceCulture);
            }
        }
        
        internal static string Properties_Eudora_SMTPServer {
            get {
                return ResourceManager.GetString("Properties.Eudora.SMTPServer", resourceCulture);
            }
        }
        
        internal static string Properties_EventLog_computer {
            get {
                return ResourceManager.GetString("Properties.EventLog.computer", resourceCulture);
            }
        }
        
        internal static string Properties_EventLog_date_and_time {
            get {
                return ResourceManager.GetString("Properties.EventLog.date_and_time", resourceCulture);
            }
        }
        
        internal static string Properties_EventLog_event_id {
            get {
                return ResourceManager.GetString("Properties.EventLog.event_id", resourceCulture);
            }
        }
        
        internal static string Properties_EventLog_source {
            get {
                return ResourceManager.GetString("Properties.EventLog.source", resourceCulture);
            }
        }
        
        internal static string Properties_EventLog_type {
            get {
                return ResourceManager.GetString("Properties.EventLog.type", resourceCulture);
            }
        }
        
        internal static string Properties_EventLog_type_category {
            get {
                return ResourceManager.GetString("Properties.EventLog.type_category", resourceCulture);
            }
        }
        
        internal static string Properties_EventLog_user_name {
            get {
                return ResourceManager.GetString("Properties.EventLog.user_name", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_allocated_size {
            get {
                return ResourceManager.GetString("Properties.EXT.allocated_size", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_block {
            get {
                return ResourceManager.GetString("Properties.EXT.block", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_block_size {
            get {
                return ResourceManager.GetString("Properties.EXT.block_size", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_blocks_per_group {
            get {
                return ResourceManager.GetString("Properties.EXT.blocks_per_group", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_bytes_per_sector {
            get {
                return ResourceManager.GetString("Properties.EXT.bytes_per_sector", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_check_sum {
            get {
                return ResourceManager.GetString("Properties.EXT.check_sum", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_creation_time {
            get {
                return ResourceManager.GetString("Properties.EXT.creation_time", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_ext_size {
            get {
                return ResourceManager.GetString("Properties.EXT.ext_size", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_file_name {
            get {
                return ResourceManager.GetString("Properties.EXT.file_name", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_file_size {
            get {
                return ResourceManager.GetString("Properties.EXT.file_size", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_fs_blocks_count {
            get {
                return ResourceManager.GetString("Properties.EXT.fs_blocks_count", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_fs_free_blocks_count {
            get {
                return ResourceManager.GetString("Properties.EXT.fs_free_blocks_count", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_fs_free_inides_count {
            get {
                return ResourceManager.GetString("Properties.EXT.fs_free_inides_count", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_fs_inides_count {
            get {
                return ResourceManager.GetString("Properties.EXT.fs_inides_count", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_inode_size {
            get {
                return ResourceManager.GetString("Properties.EXT.inode_size", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_inodes_per_group {
            get {
                return ResourceManager.GetString("Properties.EXT.inodes_per_group", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_is_deleted {
            get {
                return ResourceManager.GetString("Properties.EXT.is_deleted", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_is_directory {
            get {
                return ResourceManager.GetString("Properties.EXT.is_directory", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_is_recursive {
            get {
                return ResourceManager.GetString("Properties.EXT.is_recursive", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_last_access_time {
            get {
                return ResourceManager.GetString("Properties.EXT.last_access_time", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_last_modification_time {
            get {
                return ResourceManager.GetString("Properties.EXT.last_modification_time", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_sector {
            get {
                return ResourceManager.GetString("Properties.EXT.sector", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_sector_number {
            get {
                return ResourceManager.GetString("Properties.EXT.sector_number", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_size {
            get {
                return ResourceManager.GetString("Properties.EXT.size", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_total_sector {
            get {
                return ResourceManager.GetString("Properties.EXT.total_sector", resourceCulture);
            }
        }
        
        internal static string Properties_EXT_type {
            get {
                return ResourceManager.GetString("Properties.EXT.type", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_allocated_size {
            get {
                return ResourceManager.GetString("Properties.FAT.allocated_size", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_bytes_per_cluster {
            get {
                return ResourceManager.GetString("Properties.FAT.bytes_per_cluster", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_bytes_per_sector {
            get {
                return ResourceManager.GetString("Properties.FAT.bytes_per_sector", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_check_sum {
            get {
                return ResourceManager.GetString("Properties.FAT.check_sum", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_cluster {
            get {
                return ResourceManager.GetString("Properties.FAT.cluster", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_cluster_chain {
            get {
                return ResourceManager.GetString("Properties.FAT.cluster_chain", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_cluster_chain_item {
            get {
                return ResourceManager.GetString("Properties.FAT.cluster_chain_item", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_cluster_count {
            get {
                return ResourceManager.GetString("Properties.FAT.cluster_count", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_creation_time {
            get {
                return ResourceManager.GetString("Properties.FAT.creation_time", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_fat_sector_number {
            get {
                return ResourceManager.GetString("Properties.FAT.fat_sector_number", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_fat_size {
            get {
                return ResourceManager.GetString("Properties.FAT.fat_size", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_file_size {
            get {
                return ResourceManager.GetString("Properties.FAT.file_size", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_is_deleted {
            get {
                return ResourceManager.GetString("Properties.FAT.is_deleted", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_is_directory {
            get {
                return ResourceManager.GetString("Properties.FAT.is_directory", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_is_recursive {
            get {
                return ResourceManager.GetString("Properties.FAT.is_recursive", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_last_access_time {
            get {
                return ResourceManager.GetString("Properties.FAT.last_access_time", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_last_modification_time {
            get {
                return ResourceManager.GetString("Properties.FAT.last_modification_time", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_long_name {
            get {
                return ResourceManager.GetString("Properties.FAT.long_name", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_sector {
            get {
                return ResourceManager.GetString("Properties.FAT.sector", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_sectors_per_cluster {
            get {
                return ResourceManager.GetString("Properties.FAT.sectors_per_cluster", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_short_name {
            get {
                return ResourceManager.GetString("Properties.FAT.short_name", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_size {
            get {
                return ResourceManager.GetString("Properties.FAT.size", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_total_sector {
            get {
                return ResourceManager.GetString("Properties.FAT.total_sector", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_type {
            get {
                return ResourceManager.GetString("Properties.FAT.type", resourceCulture);
            }
        }
        
        internal static string Properties_FAT_volume_serial_number {
            get {
                return ResourceManager.GetString("Properties.FAT.volume_serial_number", resourceCulture);
            }
        }
        
        internal static string Properties_Feature_KeywordIndexing {
            get {
                return ResourceManager.GetString("Properties.Feature.KeywordIndexing", resourceCulture);
            }
        }
        
        internal static string Properties_Feature_MalwareDetect {
            get {
                return ResourceManager.GetString("Properties.Feature.MalwareDetect", resourceCulture);
            }
        }
        
        internal static string Properties_Feature_OCR {
            get {
                return ResourceManager.GetString("Properties.Feature.OCR", resourceCulture);
            }
        }
        
        internal static string Properties_Feature_Sorting {
            get {
                return ResourceManager.GetString("Properties.Feature.Sorting", resourceCulture);
            }
        }
        
        internal static string Properties_FeatureCategory_CategoryName {
            get {
                return ResourceManager.GetString("Properties.FeatureCategory.CategoryName", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_AchievementsUnlocked {
            get {
                return ResourceManager.GetString("Properties.FileProperties.AchievementsUnlocked", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_AchievementsUnlockedOnline {
            get {
                return ResourceManager.GetString("Properties.FileProperties.AchievementsUnlockedOnline", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_AvatarAwardsEarned {
            get {
                return ResourceManager.GetString("Properties.FileProperties.AvatarAwardsEarned", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_AwardFlags {
            get {
                return ResourceManager.GetString("Properties.FileProperties.AwardFlags", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_ClothingType {
            get {
                return ResourceManager.GetString("Properties.FileProperties.ClothingType", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_Colorizable {
            get {
                return ResourceManager.GetString("Properties.FileProperties.Colorizable", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_entry_count {
            get {
                return ResourceManager.GetString("Properties.FileProperties.entry_count", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_entry_table_length {
            get {
                return ResourceManager.GetString("Properties.FileProperties.entry_table_length", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_FemaleAvatarAwardsEarned {
            get {
                return ResourceManager.GetString("Properties.FileProperties.FemaleAvatarAwardsEarned", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_Flags {
            get {
                return ResourceManager.GetString("Properties.FileProperties.Flags", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_free_space_table_entry_count {
            get {
                return ResourceManager.GetString("Properties.FileProperties.free_space_table_entry_count", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_free_space_table_length {
            get {
                return ResourceManager.GetString("Properties.FileProperties.free_space_table_length", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_GamerScore {
            get {
                return ResourceManager.GetString("Properties.FileProperties.GamerScore", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_GamerScoreUnlocked {
            get {
                return ResourceManager.GetString("Properties.FileProperties.GamerScoreUnlocked", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_ID {
            get {
                return ResourceManager.GetString("Properties.FileProperties.ID", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_ImageID {
            get {
                return ResourceManager.GetString("Properties.FileProperties.ImageID", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_LastPlayed {
            get {
                return ResourceManager.GetString("Properties.FileProperties.LastPlayed", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_LockedDescription {
            get {
                return ResourceManager.GetString("Properties.FileProperties.LockedDescription", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_MaleAvatarAwardsEarned {
            get {
                return ResourceManager.GetString("Properties.FileProperties.MaleAvatarAwardsEarned", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_Metadata {
            get {
                return ResourceManager.GetString("Properties.FileProperties.Metadata", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_PropertyName {
            get {
                return ResourceManager.GetString("Properties.FileProperties.PropertyName", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_PropertyValue {
            get {
                return ResourceManager.GetString("Properties.FileProperties.PropertyValue", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_Size {
            get {
                return ResourceManager.GetString("Properties.FileProperties.Size", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_Subcategory {
            get {
                return ResourceManager.GetString("Properties.FileProperties.Subcategory", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_TitleFlags {
            get {
                return ResourceManager.GetString("Properties.FileProperties.TitleFlags", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_TitleID {
            get {
                return ResourceManager.GetString("Properties.FileProperties.TitleID", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_Type {
            get {
                return ResourceManager.GetString("Properties.FileProperties.Type", resourceCulture);
            }
        }
        
        internal static string Properties_FileProperties_UnlockedDescription {
            get {
                return ResourceManager.GetString("Properties.FileProperties.UnlockedDescription", resourceCulture);
            }
        }
    }
}
