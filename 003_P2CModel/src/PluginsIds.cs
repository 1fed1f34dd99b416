/*
 * String identifiers of plugins, in groups separated by blank lines. The ids follow no single
 * pattern: some end in _import, others in _plugin or _export, and some are camel case, so a lookup
 * has to use the exact string. Being const, the values are compiled into referencing code.
 */
namespace P2CModel
{
    public static class PluginsIds
    {
        /// <summary>
        /// Every id in this group ends in _import; the three edb ids differ only in their version
        /// part, one of which contains a dot.
        /// </summary>
        public const string aol_plugin_id = "aol_import";
        public const string edb_55_plugin_id = "edb_5.5_import";
        public const string edb_plugin_id = "edb_import";
        public const string edb_2013_plugin_id = "edb_2013_import";
        public const string gw_plugin_id = "gw_import";
        public const string nsf_plugin_id = "nsf_import";
        public const string pst_plugin_id = "pst_import";

        /// <summary>
        /// Suffixes are mixed here: dbx_import sits among _plugin ids.
        /// </summary>
        public const string bat_plugin_id = "bat_plugin";
        public const string thunderbird_plugin_id = "thunderbird_plugin";
        public const string dbx_plugin_id = "dbx_import";
        public const string eudora_plugin_id = "eudora_plugin";
        public const string eml_plugin_id = "eml_plugin";
        public const string windows_mail_plugin_id = "windows_mail_plugin";
        public const string maildir_plugin_id = "maildir_plugin";
        public const string emx_plugin_id = "emx_plugin";

        /// <summary>
        /// Some export ids share their stem with an id in the groups above, such as pst_import and
        /// pst_export or emx_plugin and emx_export, so only the suffix tells them apart.
        /// </summary>
        public const string pst_export_plugin_id = "pst_export";
        public const string msg_export_plugin_id = "msg_export";
        public const string emx_export_plugin_id = "emx_export";
        public const string eml_export_plugin_id = "eml_export";
        public const string mht_export_plugin_id = "mht_export";
        public const string att_export_plugin_id = "att_export";

        public const string yahoo_plugin_id = "yahoo_import";
        /// <summary>
        /// This id alone uses a hyphen, and the next four are camel case with no underscore before
        /// Import.
        /// </summary>
        public const string icq_1999_2003a_plugin_id = "icq_1999-2003a_import";
        public const string icq_03b_plugin_id = "icq03bImport";
        public const string icq_6_plugin_id = "icq6Import";
        public const string icq_7_plugin_id = "icq7Import";
        public const string msn_plugin_id = "msnImport";
        public const string miranda_plugin_id = "miranda_import";
        public const string skype_plugin_id = "skype_import";
        public const string hello_plugin_id = "hello_import";
        public const string trillian_plugin_id = "trillian_import";

        /// <summary>
        /// From here on every id ends in _plugin.
        /// </summary>
        public const string ntfs_plugin_id = "ntfs_plugin";
        public const string ie_cache_plugin_id = "ie_cache_plugin";
        public const string fat_plugin_id = "fat_plugin";
        public const string storage_plugin_id = "storage_plugin";
        public const string partition_plugin_id = "partition_plugin";

        public const string archive_plugin_id = "archive_plugin";
        public const string registry_plugin_id = "registry_plugin";
        public const string ext_plugin_id = "ext_plugin";
        public const string firefox_plugin_id = "firefox_plugin";
        public const string hfs_plugin_id = "hfs_plugin";
        public const string test_plugin_id = "test_plugin";

        public const string chrome_plugin_id = "chrome_plugin";
        public const string eventlog_plugin_id = "eventlog_plugin";
        public const string evtx_plugin_id = "evtx_plugin";

        public const string dump_plugin_id = "dump_plugin";

        public const string fb_forensic_storage_plugin_id = "fb_forensic_storage_plugin";
        public const string fb_dscase_plugin_id = "fb_dscase_plugin";
        public const string keyword_search_plugin_id = "keyword_search_plugin";

        public const string malware_scan_plugin_id = "malware_scan_plugin";

        public const string iphone_backup_plugin_id = "iphone_backup_plugin";
        public const string sqlite_plugin_id = "sqlite_plugin";

        public const string detect_plugin_id = "detect_plugin";

        public const string jtag_plugin_id = "jtag_plugin";

        /// <summary>
        /// fatx_plugin differs from fat_plugin by one letter, and a StartsWith check on "fat"
        /// matches both.
        /// </summary>
        public const string fatx_plugin_id = "fatx_plugin";

        public const string stfs_plugin_id = "stfs_plugin";

        public const string xdbf_plugin_id = "xdbf_plugin";
    }
}
