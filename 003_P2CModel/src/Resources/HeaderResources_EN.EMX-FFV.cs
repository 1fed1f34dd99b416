namespace P2CModel.Resources
{
    internal partial class HeaderResources_EN {
        
        internal static string EMX_Ribbon_Button_BuyFullVersion {
            get {
                return ResourceManager.GetString("EMX_Ribbon.Button.BuyFullVersion", resourceCulture);
            }
        }
        
        internal static string EMX_Ribbon_Button_BuyFullVersion_Description {
            get {
                return ResourceManager.GetString("EMX_Ribbon.Button.BuyFullVersion.Description", resourceCulture);
            }
        }
        
        internal static string EMX_Ribbon_Button_Help {
            get {
                return ResourceManager.GetString("EMX_Ribbon.Button.Help", resourceCulture);
            }
        }
        
        internal static string EMX_Ribbon_Button_Help_Hint {
            get {
                return ResourceManager.GetString("EMX_Ribbon.Button.Help.Hint", resourceCulture);
            }
        }
        
        internal static string EMX_Ribbon_Button_HelpTab {
            get {
                return ResourceManager.GetString("EMX_Ribbon.Button.HelpTab", resourceCulture);
            }
        }
        
        internal static string EMX_Ribbon_Button_HelpTab_Description {
            get {
                return ResourceManager.GetString("EMX_Ribbon.Button.HelpTab.Description", resourceCulture);
            }
        }
        
        internal static string EMX_Ribbon_Button_HowTo {
            get {
                return ResourceManager.GetString("EMX_Ribbon.Button.HowTo", resourceCulture);
            }
        }
        
        internal static string EMX_Ribbon_Button_HowTo_Description {
            get {
                return ResourceManager.GetString("EMX_Ribbon.Button.HowTo.Description", resourceCulture);
            }
        }
        
        internal static string EMX_Ribbon_Button_HowTo_Hint {
            get {
                return ResourceManager.GetString("EMX_Ribbon.Button.HowTo.Hint", resourceCulture);
            }
        }
        
        internal static string EMX_SearchWizard_CommonPage_cbCloseEmx {
            get {
                return ResourceManager.GetString("EMX_SearchWizard.CommonPage.cbCloseEmx", resourceCulture);
            }
        }
        
        internal static string EMX_SearchWizard_CommonPage_cbCloseEmx_toolTip {
            get {
                return ResourceManager.GetString("EMX_SearchWizard.CommonPage.cbCloseEmx.toolTip", resourceCulture);
            }
        }
        
        internal static string EMX_SearchWizard_CommonPage_cbOpenResult {
            get {
                return ResourceManager.GetString("EMX_SearchWizard.CommonPage.cbOpenResult", resourceCulture);
            }
        }
        
        internal static string EMX_SearchWizard_CommonPage_cbOpenResult_toolTip {
            get {
                return ResourceManager.GetString("EMX_SearchWizard.CommonPage.cbOpenResult.toolTip", resourceCulture);
            }
        }
        
        internal static string EMX_SearchWizard_WelcomePage_HeaderText {
            get {
                return ResourceManager.GetString("EMX_SearchWizard.WelcomePage.HeaderText", resourceCulture);
            }
        }
        
        internal static string EMX_SearchWizard_WelcomePage_lbWelcomeText {
            get {
                return ResourceManager.GetString("EMX_SearchWizard.WelcomePage.lbWelcomeText", resourceCulture);
            }
        }
        
        internal static string EMX_SubscriptionExpiredForm_lbMain_False {
            get {
                return ResourceManager.GetString("EMX_SubscriptionExpiredForm.lbMain.False", resourceCulture);
            }
        }
        
        internal static string EMX_SubscriptionExpiredForm_lbMain_True {
            get {
                return ResourceManager.GetString("EMX_SubscriptionExpiredForm.lbMain.True", resourceCulture);
            }
        }
        
        internal static string EMX_toolStripButtonStartIndexing {
            get {
                return ResourceManager.GetString("EMX_toolStripButtonStartIndexing", resourceCulture);
            }
        }
        
        internal static string EMX_toolStripButtonStartIndexingToolTip {
            get {
                return ResourceManager.GetString("EMX_toolStripButtonStartIndexingToolTip", resourceCulture);
            }
        }
        
        internal static string EMX_TypesTreeView_Title {
            get {
                return ResourceManager.GetString("EMX_TypesTreeView.Title", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomeForm_addEvidenceDescriptionLabel {
            get {
                return ResourceManager.GetString("EMX_WelcomeForm.addEvidenceDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomeForm_addEvidenceLabel {
            get {
                return ResourceManager.GetString("EMX_WelcomeForm.addEvidenceLabel", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomeForm_createCaseHeaderDescriptionLabel {
            get {
                return ResourceManager.GetString("EMX_WelcomeForm.createCaseHeaderDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomeForm_createCaseHeaderLabel {
            get {
                return ResourceManager.GetString("EMX_WelcomeForm.createCaseHeaderLabel", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomeForm_exportHeaderDescriptionLabel {
            get {
                return ResourceManager.GetString("EMX_WelcomeForm.exportHeaderDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomeForm_exportHeaderLabel {
            get {
                return ResourceManager.GetString("EMX_WelcomeForm.exportHeaderLabel", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomeForm_openCaseHeaderDescriptionLabel {
            get {
                return ResourceManager.GetString("EMX_WelcomeForm.openCaseHeaderDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomeForm_openCaseHeaderLabel {
            get {
                return ResourceManager.GetString("EMX_WelcomeForm.openCaseHeaderLabel", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomePage_labelGettingStarted {
            get {
                return ResourceManager.GetString("EMX_WelcomePage.labelGettingStarted", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomePage_lbAdditionalText {
            get {
                return ResourceManager.GetString("EMX_WelcomePage.lbAdditionalText", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomePage_lbGettingStarted {
            get {
                return ResourceManager.GetString("EMX_WelcomePage.lbGettingStarted", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomePage_lbMainText {
            get {
                return ResourceManager.GetString("EMX_WelcomePage.lbMainText", resourceCulture);
            }
        }
        
        internal static string EMX_WelcomePage_lbWelcome {
            get {
                return ResourceManager.GetString("EMX_WelcomePage.lbWelcome", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string EvidenceType_aol_import {
            get {
                return ResourceManager.GetString("EvidenceType.aol_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_aol_import_description {
            get {
                return ResourceManager.GetString("EvidenceType.aol_import.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_archive_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.archive_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_bat_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.bat_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_bat_plugin_description {
            get {
                return ResourceManager.GetString("EvidenceType.bat_plugin.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_ChatDatabase {
            get {
                return ResourceManager.GetString("EvidenceType.ChatDatabase", resourceCulture);
            }
        }
        
        internal static string EvidenceType_chrome_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.chrome_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_dbx_import {
            get {
                return ResourceManager.GetString("EvidenceType.dbx_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_dbx_import_description {
            get {
                return ResourceManager.GetString("EvidenceType.dbx_import.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_dump_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.dump_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_edb_2013_import {
            get {
                return ResourceManager.GetString("EvidenceType.edb_2013_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_edb_2013_import_description {
            get {
                return ResourceManager.GetString("EvidenceType.edb_2013_import.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_edb_5_5_import {
            get {
                return ResourceManager.GetString("EvidenceType.edb_5.5_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_edb_5_5_import_description {
            get {
                return ResourceManager.GetString("EvidenceType.edb_5.5_import.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_edb_import {
            get {
                return ResourceManager.GetString("EvidenceType.edb_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_edb_import_description {
            get {
                return ResourceManager.GetString("EvidenceType.edb_import.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_EmailDatabase {
            get {
                return ResourceManager.GetString("EvidenceType.EmailDatabase", resourceCulture);
            }
        }
        
        internal static string EvidenceType_eml_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.eml_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_emx_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.emx_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_eudora_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.eudora_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_eudora_plugin_description {
            get {
                return ResourceManager.GetString("EvidenceType.eudora_plugin.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_EventLog {
            get {
                return ResourceManager.GetString("EvidenceType.EventLog", resourceCulture);
            }
        }
        
        internal static string EvidenceType_eventlog_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.eventlog_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_eventlog_plugin_description {
            get {
                return ResourceManager.GetString("EvidenceType.eventlog_plugin.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_evtx_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.evtx_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_evtx_plugin_description {
            get {
                return ResourceManager.GetString("EvidenceType.evtx_plugin.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_EvtxParser {
            get {
                return ResourceManager.GetString("EvidenceType.EvtxParser", resourceCulture);
            }
        }
        
        internal static string EvidenceType_ext_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.ext_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_ext4_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.ext4_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_fat_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.fat_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_fatx_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.fatx_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_fb_dscase_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.fb_dscase_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_fb_forensic_storage_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.fb_forensic_storage_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_firefox_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.firefox_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_firefox_plugin_history {
            get {
                return ResourceManager.GetString("EvidenceType.firefox_plugin_history", resourceCulture);
            }
        }
        
        internal static string EvidenceType_GameConsoleData {
            get {
                return ResourceManager.GetString("EvidenceType.GameConsoleData", resourceCulture);
            }
        }
        
        internal static string EvidenceType_GameConsoleDataImageDescription {
            get {
                return ResourceManager.GetString("EvidenceType.GameConsoleDataImageDescription", resourceCulture);
            }
        }
        
        internal static string EvidenceType_GameConsoleDataImageTitle {
            get {
                return ResourceManager.GetString("EvidenceType.GameConsoleDataImageTitle", resourceCulture);
            }
        }
        
        internal static string EvidenceType_gmail_import {
            get {
                return ResourceManager.GetString("EvidenceType.gmail_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_gmail_import_description {
            get {
                return ResourceManager.GetString("EvidenceType.gmail_import.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_gmail_import_file_filter {
            get {
                return ResourceManager.GetString("EvidenceType.gmail_import.file_filter", resourceCulture);
            }
        }
        
        internal static string EvidenceType_group_autodetect {
            get {
                return ResourceManager.GetString("EvidenceType.group:autodetect", resourceCulture);
            }
        }
        
        internal static string EvidenceType_group_autodetect_description {
            get {
                return ResourceManager.GetString("EvidenceType.group:autodetect.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_group_chat {
            get {
                return ResourceManager.GetString("EvidenceType.group:chat", resourceCulture);
            }
        }
        
        internal static string EvidenceType_group_chat_description {
            get {
                return ResourceManager.GetString("EvidenceType.group:chat.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_group_image {
            get {
                return ResourceManager.GetString("EvidenceType.group:image", resourceCulture);
            }
        }
        
        internal static string EvidenceType_group_image_description {
            get {
                return ResourceManager.GetString("EvidenceType.group:image.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_group_nemx {
            get {
                return ResourceManager.GetString("EvidenceType.group:nemx", resourceCulture);
            }
        }
        
        internal static string EvidenceType_group_nemx_description {
            get {
                return ResourceManager.GetString("EvidenceType.group:nemx.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_gw_import {
            get {
                return ResourceManager.GetString("EvidenceType.gw_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_gw_import_description {
            get {
                return ResourceManager.GetString("EvidenceType.gw_import.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_hello_import {
            get {
                return ResourceManager.GetString("EvidenceType.hello_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_hfs_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.hfs_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_icq_1999_2003a_import {
            get {
                return ResourceManager.GetString("EvidenceType.icq_1999-2003a_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_icq03bImport {
            get {
                return ResourceManager.GetString("EvidenceType.icq03bImport", resourceCulture);
            }
        }
        
        internal static string EvidenceType_icq6Import {
            get {
                return ResourceManager.GetString("EvidenceType.icq6Import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_icq7Import {
            get {
                return ResourceManager.GetString("EvidenceType.icq7Import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_IE {
            get {
                return ResourceManager.GetString("EvidenceType.IE", resourceCulture);
            }
        }
        
        internal static string EvidenceType_ie_cache_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.ie_cache_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_ImageFile {
            get {
                return ResourceManager.GetString("EvidenceType.ImageFile", resourceCulture);
            }
        }
        
        internal static string EvidenceType_iphone_backup_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.iphone_backup_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_iphone_backup_plugin_description {
            get {
                return ResourceManager.GetString("EvidenceType.iphone_backup_plugin.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_jtag_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.jtag_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_LogicalDrive {
            get {
                return ResourceManager.GetString("EvidenceType.LogicalDrive", resourceCulture);
            }
        }
        
        internal static string EvidenceType_maildir_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.maildir_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_miranda_import {
            get {
                return ResourceManager.GetString("EvidenceType.miranda_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_MobileData {
            get {
                return ResourceManager.GetString("EvidenceType.MobileData", resourceCulture);
            }
        }
        
        internal static string EvidenceType_msnImport {
            get {
                return ResourceManager.GetString("EvidenceType.msnImport", resourceCulture);
            }
        }
        
        internal static string EvidenceType_nsf_import {
            get {
                return ResourceManager.GetString("EvidenceType.nsf_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_nsf_import_description {
            get {
                return ResourceManager.GetString("EvidenceType.nsf_import.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_nsf_import_new {
            get {
                return ResourceManager.GetString("EvidenceType.nsf_import_new", resourceCulture);
            }
        }
        
        internal static string EvidenceType_ntfs_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.ntfs_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_ost_import {
            get {
                return ResourceManager.GetString("EvidenceType.ost_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_ost_import_description {
            get {
                return ResourceManager.GetString("EvidenceType.ost_import.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_ost_import_file_filter {
            get {
                return ResourceManager.GetString("EvidenceType.ost_import.file_filter", resourceCulture);
            }
        }
        
        internal static string EvidenceType_Other {
            get {
                return ResourceManager.GetString("EvidenceType.Other", resourceCulture);
            }
        }
        
        internal static string EvidenceType_ZenvadorTools {
            get {
                return ResourceManager.GetString("EvidenceType.ZenvadorTools", resourceCulture);
            }
        }
        
        internal static string EvidenceType_partition_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.partition_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_PhysicalDrive {
            get {
                return ResourceManager.GetString("EvidenceType.PhysicalDrive", resourceCulture);
            }
        }
        
        internal static string EvidenceType_pst_import {
            get {
                return ResourceManager.GetString("EvidenceType.pst_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_pst_import_description {
            get {
                return ResourceManager.GetString("EvidenceType.pst_import.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_Registry {
            get {
                return ResourceManager.GetString("EvidenceType.Registry", resourceCulture);
            }
        }
        
        internal static string EvidenceType_registry_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.registry_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_SeparateFolder {
            get {
                return ResourceManager.GetString("EvidenceType.SeparateFolder", resourceCulture);
            }
        }
        
        internal static string EvidenceType_SeparateFolder_description {
            get {
                return ResourceManager.GetString("EvidenceType.SeparateFolder.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_skype_import {
            get {
                return ResourceManager.GetString("EvidenceType.skype_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_sqlite_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.sqlite_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_stfs_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.stfs_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_storage_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.storage_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_test_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.test_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_thunderbird_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.thunderbird_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_thunderbird_plugin_description {
            get {
                return ResourceManager.GetString("EvidenceType.thunderbird_plugin.description", resourceCulture);
            }
        }
        
        internal static string EvidenceType_trillian_import {
            get {
                return ResourceManager.GetString("EvidenceType.trillian_import", resourceCulture);
            }
        }
        
        internal static string EvidenceType_windows_mail_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.windows_mail_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_xdbf_plugin {
            get {
                return ResourceManager.GetString("EvidenceType.xdbf_plugin", resourceCulture);
            }
        }
        
        internal static string EvidenceType_yahoo_import {
            get {
                return ResourceManager.GetString("EvidenceType.yahoo_import", resourceCulture);
            }
        }
        
        internal static string Explorer_Title {
            get {
                return ResourceManager.GetString("Explorer.Title", resourceCulture);
            }
        }
        
        internal static string Explorer_Title_Integrated {
            get {
                return ResourceManager.GetString("Explorer.Title.Integrated", resourceCulture);
            }
        }
        
        internal static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        internal static string ExportAllSearchResults {
            get {
                return ResourceManager.GetString("ExportAllSearchResults", resourceCulture);
            }
        }
        
        internal static string ExportFiltersForm_buttonNotUseFilters {
            get {
                return ResourceManager.GetString("ExportFiltersForm.buttonNotUseFilters", resourceCulture);
            }
        }
        
        internal static string ExportFiltersForm_Title {
            get {
                return ResourceManager.GetString("ExportFiltersForm.Title", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_ExtAttributesForm {
            get {
                return ResourceManager.GetString("ExtAttributesForm.ExtAttributesForm", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_fblk {
            get {
                return ResourceManager.GetString("ExtAttributesForm.fblk", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_fchr {
            get {
                return ResourceManager.GetString("ExtAttributesForm.fchr", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_fdir {
            get {
                return ResourceManager.GetString("ExtAttributesForm.fdir", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_fifo {
            get {
                return ResourceManager.GetString("ExtAttributesForm.fifo", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_flink {
            get {
                return ResourceManager.GetString("ExtAttributesForm.flink", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_freg {
            get {
                return ResourceManager.GetString("ExtAttributesForm.freg", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_fsock {
            get {
                return ResourceManager.GetString("ExtAttributesForm.fsock", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_gbAccessRights {
            get {
                return ResourceManager.GetString("ExtAttributesForm.gbAccessRights", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_gbFileFormat {
            get {
                return ResourceManager.GetString("ExtAttributesForm.gbFileFormat", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_gbProcessExecution {
            get {
                return ResourceManager.GetString("ExtAttributesForm.gbProcessExecution", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_gid {
            get {
                return ResourceManager.GetString("ExtAttributesForm.gid", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_rgrp {
            get {
                return ResourceManager.GetString("ExtAttributesForm.rgrp", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_roth {
            get {
                return ResourceManager.GetString("ExtAttributesForm.roth", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_rusr {
            get {
                return ResourceManager.GetString("ExtAttributesForm.rusr", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_uid {
            get {
                return ResourceManager.GetString("ExtAttributesForm.uid", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_vtx {
            get {
                return ResourceManager.GetString("ExtAttributesForm.vtx", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_wgrp {
            get {
                return ResourceManager.GetString("ExtAttributesForm.wgrp", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_woth {
            get {
                return ResourceManager.GetString("ExtAttributesForm.woth", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_wusr {
            get {
                return ResourceManager.GetString("ExtAttributesForm.wusr", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_xgrp {
            get {
                return ResourceManager.GetString("ExtAttributesForm.xgrp", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_xoth {
            get {
                return ResourceManager.GetString("ExtAttributesForm.xoth", resourceCulture);
            }
        }
        
        internal static string ExtAttributesForm_xusr {
            get {
                return ResourceManager.GetString("ExtAttributesForm.xusr", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_AddFilter {
            get {
                return ResourceManager.GetString("ExtendedFilter.AddFilter", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_DateColumn_HeaderText {
            get {
                return ResourceManager.GetString("ExtendedFilter.DateColumn.HeaderText", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_DateNames_Any {
            get {
                return ResourceManager.GetString("ExtendedFilter.DateNames.Any", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_DateNames_Changed {
            get {
                return ResourceManager.GetString("ExtendedFilter.DateNames.Changed", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_DateNames_Created {
            get {
                return ResourceManager.GetString("ExtendedFilter.DateNames.Created", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_DateNames_Deleted {
            get {
                return ResourceManager.GetString("ExtendedFilter.DateNames.Deleted", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_DateNames_LastAccessed {
            get {
                return ResourceManager.GetString("ExtendedFilter.DateNames.LastAccessed", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_DateNames_Modified {
            get {
                return ResourceManager.GetString("ExtendedFilter.DateNames.Modified", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_DateNames_Received {
            get {
                return ResourceManager.GetString("ExtendedFilter.DateNames.Received", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_DateNames_Sent {
            get {
                return ResourceManager.GetString("ExtendedFilter.DateNames.Sent", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_ErrorMessage {
            get {
                return ResourceManager.GetString("ExtendedFilter.ErrorMessage", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_FromColumn_HeaderText {
            get {
                return ResourceManager.GetString("ExtendedFilter.FromColumn.HeaderText", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_NothingToRemove {
            get {
                return ResourceManager.GetString("ExtendedFilter.NothingToRemove", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_OpColumn_HeaderText {
            get {
                return ResourceManager.GetString("ExtendedFilter.OpColumn.HeaderText", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_RemoveFilter {
            get {
                return ResourceManager.GetString("ExtendedFilter.RemoveFilter", resourceCulture);
            }
        }
        
        internal static string ExtendedFilter_ToColumn_HeaderText {
            get {
                return ResourceManager.GetString("ExtendedFilter.ToColumn.HeaderText", resourceCulture);
            }
        }
        
        internal static string ExtensionChecker_Category {
            get {
                return ResourceManager.GetString("ExtensionChecker.Category", resourceCulture);
            }
        }
        
        internal static string ExtensionChecker_CorrectExtensionsList {
            get {
                return ResourceManager.GetString("ExtensionChecker.CorrectExtensionsList", resourceCulture);
            }
        }
        
        internal static string ExternalLinkForm_columnDescription {
            get {
                return ResourceManager.GetString("ExternalLinkForm.columnDescription", resourceCulture);
            }
        }
        
        internal static string ExternalLinkForm_columnGroup {
            get {
                return ResourceManager.GetString("ExternalLinkForm.columnGroup", resourceCulture);
            }
        }
        
        internal static string ExternalLinkForm_columnName {
            get {
                return ResourceManager.GetString("ExternalLinkForm.columnName", resourceCulture);
            }
        }
        
        internal static string ExternalLinkForm_Title {
            get {
                return ResourceManager.GetString("ExternalLinkForm.Title", resourceCulture);
            }
        }
        
        internal static string ExtractedTextViewerControl_Language {
            get {
                return ResourceManager.GetString("ExtractedTextViewerControl.Language", resourceCulture);
            }
        }
        
        internal static string ExtractedTextViewerControl_Title {
            get {
                return ResourceManager.GetString("ExtractedTextViewerControl.Title", resourceCulture);
            }
        }
        
        internal static string False {
            get {
                return ResourceManager.GetString("False", resourceCulture);
            }
        }
        
        internal static string FFV_About_labelText {
            get {
                return ResourceManager.GetString("FFV_About.labelText", resourceCulture);
            }
        }
        
        internal static string FFV_FileSortingWizard_MainOptinsForm_HeaderTitle {
            get {
                return ResourceManager.GetString("FFV_FileSortingWizard.MainOptinsForm.HeaderTitle", resourceCulture);
            }
        }
        
        internal static string FFV_FileSortingWizard_RecursiveOptionsPage_HeaderText {
            get {
                return ResourceManager.GetString("FFV_FileSortingWizard.RecursiveOptionsPage.HeaderText", resourceCulture);
            }
        }
        
        internal static string FFV_IndexingOptionsForm_Title {
            get {
                return ResourceManager.GetString("FFV_IndexingOptionsForm.Title", resourceCulture);
            }
        }
    }
}
