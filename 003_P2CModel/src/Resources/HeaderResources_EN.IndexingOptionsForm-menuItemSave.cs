namespace P2CModel.Resources {
    internal partial class HeaderResources_EN {
        
        internal static string IndexingOptionsForm_labelAdvancedFeatures {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.labelAdvancedFeatures", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_labelFromImage {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.labelFromImage", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_labelFromSize {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.labelFromSize", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_labelHashCodes {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.labelHashCodes", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_labelMaxValue {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.labelMaxValue", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_labelMinValue {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.labelMinValue", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_labelToImage {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.labelToImage", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_labelToSize {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.labelToSize", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_lbLanguage {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.lbLanguage", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_miranda_import {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.miranda_import", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_nsf_import_new {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.nsf_import_new", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_OtherGroup {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.OtherGroup", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_pst_import {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.pst_import", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_RecursiveSortingNote {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.RecursiveSortingNote", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_RecursiveSortingOptionsGroup {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.RecursiveSortingOptionsGroup", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_Registry_data {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.Registry data", resourceCulture);
            }
        }

        internal static string IndexingOptionsForm_registry_plugin {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.registry_plugin", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_SelectAll {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.SelectAll", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_SQLite_databases {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.SQLite databases", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_storage_plugin {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.storage_plugin", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_tabPage1 {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.tabPage1", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_tabPageIA {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.tabPageIA", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_Title {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.Title", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_UnselectAll {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.UnselectAll", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_BrowseForm {
            get {
                return ResourceManager.GetString("IndexReportControl.BrowseForm", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_buttonBrowse {
            get {
                return ResourceManager.GetString("IndexReportControl.buttonBrowse", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_buttonHelp {
            get {
                return ResourceManager.GetString("IndexReportControl.buttonHelp", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_buttonQuery {
            get {
                return ResourceManager.GetString("IndexReportControl.buttonQuery", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_buttonStop {
            get {
                return ResourceManager.GetString("IndexReportControl.buttonStop", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_Archive {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_Archive", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_Compressed {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_Compressed", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_Directory {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_Directory", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_Encrypted {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_Encrypted", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_Hidden {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_Hidden", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_NotContentIndexed {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_NotContentIndexed", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_Offline {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_Offline", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_ReadOnly {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_ReadOnly", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_ReparsePoint {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_ReparsePoint", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_SparseFile {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_SparseFile", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_System {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_System", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_cba_Temporary {
            get {
                return ResourceManager.GetString("IndexReportControl.cba_Temporary", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_checkBoxJustWithInvalidExtension {
            get {
                return ResourceManager.GetString("IndexReportControl.checkBoxJustWithInvalidExtension", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_Done {
            get {
                return ResourceManager.GetString("IndexReportControl.Done", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_DoneResults {
            get {
                return ResourceManager.GetString("IndexReportControl.DoneResults", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_label_AcceptedDatabases {
            get {
                return ResourceManager.GetString("IndexReportControl.label_AcceptedDatabases", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_label_AccessedBetween {
            get {
                return ResourceManager.GetString("IndexReportControl.label_AccessedBetween", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_label_CreatedBetween {
            get {
                return ResourceManager.GetString("IndexReportControl.label_CreatedBetween", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_label_Databases {
            get {
                return ResourceManager.GetString("IndexReportControl.label_Databases", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_label_DeniedDatabases {
            get {
                return ResourceManager.GetString("IndexReportControl.label_DeniedDatabases", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_label_ModifiedBetween {
            get {
                return ResourceManager.GetString("IndexReportControl.label_ModifiedBetween", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_labelFilename {
            get {
                return ResourceManager.GetString("IndexReportControl.labelFilename", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_labelItemsOnPage {
            get {
                return ResourceManager.GetString("IndexReportControl.labelItemsOnPage", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_labelMD5 {
            get {
                return ResourceManager.GetString("IndexReportControl.labelMD5", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_labelTypes {
            get {
                return ResourceManager.GetString("IndexReportControl.labelTypes", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_NavigatingToFile {
            get {
                return ResourceManager.GetString("IndexReportControl.NavigatingToFile", resourceCulture);
            }
        }

        internal static string IndexReportControl_PageInfo {
            get {
                return ResourceManager.GetString("IndexReportControl.PageInfo", resourceCulture);
            }
        }

        internal static string IndexReportControl_PreparingPage {
            get {
                return ResourceManager.GetString("IndexReportControl.PreparingPage", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_QueryPaused {
            get {
                return ResourceManager.GetString("IndexReportControl.QueryPaused", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_Ready {
            get {
                return ResourceManager.GetString("IndexReportControl.Ready", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_RunningQuery {
            get {
                return ResourceManager.GetString("IndexReportControl.RunningQuery", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_Stopped {
            get {
                return ResourceManager.GetString("IndexReportControl.Stopped", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_tabPageAttributes {
            get {
                return ResourceManager.GetString("IndexReportControl.tabPageAttributes", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_tabPageCommon {
            get {
                return ResourceManager.GetString("IndexReportControl.tabPageCommon", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_tabPageDates {
            get {
                return ResourceManager.GetString("IndexReportControl.tabPageDates", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_tabPageHashes {
            get {
                return ResourceManager.GetString("IndexReportControl.tabPageHashes", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_Title {
            get {
                return ResourceManager.GetString("IndexReportControl.Title", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_toolStripButtonContinue {
            get {
                return ResourceManager.GetString("IndexReportControl.toolStripButtonContinue", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_toolStripButtonFirst {
            get {
                return ResourceManager.GetString("IndexReportControl.toolStripButtonFirst", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_toolStripButtonLast {
            get {
                return ResourceManager.GetString("IndexReportControl.toolStripButtonLast", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_toolStripButtonNext {
            get {
                return ResourceManager.GetString("IndexReportControl.toolStripButtonNext", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_toolStripButtonPrev {
            get {
                return ResourceManager.GetString("IndexReportControl.toolStripButtonPrev", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_toolStripButtonQuery {
            get {
                return ResourceManager.GetString("IndexReportControl.toolStripButtonQuery", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_toolStripButtonStop {
            get {
                return ResourceManager.GetString("IndexReportControl.toolStripButtonStop", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_toolStripButtonStopNavigation {
            get {
                return ResourceManager.GetString("IndexReportControl.toolStripButtonStopNavigation", resourceCulture);
            }
        }
        
        internal static string IndexReportControl_toolStripLabelItemsOnPage {
            get {
                return ResourceManager.GetString("IndexReportControl.toolStripLabelItemsOnPage", resourceCulture);
            }
        }
        
        internal static string IndexResult_columnCreationTime {
            get {
                return ResourceManager.GetString("IndexResult.columnCreationTime", resourceCulture);
            }
        }
        
        internal static string IndexResult_columnLastAccessTime {
            get {
                return ResourceManager.GetString("IndexResult.columnLastAccessTime", resourceCulture);
            }
        }
        
        internal static string IndexResult_columnLastModificationTime {
            get {
                return ResourceManager.GetString("IndexResult.columnLastModificationTime", resourceCulture);
            }
        }
        
        internal static string IndexResult_columnLink {
            get {
                return ResourceManager.GetString("IndexResult.columnLink", resourceCulture);
            }
        }
        
        internal static string IndexResult_columnMd5 {
            get {
                return ResourceManager.GetString("IndexResult.columnMd5", resourceCulture);
            }
        }
        
        internal static string IndexResult_columnPath {
            get {
                return ResourceManager.GetString("IndexResult.columnPath", resourceCulture);
            }
        }
        
        internal static string IndexResult_columnSHA1 {
            get {
                return ResourceManager.GetString("IndexResult.columnSHA1", resourceCulture);
            }
        }

        internal static string IndexResult_columnSize {
            get {
                return ResourceManager.GetString("IndexResult.columnSize", resourceCulture);
            }
        }
        
        internal static string IndexResultContextMenu_AddMd5File {
            get {
                return ResourceManager.GetString("IndexResultContextMenu.AddMd5File", resourceCulture);
            }
        }
        
        internal static string IndexResultsAcquiringTask_IndexResultNodeName {
            get {
                return ResourceManager.GetString("IndexResultsAcquiringTask.IndexResultNodeName", resourceCulture);
            }
        }
        
        internal static string IndexResultsAcquiringTask_Name {
            get {
                return ResourceManager.GetString("IndexResultsAcquiringTask.Name", resourceCulture);
            }
        }
        
        internal static string IndexResultsAcquiringTask_TypesGroupNodeName {
            get {
                return ResourceManager.GetString("IndexResultsAcquiringTask.TypesGroupNodeName", resourceCulture);
            }
        }

        internal static string IndexResultsAcquiringTask_TypesRootNodeName {
            get {
                return ResourceManager.GetString("IndexResultsAcquiringTask.TypesRootNodeName", resourceCulture);
            }
        }
        
        internal static string IndexViewControl_textBoxFilename_Hint {
            get {
                return ResourceManager.GetString("IndexViewControl.textBoxFilename.Hint", resourceCulture);
            }
        }
        
        internal static string IndexViewControl_textBoxMD5_Hint {
            get {
                return ResourceManager.GetString("IndexViewControl.textBoxMD5.Hint", resourceCulture);
            }
        }
        
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        internal static string INTEGRATED_ReportsWizard_SupplementaryFilesPage_FormHeaderTitle {
            get {
                return ResourceManager.GetString("INTEGRATED_ReportsWizard.SupplementaryFilesPage.FormHeaderTitle", resourceCulture);
            }
        }
        
        internal static string INTEGRATED_ReportsWizard_SupplementaryFilesPage_HeaderText {
            get {
                return ResourceManager.GetString("INTEGRATED_ReportsWizard.SupplementaryFilesPage.HeaderText", resourceCulture);
            }
        }
        
        internal static string INTEGRATED_ReportsWizard_SupplementaryFilesPage_HeaderTitle {
            get {
                return ResourceManager.GetString("INTEGRATED_ReportsWizard.SupplementaryFilesPage.HeaderTitle", resourceCulture);
            }
        }
        
        internal static string INTEGRATED_toolStripButtonGenerateReport {
            get {
                return ResourceManager.GetString("INTEGRATED_toolStripButtonGenerateReport", resourceCulture);
            }
        }
        
        internal static string JTAG_About_labelText {
            get {
                return ResourceManager.GetString("JTAG_About.labelText", resourceCulture);
            }
        }
        
        internal static string JTAG_About_NotInstalled {
            get {
                return ResourceManager.GetString("JTAG_About.NotInstalled", resourceCulture);
            }
        }
        
        internal static string JTAG_FileSortingWizard_MainOptinsForm_HeaderTitle {
            get {
                return ResourceManager.GetString("JTAG_FileSortingWizard.MainOptinsForm.HeaderTitle", resourceCulture);
            }
        }
        
        internal static string JTAG_FileSortingWizard_RecursiveOptionsPage_HeaderText {
            get {
                return ResourceManager.GetString("JTAG_FileSortingWizard.RecursiveOptionsPage.HeaderText", resourceCulture);
            }
        }
        
        internal static string JTAG_IndexingOptionsForm_Title {
            get {
                return ResourceManager.GetString("JTAG_IndexingOptionsForm.Title", resourceCulture);
            }
        }
        
        internal static string JTAG_NewCaseWizard_Welcome_Message {
            get {
                return ResourceManager.GetString("JTAG_NewCaseWizard.Welcome.Message", resourceCulture);
            }
        }
        
        internal static string JTAG_P2Commander_Title {
            get {
                return ResourceManager.GetString("JTAG_P2Commander.Title", resourceCulture);
            }
        }
        
        internal static string JTAG_PluginListForm_p2cFull {
            get {
                return ResourceManager.GetString("JTAG_PluginListForm.p2cFull", resourceCulture);
            }
        }
        
        internal static string JTAG_PluginListForm_p2cManaged {
            get {
                return ResourceManager.GetString("JTAG_PluginListForm.p2cManaged", resourceCulture);
            }
        }
        
        internal static string JTAG_PluginListForm_p2cNative {
            get {
                return ResourceManager.GetString("JTAG_PluginListForm.p2cNative", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_Activate {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.Activate", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_Activate_Description {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.Activate.Description", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_AddEvidence {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.AddEvidence", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_AddEvidence_Hint {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.AddEvidence.Hint", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_BuyFullVersion {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.BuyFullVersion", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_BuyFullVersion_Description {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.BuyFullVersion.Description", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_Help {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.Help", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_Help_Hint {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.Help.Hint", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_HelpTab {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.HelpTab", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_HelpTab_Description {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.HelpTab.Description", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_HowTo {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.HowTo", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_HowTo_Description {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.HowTo.Description", resourceCulture);
            }
        }
        
        internal static string JTAG_Ribbon_Button_HowTo_Hint {
            get {
                return ResourceManager.GetString("JTAG_Ribbon.Button.HowTo.Hint", resourceCulture);
            }
        }
        
        internal static string JTAG_WelcomeForm_addEvidenceDescriptionLabel {
            get {
                return ResourceManager.GetString("JTAG_WelcomeForm.addEvidenceDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string JTAG_WelcomeForm_addEvidenceLabel {
            get {
                return ResourceManager.GetString("JTAG_WelcomeForm.addEvidenceLabel", resourceCulture);
            }
        }
        
        internal static string JTAG_WelcomeForm_createCaseHeaderDescriptionLabel {
            get {
                return ResourceManager.GetString("JTAG_WelcomeForm.createCaseHeaderDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string JTAG_WelcomeForm_createCaseHeaderLabel {
            get {
                return ResourceManager.GetString("JTAG_WelcomeForm.createCaseHeaderLabel", resourceCulture);
            }
        }
        
        internal static string JTAG_WelcomeForm_openCaseHeaderDescriptionLabel {
            get {
                return ResourceManager.GetString("JTAG_WelcomeForm.openCaseHeaderDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string JTAG_WelcomeForm_openCaseHeaderLabel {
            get {
                return ResourceManager.GetString("JTAG_WelcomeForm.openCaseHeaderLabel", resourceCulture);
            }
        }
        
        internal static string JTAG_WelcomePage_lbWelcome {
            get {
                return ResourceManager.GetString("JTAG_WelcomePage.lbWelcome", resourceCulture);
            }
        }
        
        internal static string KeywordSearchControl_labelResults {
            get {
                return ResourceManager.GetString("KeywordSearchControl.labelResults", resourceCulture);
            }
        }
        
        internal static string KeywordSearchControl_strResultStatus {
            get {
                return ResourceManager.GetString("KeywordSearchControl.strResultStatus", resourceCulture);
            }
        }
        
        internal static string KeywordSearchControl_Title {
            get {
                return ResourceManager.GetString("KeywordSearchControl.Title", resourceCulture);
            }
        }
        
        internal static string KiloByte {
            get {
                return ResourceManager.GetString("KiloByte", resourceCulture);
            }
        }
        
        internal static string LicensingForm_buttonOK {
            get {
                return ResourceManager.GetString("LicensingForm.buttonOK", resourceCulture);
            }
        }
        
        internal static string LicensingForm_labelHardwareId {
            get {
                return ResourceManager.GetString("LicensingForm.labelHardwareId", resourceCulture);
            }
        }
        
        internal static string LicensingForm_labelMessage {
            get {
                return ResourceManager.GetString("LicensingForm.labelMessage", resourceCulture);
            }
        }
        
        internal static string LicensingForm_Title {
            get {
                return ResourceManager.GetString("LicensingForm.Title", resourceCulture);
            }
        }
        
        internal static string LinkinWithHashesDB {
            get {
                return ResourceManager.GetString("LinkinWithHashesDB", resourceCulture);
            }
        }
        
        internal static string ListViewSorted_ContextMenu_Columns {
            get {
                return ResourceManager.GetString("ListViewSorted.ContextMenu.Columns", resourceCulture);
            }
        }
        
        internal static string ListViewSorted_ContextMenu_Hide {
            get {
                return ResourceManager.GetString("ListViewSorted.ContextMenu.Hide", resourceCulture);
            }
        }
        
        internal static string LocalePage_Title {
            get {
                return ResourceManager.GetString("LocalePage.Title", resourceCulture);
            }
        }
        
        internal static string LogViewerControl_btnHelp {
            get {
                return ResourceManager.GetString("LogViewerControl.btnHelp", resourceCulture);
            }
        }
        
        internal static string LogViewerControl_labelCategory {
            get {
                return ResourceManager.GetString("LogViewerControl.labelCategory", resourceCulture);
            }
        }
        
        internal static string LogViewerControl_labelFrom {
            get {
                return ResourceManager.GetString("LogViewerControl.labelFrom", resourceCulture);
            }
        }
        
        internal static string LogViewerControl_labelTo {
            get {
                return ResourceManager.GetString("LogViewerControl.labelTo", resourceCulture);
            }
        }
        
        internal static string LogViewerControl_Title {
            get {
                return ResourceManager.GetString("LogViewerControl.Title", resourceCulture);
            }
        }
        
        internal static string MailMessagePrinter_attachedFiles {
            get {
                return ResourceManager.GetString("MailMessagePrinter.attachedFiles", resourceCulture);
            }
        }
        
        internal static string MailMessagePrinter_attachedMessages {
            get {
                return ResourceManager.GetString("MailMessagePrinter.attachedMessages", resourceCulture);
            }
        }
        
        internal static string MegaByte {
            get {
                return ResourceManager.GetString("MegaByte", resourceCulture);
            }
        }
        
        internal static string menuItemAbout {
            get {
                return ResourceManager.GetString("menuItemAbout", resourceCulture);
            }
        }
        
        internal static string menuItemAcquireEvidenceSource {
            get {
                return ResourceManager.GetString("menuItemAcquireEvidenceSource", resourceCulture);
            }
        }
        
        internal static string menuItemActualSize {
            get {
                return ResourceManager.GetString("menuItemActualSize", resourceCulture);
            }
        }
        
        internal static string menuItemAddNewEvidence {
            get {
                return ResourceManager.GetString("menuItemAddNewEvidence", resourceCulture);
            }
        }

        internal static string menuItemBookmarkSelection {
            get {
                return ResourceManager.GetString("menuItemBookmarkSelection", resourceCulture);
            }
        }
        
        internal static string menuItemClearIndexing {
            get {
                return ResourceManager.GetString("menuItemClearIndexing", resourceCulture);
            }
        }
        
        internal static string menuItemClearSortAndIndexing {
            get {
                return ResourceManager.GetString("menuItemClearSortAndIndexing", resourceCulture);
            }
        }
        
        internal static string menuItemClose {
            get {
                return ResourceManager.GetString("menuItemClose", resourceCulture);
            }
        }
        
        internal static string menuItemCreateListing {
            get {
                return ResourceManager.GetString("menuItemCreateListing", resourceCulture);
            }
        }
        
        internal static string menuItemCreateNewContainer {
            get {
                return ResourceManager.GetString("menuItemCreateNewContainer", resourceCulture);
            }
        }
        
        internal static string menuItemDeleteEvidence {
            get {
                return ResourceManager.GetString("menuItemDeleteEvidence", resourceCulture);
            }
        }
        
        internal static string menuItemExit {
            get {
                return ResourceManager.GetString("menuItemExit", resourceCulture);
            }
        }
        
        internal static string menuItemExportInfo {
            get {
                return ResourceManager.GetString("menuItemExportInfo", resourceCulture);
            }
        }

        internal static string menuItemFile {
            get {
                return ResourceManager.GetString("menuItemFile", resourceCulture);
            }
        }
        
        internal static string menuItemFitHeignt {
            get {
                return ResourceManager.GetString("menuItemFitHeignt", resourceCulture);
            }
        }
        
        internal static string menuItemFitSize {
            get {
                return ResourceManager.GetString("menuItemFitSize", resourceCulture);
            }
        }
        
        internal static string menuItemFitWidth {
            get {
                return ResourceManager.GetString("menuItemFitWidth", resourceCulture);
            }
        }
        
        internal static string menuItemGenerateReport {
            get {
                return ResourceManager.GetString("menuItemGenerateReport", resourceCulture);
            }
        }
        
        internal static string menuItemHash {
            get {
                return ResourceManager.GetString("menuItemHash", resourceCulture);
            }
        }

        internal static string menuItemHashAddGroup {
            get {
                return ResourceManager.GetString("menuItemHashAddGroup", resourceCulture);
            }
        }
        
        internal static string menuItemHashAddMd5 {
            get {
                return ResourceManager.GetString("menuItemHashAddMd5", resourceCulture);
            }
        }
        
        internal static string menuItemHashAddMd5File {
            get {
                return ResourceManager.GetString("menuItemHashAddMd5File", resourceCulture);
            }
        }
        
        internal static string menuItemHashAttach {
            get {
                return ResourceManager.GetString("menuItemHashAttach", resourceCulture);
            }
        }
        
        internal static string menuItemHashCreate {
            get {
                return ResourceManager.GetString("menuItemHashCreate", resourceCulture);
            }
        }
        
        internal static string menuItemHashDeleteAllGroups {
            get {
                return ResourceManager.GetString("menuItemHashDeleteAllGroups", resourceCulture);
            }
        }
        
        internal static string menuItemHashDeleteGroup {
            get {
                return ResourceManager.GetString("menuItemHashDeleteGroup", resourceCulture);
            }
        }
        
        internal static string menuItemHashDetach {
            get {
                return ResourceManager.GetString("menuItemHashDetach", resourceCulture);
            }
        }
        
        internal static string menuItemHashImportNist {
            get {
                return ResourceManager.GetString("menuItemHashImportNist", resourceCulture);
            }
        }
        
        internal static string menuItemHashImportTallevio {
            get {
                return ResourceManager.GetString("menuItemHashImportTallevio", resourceCulture);
            }
        }
        
        internal static string menuItemHashUpdateNist {
            get {
                return ResourceManager.GetString("menuItemHashUpdateNist", resourceCulture);
            }
        }
        
        internal static string menuItemHashUpdateTallevio {
            get {
                return ResourceManager.GetString("menuItemHashUpdateTallevio", resourceCulture);
            }
        }
        
        internal static string menuItemHelp {
            get {
                return ResourceManager.GetString("menuItemHelp", resourceCulture);
            }
        }
        
        internal static string menuItemKeywordSearch {
            get {
                return ResourceManager.GetString("menuItemKeywordSearch", resourceCulture);
            }
        }
        
        internal static string menuItemMount {
            get {
                return ResourceManager.GetString("menuItemMount", resourceCulture);
            }
        }
        
        internal static string menuItemMountVirtualFolder {
            get {
                return ResourceManager.GetString("menuItemMountVirtualFolder", resourceCulture);
            }
        }
        
        internal static string menuItemNewCase {
            get {
                return ResourceManager.GetString("menuItemNewCase", resourceCulture);
            }
        }
        
        internal static string menuItemOpen {
            get {
                return ResourceManager.GetString("menuItemOpen", resourceCulture);
            }
        }
        
        internal static string menuItemOpenURL {
            get {
                return ResourceManager.GetString("menuItemOpenURL", resourceCulture);
            }
        }
        
        internal static string menuItemPrint {
            get {
                return ResourceManager.GetString("menuItemPrint", resourceCulture);
            }
        }
        
        internal static string menuItemRecentCases {
            get {
                return ResourceManager.GetString("menuItemRecentCases", resourceCulture);
            }
        }
        
        internal static string menuItemRecentCasesEmpty {
            get {
                return ResourceManager.GetString("menuItemRecentCasesEmpty", resourceCulture);
            }
        }
        
        internal static string menuItemRegister {
            get {
                return ResourceManager.GetString("menuItemRegister", resourceCulture);
            }
        }
        
        internal static string menuItemRemoveVirtualFolder {
            get {
                return ResourceManager.GetString("menuItemRemoveVirtualFolder", resourceCulture);
            }
        }
        
        internal static string menuItemSave {
            get {
                return ResourceManager.GetString("menuItemSave", resourceCulture);
            }
        }
    }
}
