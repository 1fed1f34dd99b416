namespace P2CModel.Resources {
    internal partial class HeaderResources_EN {
        
        internal static string menuItemSaveAs {
            get {
                return ResourceManager.GetString("menuItemSaveAs", resourceCulture);
            }
        }
        
        internal static string menuItemShowHelp {
            get {
                return ResourceManager.GetString("menuItemShowHelp", resourceCulture);
            }
        }
        
        internal static string menuItemShowHowTo {
            get {
                return ResourceManager.GetString("menuItemShowHowTo", resourceCulture);
            }
        }
        
        internal static string menuItemShowLinks {
            get {
                return ResourceManager.GetString("menuItemShowLinks", resourceCulture);
            }
        }
        
        internal static string menuItemShowSortedFiles {
            get {
                return ResourceManager.GetString("menuItemShowSortedFiles", resourceCulture);
            }
        }
        
        internal static string menuItemStartCounting {
            get {
                return ResourceManager.GetString("menuItemStartCounting", resourceCulture);
            }
        }
        
        internal static string menuItemTools {
            get {
                return ResourceManager.GetString("menuItemTools", resourceCulture);
            }
        }
        
        internal static string menuItemToolsBookmarks {
            get {
                return ResourceManager.GetString("menuItemToolsBookmarks", resourceCulture);
            }
        }
        
        internal static string menuItemToolsClearIndex {
            get {
                return ResourceManager.GetString("menuItemToolsClearIndex", resourceCulture);
            }
        }
        
        internal static string menuItemToolsClearSortAndIndex {
            get {
                return ResourceManager.GetString("menuItemToolsClearSortAndIndex", resourceCulture);
            }
        }
        
        internal static string menuItemToolsExport {
            get {
                return ResourceManager.GetString("menuItemToolsExport", resourceCulture);
            }
        }
        
        internal static string menuItemToolsIndexFileSearch {
            get {
                return ResourceManager.GetString("menuItemToolsIndexFileSearch", resourceCulture);
            }
        }
        
        internal static string menuItemToolsKeywordSearch {
            get {
                return ResourceManager.GetString("menuItemToolsKeywordSearch", resourceCulture);
            }
        }
        
        internal static string menuItemToolsLogHistory {
            get {
                return ResourceManager.GetString("menuItemToolsLogHistory", resourceCulture);
            }
        }
        
        internal static string menuItemToolsMount {
            get {
                return ResourceManager.GetString("menuItemToolsMount", resourceCulture);
            }
        }
        
        internal static string menuItemToolsSearch {
            get {
                return ResourceManager.GetString("menuItemToolsSearch", resourceCulture);
            }
        }
        
        internal static string menuItemToolsSearchWizard {
            get {
                return ResourceManager.GetString("menuItemToolsSearchWizard", resourceCulture);
            }
        }
        
        internal static string menuItemToolsSkipList {
            get {
                return ResourceManager.GetString("menuItemToolsSkipList", resourceCulture);
            }
        }
        
        internal static string menuItemView {
            get {
                return ResourceManager.GetString("menuItemView", resourceCulture);
            }
        }
        
        internal static string menuItemViewBookmarks {
            get {
                return ResourceManager.GetString("menuItemViewBookmarks", resourceCulture);
            }
        }
        
        internal static string menuItemViewers {
            get {
                return ResourceManager.GetString("menuItemViewers", resourceCulture);
            }
        }
        
        internal static string menuItemViewersEmailData {
            get {
                return ResourceManager.GetString("menuItemViewersEmailData", resourceCulture);
            }
        }
        
        internal static string menuItemViewersRTF {
            get {
                return ResourceManager.GetString("menuItemViewersRTF", resourceCulture);
            }
        }
        
        internal static string menuItemViewExplorer {
            get {
                return ResourceManager.GetString("menuItemViewExplorer", resourceCulture);
            }
        }
        
        internal static string menuItemViewFileViewer {
            get {
                return ResourceManager.GetString("menuItemViewFileViewer", resourceCulture);
            }
        }
        
        internal static string menuItemViewHashes {
            get {
                return ResourceManager.GetString("menuItemViewHashes", resourceCulture);
            }
        }
        
        internal static string menuItemViewHex {
            get {
                return ResourceManager.GetString("menuItemViewHex", resourceCulture);
            }
        }
        
        internal static string menuItemViewLog {
            get {
                return ResourceManager.GetString("menuItemViewLog", resourceCulture);
            }
        }
        
        internal static string menuItemViewOptions {
            get {
                return ResourceManager.GetString("menuItemViewOptions", resourceCulture);
            }
        }
        
        internal static string menuItemViewProperties {
            get {
                return ResourceManager.GetString("menuItemViewProperties", resourceCulture);
            }
        }
        
        internal static string menuItemViewRestoreLayout {
            get {
                return ResourceManager.GetString("menuItemViewRestoreLayout", resourceCulture);
            }
        }
        
        internal static string menuItemViewTasks {
            get {
                return ResourceManager.GetString("menuItemViewTasks", resourceCulture);
            }
        }
        
        internal static string menuItemViewText {
            get {
                return ResourceManager.GetString("menuItemViewText", resourceCulture);
            }
        }
        
        internal static string menuItemViewTypes {
            get {
                return ResourceManager.GetString("menuItemViewTypes", resourceCulture);
            }
        }
        
        internal static string menuItemTallevioAdditionalInfo {
            get {
                return ResourceManager.GetString("menuItemTallevioAdditionalInfo", resourceCulture);
            }
        }
        
        internal static string menuItemTallevioSearch {
            get {
                return ResourceManager.GetString("menuItemTallevioSearch", resourceCulture);
            }
        }
        
        internal static string menuItemWindowCloseAll {
            get {
                return ResourceManager.GetString("menuItemWindowCloseAll", resourceCulture);
            }
        }
        
        internal static string menuItemWindows {
            get {
                return ResourceManager.GetString("menuItemWindows", resourceCulture);
            }
        }
        
        internal static string menuItemWindowWindows {
            get {
                return ResourceManager.GetString("menuItemWindowWindows", resourceCulture);
            }
        }
        
        internal static string menuSelectAll {
            get {
                return ResourceManager.GetString("menuSelectAll", resourceCulture);
            }
        }
        
        internal static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        internal static string MountForm_buttonBrowseFile {
            get {
                return ResourceManager.GetString("MountForm.buttonBrowseFile", resourceCulture);
            }
        }
        
        internal static string MountForm_buttonBrowseFolder {
            get {
                return ResourceManager.GetString("MountForm.buttonBrowseFolder", resourceCulture);
            }
        }
        
        internal static string MountForm_buttonUpdateConnection {
            get {
                return ResourceManager.GetString("MountForm.buttonUpdateConnection", resourceCulture);
            }
        }
        
        internal static string MountForm_groupBoxConnection {
            get {
                return ResourceManager.GetString("MountForm.groupBoxConnection", resourceCulture);
            }
        }
        
        internal static string MountForm_groupBoxDriveInfo {
            get {
                return ResourceManager.GetString("MountForm.groupBoxDriveInfo", resourceCulture);
            }
        }
        
        internal static string MountForm_groupBoxDrives {
            get {
                return ResourceManager.GetString("MountForm.groupBoxDrives", resourceCulture);
            }
        }
        
        internal static string MountForm_groupBoxName {
            get {
                return ResourceManager.GetString("MountForm.groupBoxName", resourceCulture);
            }
        }
        
        internal static string MountForm_groupBoxSource {
            get {
                return ResourceManager.GetString("MountForm.groupBoxSource", resourceCulture);
            }
        }
        
        internal static string MountForm_labelAddress {
            get {
                return ResourceManager.GetString("MountForm.labelAddress", resourceCulture);
            }
        }
        
        internal static string MountForm_labelPort {
            get {
                return ResourceManager.GetString("MountForm.labelPort", resourceCulture);
            }
        }
        
        internal static string MountForm_radioButtonConnLocal {
            get {
                return ResourceManager.GetString("MountForm.radioButtonConnLocal", resourceCulture);
            }
        }
        
        internal static string MountForm_radioButtonConnRemote {
            get {
                return ResourceManager.GetString("MountForm.radioButtonConnRemote", resourceCulture);
            }
        }
        
        internal static string MountForm_radioButtonLogicalDrives {
            get {
                return ResourceManager.GetString("MountForm.radioButtonLogicalDrives", resourceCulture);
            }
        }
        
        internal static string MountForm_radioButtonPhysicalDrives {
            get {
                return ResourceManager.GetString("MountForm.radioButtonPhysicalDrives", resourceCulture);
            }
        }
        
        internal static string MountForm_tabPageDrive {
            get {
                return ResourceManager.GetString("MountForm.tabPageDrive", resourceCulture);
            }
        }
        
        internal static string MountForm_tabPageFileFolder {
            get {
                return ResourceManager.GetString("MountForm.tabPageFileFolder", resourceCulture);
            }
        }
        
        internal static string MountForm_Title {
            get {
                return ResourceManager.GetString("MountForm.Title", resourceCulture);
            }
        }
        
        internal static string MountPointContextMenu_ChangeSettings {
            get {
                return ResourceManager.GetString("MountPointContextMenu.ChangeSettings", resourceCulture);
            }
        }
        
        internal static string MountPointContextMenu_ChangeSource {
            get {
                return ResourceManager.GetString("MountPointContextMenu.ChangeSource", resourceCulture);
            }
        }
        
        internal static string MountPointContextMenu_Delete {
            get {
                return ResourceManager.GetString("MountPointContextMenu.Delete", resourceCulture);
            }
        }
        
        internal static string MountPointContextMenu_Reload {
            get {
                return ResourceManager.GetString("MountPointContextMenu.Reload", resourceCulture);
            }
        }
        
        internal static string MountSelectStorageForm_checkBoxAutodetect {
            get {
                return ResourceManager.GetString("MountSelectStorageForm.checkBoxAutodetect", resourceCulture);
            }
        }
        
        internal static string MountSelectStorageForm_Header {
            get {
                return ResourceManager.GetString("MountSelectStorageForm.Header", resourceCulture);
            }
        }
        
        internal static string MountSelectStorageForm_labelPath {
            get {
                return ResourceManager.GetString("MountSelectStorageForm.labelPath", resourceCulture);
            }
        }
        
        internal static string MountSelectStorageForm_labelPlugin {
            get {
                return ResourceManager.GetString("MountSelectStorageForm.labelPlugin", resourceCulture);
            }
        }
        
        internal static string MountSelectStorageForm_labelPwd {
            get {
                return ResourceManager.GetString("MountSelectStorageForm.labelPwd", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_CreateStorage {
            get {
                return ResourceManager.GetString("MountStorageForm.CreateStorage", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_Creating {
            get {
                return ResourceManager.GetString("MountStorageForm.Creating", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_Header {
            get {
                return ResourceManager.GetString("MountStorageForm.Header", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_Mount {
            get {
                return ResourceManager.GetString("MountStorageForm.Mount", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_Mounting {
            get {
                return ResourceManager.GetString("MountStorageForm.Mounting", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_ReadLog {
            get {
                return ResourceManager.GetString("MountStorageForm.ReadLog", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_Refresh {
            get {
                return ResourceManager.GetString("MountStorageForm.Refresh", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_Refreshing {
            get {
                return ResourceManager.GetString("MountStorageForm.Refreshing", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_Unmount {
            get {
                return ResourceManager.GetString("MountStorageForm.Unmount", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_UnmountAll {
            get {
                return ResourceManager.GetString("MountStorageForm.UnmountAll", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_Unmounting {
            get {
                return ResourceManager.GetString("MountStorageForm.Unmounting", resourceCulture);
            }
        }
        
        internal static string MountStorageForm_UnmountingAll {
            get {
                return ResourceManager.GetString("MountStorageForm.UnmountingAll", resourceCulture);
            }
        }
        
        internal static string NEMX_About_labelText {
            get {
                return ResourceManager.GetString("NEMX_About.labelText", resourceCulture);
            }
        }
        
        internal static string NEMX_About_NotInstalled {
            get {
                return ResourceManager.GetString("NEMX_About.NotInstalled", resourceCulture);
            }
        }
        
        internal static string NEMX_AttachmentNode_NoContent {
            get {
                return ResourceManager.GetString("NEMX_AttachmentNode.NoContent", resourceCulture);
            }
        }
        
        internal static string NEMX_DatabaseContextMenu_StartForceComputing {
            get {
                return ResourceManager.GetString("NEMX_DatabaseContextMenu.StartForceComputing", resourceCulture);
            }
        }
        
        internal static string NEMX_DatabaseContextMenu_StopForceComputing {
            get {
                return ResourceManager.GetString("NEMX_DatabaseContextMenu.StopForceComputing", resourceCulture);
            }
        }
        
        internal static string NEMX_EmailExportWizard_Source_HeaderTitle {
            get {
                return ResourceManager.GetString("NEMX_EmailExportWizard.Source.HeaderTitle", resourceCulture);
            }
        }
        
        internal static string NEMX_EmailExportWizard_Title {
            get {
                return ResourceManager.GetString("NEMX_EmailExportWizard.Title", resourceCulture);
            }
        }
        
        internal static string NEMX_EvidenceType_group_nemx_description {
            get {
                return ResourceManager.GetString("NEMX_EvidenceType.group:nemx.description", resourceCulture);
            }
        }
        
        internal static string NEMX_FileSortingWizard_MainOptinsForm_HeaderTitle {
            get {
                return ResourceManager.GetString("NEMX_FileSortingWizard.MainOptinsForm.HeaderTitle", resourceCulture);
            }
        }
        
        internal static string NEMX_FileSortingWizard_RecursiveOptionsPage_HeaderText {
            get {
                return ResourceManager.GetString("NEMX_FileSortingWizard.RecursiveOptionsPage.HeaderText", resourceCulture);
            }
        }
        
        internal static string NEMX_FileSortingWizard_WelcomePage_HeaderTitle {
            get {
                return ResourceManager.GetString("NEMX_FileSortingWizard.WelcomePage.HeaderTitle", resourceCulture);
            }
        }
        
        internal static string NEMX_IndexingOptionsForm_Title {
            get {
                return ResourceManager.GetString("NEMX_IndexingOptionsForm.Title", resourceCulture);
            }
        }
        
        internal static string NEMX_NewCaseWizard_Welcome_Message {
            get {
                return ResourceManager.GetString("NEMX_NewCaseWizard.Welcome.Message", resourceCulture);
            }
        }
        
        internal static string NEMX_P2Commander_Title {
            get {
                return ResourceManager.GetString("NEMX_P2Commander.Title", resourceCulture);
            }
        }
        
        internal static string NEMX_PluginListForm_p2cFull {
            get {
                return ResourceManager.GetString("NEMX_PluginListForm.p2cFull", resourceCulture);
            }
        }
        
        internal static string NEMX_PluginListForm_p2cManaged {
            get {
                return ResourceManager.GetString("NEMX_PluginListForm.p2cManaged", resourceCulture);
            }
        }
        
        internal static string NEMX_PluginListForm_p2cNative {
            get {
                return ResourceManager.GetString("NEMX_PluginListForm.p2cNative", resourceCulture);
            }
        }
        
        internal static string NEMX_Register_labelInfo {
            get {
                return ResourceManager.GetString("NEMX_Register.labelInfo", resourceCulture);
            }
        }
        
        internal static string NEMX_Register_Title {
            get {
                return ResourceManager.GetString("NEMX_Register.Title", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_Activate {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.Activate", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_Activate_Description {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.Activate.Description", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_AddEvidence {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.AddEvidence", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_AddEvidence_Hint {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.AddEvidence.Hint", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_BuyFullVersion {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.BuyFullVersion", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_BuyFullVersion_Description {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.BuyFullVersion.Description", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_Help {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.Help", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_Help_Hint {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.Help.Hint", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_HelpTab {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.HelpTab", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_HelpTab_Description {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.HelpTab.Description", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_HowTo {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.HowTo", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_HowTo_Description {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.HowTo.Description", resourceCulture);
            }
        }
        
        internal static string NEMX_Ribbon_Button_HowTo_Hint {
            get {
                return ResourceManager.GetString("NEMX_Ribbon.Button.HowTo.Hint", resourceCulture);
            }
        }
        
        internal static string NEMX_SearchWizard_CommonPage_cbCloseEmx {
            get {
                return ResourceManager.GetString("NEMX_SearchWizard.CommonPage.cbCloseEmx", resourceCulture);
            }
        }
        
        internal static string NEMX_SearchWizard_CommonPage_cbCloseEmx_toolTip {
            get {
                return ResourceManager.GetString("NEMX_SearchWizard.CommonPage.cbCloseEmx.toolTip", resourceCulture);
            }
        }
        
        internal static string NEMX_SearchWizard_CommonPage_cbOpenResult {
            get {
                return ResourceManager.GetString("NEMX_SearchWizard.CommonPage.cbOpenResult", resourceCulture);
            }
        }
        
        internal static string NEMX_SearchWizard_CommonPage_cbOpenResult_toolTip {
            get {
                return ResourceManager.GetString("NEMX_SearchWizard.CommonPage.cbOpenResult.toolTip", resourceCulture);
            }
        }
        
        internal static string NEMX_SearchWizard_WelcomePage_HeaderText {
            get {
                return ResourceManager.GetString("NEMX_SearchWizard.WelcomePage.HeaderText", resourceCulture);
            }
        }
        
        internal static string NEMX_SearchWizard_WelcomePage_lbWelcomeText {
            get {
                return ResourceManager.GetString("NEMX_SearchWizard.WelcomePage.lbWelcomeText", resourceCulture);
            }
        }
        
        internal static string NEMX_SrhCtl_StKeywordCommon_gbSearchIn {
            get {
                return ResourceManager.GetString("NEMX_SrhCtl.StKeywordCommon.gbSearchIn", resourceCulture);
            }
        }
        
        internal static string NEMX_SubscriptionExpiredForm_lbMain_False {
            get {
                return ResourceManager.GetString("NEMX_SubscriptionExpiredForm.lbMain.False", resourceCulture);
            }
        }
        
        internal static string NEMX_SubscriptionExpiredForm_lbMain_True {
            get {
                return ResourceManager.GetString("NEMX_SubscriptionExpiredForm.lbMain.True", resourceCulture);
            }
        }
        
        internal static string NEMX_toolStripButtonStartIndexing {
            get {
                return ResourceManager.GetString("NEMX_toolStripButtonStartIndexing", resourceCulture);
            }
        }
        
        internal static string NEMX_toolStripButtonStartIndexingToolTip {
            get {
                return ResourceManager.GetString("NEMX_toolStripButtonStartIndexingToolTip", resourceCulture);
            }
        }
        
        internal static string NEMX_TypesTreeView_Title {
            get {
                return ResourceManager.GetString("NEMX_TypesTreeView.Title", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomeForm_addEvidenceDescriptionLabel {
            get {
                return ResourceManager.GetString("NEMX_WelcomeForm.addEvidenceDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomeForm_addEvidenceLabel {
            get {
                return ResourceManager.GetString("NEMX_WelcomeForm.addEvidenceLabel", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomeForm_createCaseHeaderDescriptionLabel {
            get {
                return ResourceManager.GetString("NEMX_WelcomeForm.createCaseHeaderDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomeForm_createCaseHeaderLabel {
            get {
                return ResourceManager.GetString("NEMX_WelcomeForm.createCaseHeaderLabel", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomeForm_exportHeaderDescriptionLabel {
            get {
                return ResourceManager.GetString("NEMX_WelcomeForm.exportHeaderDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomeForm_exportHeaderLabel {
            get {
                return ResourceManager.GetString("NEMX_WelcomeForm.exportHeaderLabel", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomeForm_openCaseHeaderDescriptionLabel {
            get {
                return ResourceManager.GetString("NEMX_WelcomeForm.openCaseHeaderDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomeForm_openCaseHeaderLabel {
            get {
                return ResourceManager.GetString("NEMX_WelcomeForm.openCaseHeaderLabel", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomePage_labelGettingStarted {
            get {
                return ResourceManager.GetString("NEMX_WelcomePage.labelGettingStarted", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomePage_lbAdditionalText {
            get {
                return ResourceManager.GetString("NEMX_WelcomePage.lbAdditionalText", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomePage_lbGettingStarted {
            get {
                return ResourceManager.GetString("NEMX_WelcomePage.lbGettingStarted", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomePage_lbMainText {
            get {
                return ResourceManager.GetString("NEMX_WelcomePage.lbMainText", resourceCulture);
            }
        }
        
        internal static string NEMX_WelcomePage_lbWelcome {
            get {
                return ResourceManager.GetString("NEMX_WelcomePage.lbWelcome", resourceCulture);
            }
        }
        
        internal static string NEMXDatabaseSettingsForm_buttonReload {
            get {
                return ResourceManager.GetString("NEMXDatabaseSettingsForm.buttonReload", resourceCulture);
            }
        }
        
        internal static string NEMXDatabaseSettingsForm_TitleEDB {
            get {
                return ResourceManager.GetString("NEMXDatabaseSettingsForm.TitleEDB", resourceCulture);
            }
        }
        
        internal static string NEMXDatabaseSettingsForm_TitleEDB2013 {
            get {
                return ResourceManager.GetString("NEMXDatabaseSettingsForm.TitleEDB2013", resourceCulture);
            }
        }
        
        internal static string NEMXDatabaseSettingsForm_TitleGW {
            get {
                return ResourceManager.GetString("NEMXDatabaseSettingsForm.TitleGW", resourceCulture);
            }
        }
        
        internal static string NEMXDatabaseSettingsForm_TitleNSF {
            get {
                return ResourceManager.GetString("NEMXDatabaseSettingsForm.TitleNSF", resourceCulture);
            }
        }
        
        internal static string NEMXDatabaseSettingsForm_TitlePST {
            get {
                return ResourceManager.GetString("NEMXDatabaseSettingsForm.TitlePST", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxCreateHtmlBody {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxCreateHtmlBody", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxEDBCheckLogicalStructure {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxEDBCheckLogicalStructure", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxEDBIgnoreSignature {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxEDBIgnoreSignature", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxEDBMessLimit {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxEDBMessLimit", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxEDBSkipPages {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxEDBSkipPages", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxGroupWiseMap {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxGroupWiseMap", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxNSFCreateMisView {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxNSFCreateMisView", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxNSFRemoveDBQuotaLimit {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxNSFRemoveDBQuotaLimit", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxNSFUseLotus {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxNSFUseLotus", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxPopulateBothSendAndRecieved {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxPopulateBothSendAndRecieved", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxPSTScanDeletedMessages {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxPSTScanDeletedMessages", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxRowMode {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxRowMode", resourceCulture);
            }
        }
        
        internal static string NEMXPage_checkBoxShowCorruptedWarning {
            get {
                return ResourceManager.GetString("NEMXPage.checkBoxShowCorruptedWarning", resourceCulture);
            }
        }
        
        internal static string NEMXPage_labelNSFUserName {
            get {
                return ResourceManager.GetString("NEMXPage.labelNSFUserName", resourceCulture);
            }
        }
        
        internal static string NEMXPage_tabPageCommon {
            get {
                return ResourceManager.GetString("NEMXPage.tabPageCommon", resourceCulture);
            }
        }
        
        internal static string NEMXPage_tabPageEDB {
            get {
                return ResourceManager.GetString("NEMXPage.tabPageEDB", resourceCulture);
            }
        }
        
        internal static string NEMXPage_tabPageGroupWise {
            get {
                return ResourceManager.GetString("NEMXPage.tabPageGroupWise", resourceCulture);
            }
        }
        
        internal static string NEMXPage_tabPageNSF {
            get {
                return ResourceManager.GetString("NEMXPage.tabPageNSF", resourceCulture);
            }
        }
        
        internal static string NEMXPage_tabPagePST {
            get {
                return ResourceManager.GetString("NEMXPage.tabPagePST", resourceCulture);
            }
        }
        
        internal static string NEMXPage_Title {
            get {
                return ResourceManager.GetString("NEMXPage.Title", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_AdditionalInfo_labelAddress {
            get {
                return ResourceManager.GetString("NewCaseWizard.AdditionalInfo.labelAddress", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_AdditionalInfo_labelAgencyCompany {
            get {
                return ResourceManager.GetString("NewCaseWizard.AdditionalInfo.labelAgencyCompany", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_AdditionalInfo_labelComments {
            get {
                return ResourceManager.GetString("NewCaseWizard.AdditionalInfo.labelComments", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_AdditionalInfo_labelEmail {
            get {
                return ResourceManager.GetString("NewCaseWizard.AdditionalInfo.labelEmail", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_AdditionalInfo_labelExaminerName {
            get {
                return ResourceManager.GetString("NewCaseWizard.AdditionalInfo.labelExaminerName", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_AdditionalInfo_labelFax {
            get {
                return ResourceManager.GetString("NewCaseWizard.AdditionalInfo.labelFax", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_AdditionalInfo_labelPhone {
            get {
                return ResourceManager.GetString("NewCaseWizard.AdditionalInfo.labelPhone", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_AdditionalInfo_Subtitle {
            get {
                return ResourceManager.GetString("NewCaseWizard.AdditionalInfo.Subtitle", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_AdditionalInfo_Title {
            get {
                return ResourceManager.GetString("NewCaseWizard.AdditionalInfo.Title", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_CasePropertiesPage_errorProviderEmptyCaseName {
            get {
                return ResourceManager.GetString("NewCaseWizard.CasePropertiesPage.errorProviderEmptyCaseName", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_CasePropertiesPage_labelCaseDesc {
            get {
                return ResourceManager.GetString("NewCaseWizard.CasePropertiesPage.labelCaseDesc", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_CasePropertiesPage_labelCaseName {
            get {
                return ResourceManager.GetString("NewCaseWizard.CasePropertiesPage.labelCaseName", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_CasePropertiesPage_labelInvName {
            get {
                return ResourceManager.GetString("NewCaseWizard.CasePropertiesPage.labelInvName", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_CasePropertiesPage_Subtitle {
            get {
                return ResourceManager.GetString("NewCaseWizard.CasePropertiesPage.Subtitle", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_CasePropertiesPage_Title {
            get {
                return ResourceManager.GetString("NewCaseWizard.CasePropertiesPage.Title", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_CasePropertiesPage_wrongSymbolsError {
            get {
                return ResourceManager.GetString("NewCaseWizard.CasePropertiesPage.wrongSymbolsError", resourceCulture);
            }
        }
        
        internal static string NewCaseWizard_SkipThisPage {
            get {
                return ResourceManager.GetString("NewCaseWizard.SkipThisPage", resourceCulture);
            }
        }
    }
}
