namespace P2CModel.Resources
{
    internal partial class HeaderResources_EN {

        internal static string FFV_NewCaseWizard_Welcome_Message {
            get {
                return ResourceManager.GetString("FFV_NewCaseWizard.Welcome.Message", resourceCulture);
            }
        }
        
        internal static string FFV_P2Commander_Title {
            get {
                return ResourceManager.GetString("FFV_P2Commander.Title", resourceCulture);
            }
        }
        
        internal static string FFV_PluginListForm_p2cFull {
            get {
                return ResourceManager.GetString("FFV_PluginListForm.p2cFull", resourceCulture);
            }
        }
        
        internal static string FFV_PluginListForm_p2cManaged {
            get {
                return ResourceManager.GetString("FFV_PluginListForm.p2cManaged", resourceCulture);
            }
        }
        
        internal static string FFV_PluginListForm_p2cNative {
            get {
                return ResourceManager.GetString("FFV_PluginListForm.p2cNative", resourceCulture);
            }
        }
        
        internal static string FFV_Register_labelInfo {
            get {
                return ResourceManager.GetString("FFV_Register.labelInfo", resourceCulture);
            }
        }
        
        internal static string FFV_Register_Title {
            get {
                return ResourceManager.GetString("FFV_Register.Title", resourceCulture);
            }
        }
        
        internal static string FFV_ReportsWizard_ChatDBEvidencesPage_radioButtonChatAll {
            get {
                return ResourceManager.GetString("FFV_ReportsWizard.ChatDBEvidencesPage.radioButtonChatAll", resourceCulture);
            }
        }
        
        internal static string FFV_ReportsWizard_FilesystemTypesPage_labelCheckAdd {
            get {
                return ResourceManager.GetString("FFV_ReportsWizard.FilesystemTypesPage.labelCheckAdd", resourceCulture);
            }
        }
        
        internal static string FFV_toolStripButtonStartIndexing {
            get {
                return ResourceManager.GetString("FFV_toolStripButtonStartIndexing", resourceCulture);
            }
        }
        
        internal static string FFV_toolStripButtonStartIndexingToolTip {
            get {
                return ResourceManager.GetString("FFV_toolStripButtonStartIndexingToolTip", resourceCulture);
            }
        }
        
        internal static string FFV_TypesTreeView_Title {
            get {
                return ResourceManager.GetString("FFV_TypesTreeView.Title", resourceCulture);
            }
        }
        
        internal static string FFVGettingStarted_btnCancel {
            get {
                return ResourceManager.GetString("FFVGettingStarted.btnCancel", resourceCulture);
            }
        }
        
        internal static string FFVGettingStarted_btnOpenExistingCase {
            get {
                return ResourceManager.GetString("FFVGettingStarted.btnOpenExistingCase", resourceCulture);
            }
        }
        
        internal static string FFVGettingStarted_btnOpenForensicContainer {
            get {
                return ResourceManager.GetString("FFVGettingStarted.btnOpenForensicContainer", resourceCulture);
            }
        }
        
        internal static string FFVGettingStarted_btnOpenProjectAPhoneData {
            get {
                return ResourceManager.GetString("FFVGettingStarted.btnOpenProjectAPhoneData", resourceCulture);
            }
        }
        
        internal static string FFVGettingStarted_FFVAddNewEvidenceForm {
            get {
                return ResourceManager.GetString("FFVGettingStarted.FFVAddNewEvidenceForm", resourceCulture);
            }
        }
        
        internal static string FFVGettingStarted_FFVGettingStartedForm {
            get {
                return ResourceManager.GetString("FFVGettingStarted.FFVGettingStartedForm", resourceCulture);
            }
        }
        
        internal static string FilePath {
            get {
                return ResourceManager.GetString("FilePath", resourceCulture);
            }
        }
        
        internal static string FileProperyListNode_Columns_Id {
            get {
                return ResourceManager.GetString("FileProperyListNode.Columns.Id", resourceCulture);
            }
        }
        
        internal static string FileProperyListNode_Columns_Name {
            get {
                return ResourceManager.GetString("FileProperyListNode.Columns.Name", resourceCulture);
            }
        }
        
        internal static string FileProperyListNode_Columns_Value {
            get {
                return ResourceManager.GetString("FileProperyListNode.Columns.Value", resourceCulture);
            }
        }
        
        internal static string FileProperyListNode_Columns_VarType {
            get {
                return ResourceManager.GetString("FileProperyListNode.Columns.VarType", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_DataAnalyzingOptions_HeaderText {
            get {
                return ResourceManager.GetString("FileSortingWizard.DataAnalyzingOptions.HeaderText", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_DataAnalyzingOptions_HeaderTitle {
            get {
                return ResourceManager.GetString("FileSortingWizard.DataAnalyzingOptions.HeaderTitle", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_DataAnalyzingOptionsForm_ListViewItemText {
            get {
                return ResourceManager.GetString("FileSortingWizard.DataAnalyzingOptionsForm.ListViewItemText", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_IAPage_HeaderText {
            get {
                return ResourceManager.GetString("FileSortingWizard.IAPage.HeaderText", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_IAPage_HeaderTitle {
            get {
                return ResourceManager.GetString("FileSortingWizard.IAPage.HeaderTitle", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_IAPage_ListViewItemText {
            get {
                return ResourceManager.GetString("FileSortingWizard.IAPage.ListViewItemText", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_MainOptinsForm_HeaderText {
            get {
                return ResourceManager.GetString("FileSortingWizard.MainOptinsForm.HeaderText", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_MainOptinsForm_HeaderTitle {
            get {
                return ResourceManager.GetString("FileSortingWizard.MainOptinsForm.HeaderTitle", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_MainOptinsForm_ListViewItemText {
            get {
                return ResourceManager.GetString("FileSortingWizard.MainOptinsForm.ListViewItemText", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_RecursiveOptionsPage_cbSkipOLEStorages {
            get {
                return ResourceManager.GetString("FileSortingWizard.RecursiveOptionsPage.cbSkipOLEStorages", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_RecursiveOptionsPage_cbSkipOLEUnknown {
            get {
                return ResourceManager.GetString("FileSortingWizard.RecursiveOptionsPage.cbSkipOLEUnknown", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_RecursiveOptionsPage_emailGroup {
            get {
                return ResourceManager.GetString("FileSortingWizard.RecursiveOptionsPage.emailGroup", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_RecursiveOptionsPage_HeaderText {
            get {
                return ResourceManager.GetString("FileSortingWizard.RecursiveOptionsPage.HeaderText", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_RecursiveOptionsPage_HeaderTitle {
            get {
                return ResourceManager.GetString("FileSortingWizard.RecursiveOptionsPage.HeaderTitle", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_RecursiveOptionsPage_ListViewItemText {
            get {
                return ResourceManager.GetString("FileSortingWizard.RecursiveOptionsPage.ListViewItemText", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_RecursiveOptionsPage_otherGroup {
            get {
                return ResourceManager.GetString("FileSortingWizard.RecursiveOptionsPage.otherGroup", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_WelcomePage_HeaderTitle {
            get {
                return ResourceManager.GetString("FileSortingWizard.WelcomePage.HeaderTitle", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_WelcomePage_ListViewItemText {
            get {
                return ResourceManager.GetString("FileSortingWizard.WelcomePage.ListViewItemText", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_WelcomePage_saveDefault {
            get {
                return ResourceManager.GetString("FileSortingWizard.WelcomePage.saveDefault", resourceCulture);
            }
        }
        
        internal static string FileSortingWizard_WelcomePage_WelcomeText {
            get {
                return ResourceManager.GetString("FileSortingWizard.WelcomePage.WelcomeText", resourceCulture);
            }
        }
        
        internal static string FileViewerControl_Title {
            get {
                return ResourceManager.GetString("FileViewerControl.Title", resourceCulture);
            }
        }
        
        internal static string folder_class {
            get {
                return ResourceManager.GetString("folder_class", resourceCulture);
            }
        }
        
        internal static string GigaByte {
            get {
                return ResourceManager.GetString("GigaByte", resourceCulture);
            }
        }
        
        internal static string GridColumnsForm_buttonDown {
            get {
                return ResourceManager.GetString("GridColumnsForm.buttonDown", resourceCulture);
            }
        }
        
        internal static string GridColumnsForm_buttonHide {
            get {
                return ResourceManager.GetString("GridColumnsForm.buttonHide", resourceCulture);
            }
        }
        
        internal static string GridColumnsForm_buttonReset {
            get {
                return ResourceManager.GetString("GridColumnsForm.buttonReset", resourceCulture);
            }
        }
        
        internal static string GridColumnsForm_buttonShow {
            get {
                return ResourceManager.GetString("GridColumnsForm.buttonShow", resourceCulture);
            }
        }
        
        internal static string GridColumnsForm_buttonUp {
            get {
                return ResourceManager.GetString("GridColumnsForm.buttonUp", resourceCulture);
            }
        }
        
        internal static string GridColumnsForm_labelWidth {
            get {
                return ResourceManager.GetString("GridColumnsForm.labelWidth", resourceCulture);
            }
        }
        
        internal static string GridColumnsForm_Title {
            get {
                return ResourceManager.GetString("GridColumnsForm.Title", resourceCulture);
            }
        }
        
        internal static string GridView_menuItemAllowColumnGroup {
            get {
                return ResourceManager.GetString("GridView.menuItemAllowColumnGroup", resourceCulture);
            }
        }
        
        internal static string GridView_menuItemColumns {
            get {
                return ResourceManager.GetString("GridView.menuItemColumns", resourceCulture);
            }
        }
        
        internal static string GridView_menuItemCopy {
            get {
                return ResourceManager.GetString("GridView.menuItemCopy", resourceCulture);
            }
        }
        
        internal static string GridView_menuItemFitGrid {
            get {
                return ResourceManager.GetString("GridView.menuItemFitGrid", resourceCulture);
            }
        }
        
        internal static string GTLTreeView_columnCount {
            get {
                return ResourceManager.GetString("GTLTreeView.columnCount", resourceCulture);
            }
        }
        
        internal static string GTLTreeView_columnItems {
            get {
                return ResourceManager.GetString("GTLTreeView.columnItems", resourceCulture);
            }
        }
        
        internal static string GTLTreeView_columnTotal {
            get {
                return ResourceManager.GetString("GTLTreeView.columnTotal", resourceCulture);
            }
        }
        
        internal static string HashDatabasesPage_buttonAdd {
            get {
                return ResourceManager.GetString("HashDatabasesPage.buttonAdd", resourceCulture);
            }
        }
        
        internal static string HashDatabasesPage_buttonRemove {
            get {
                return ResourceManager.GetString("HashDatabasesPage.buttonRemove", resourceCulture);
            }
        }
        
        internal static string HashDatabasesPage_labelDefaultHashDatabases {
            get {
                return ResourceManager.GetString("HashDatabasesPage.labelDefaultHashDatabases", resourceCulture);
            }
        }
        
        internal static string HashDatabasesPage_Title {
            get {
                return ResourceManager.GetString("HashDatabasesPage.Title", resourceCulture);
            }
        }
        
        internal static string Hashes {
            get {
                return ResourceManager.GetString("Hashes", resourceCulture);
            }
        }
        
        internal static string HashesDatabase_Title {
            get {
                return ResourceManager.GetString("HashesDatabase.Title", resourceCulture);
            }
        }
        
        internal static string HashesRootContextMenu_menuItemAttachDatabase {
            get {
                return ResourceManager.GetString("HashesRootContextMenu.menuItemAttachDatabase", resourceCulture);
            }
        }
        
        internal static string HashesRootContextMenu_menuItemCreateNewDatabase {
            get {
                return ResourceManager.GetString("HashesRootContextMenu.menuItemCreateNewDatabase", resourceCulture);
            }
        }
        
        internal static string HashesRootContextMenu_menuItemCreateTallevioDatabase {
            get {
                return ResourceManager.GetString("HashesRootContextMenu.menuItemCreateTallevioDatabase", resourceCulture);
            }
        }
        
        internal static string HashesRootContextMenu_menuItemImportNistDatabase {
            get {
                return ResourceManager.GetString("HashesRootContextMenu.menuItemImportNistDatabase", resourceCulture);
            }
        }
        
        internal static string HashesRootContextMenu_menuItemReLink {
            get {
                return ResourceManager.GetString("HashesRootContextMenu.menuItemReLink", resourceCulture);
            }
        }
        
        internal static string HashWizard_AboutPage_NistText {
            get {
                return ResourceManager.GetString("HashWizard.AboutPage.NistText", resourceCulture);
            }
        }
        
        internal static string HashWizard_AboutPage_NistText_Update {
            get {
                return ResourceManager.GetString("HashWizard.AboutPage.NistText.Update", resourceCulture);
            }
        }
        
        internal static string HashWizard_AboutPage_Title {
            get {
                return ResourceManager.GetString("HashWizard.AboutPage.Title", resourceCulture);
            }
        }
        
        internal static string HashWizard_AboutPage_TallevioText {
            get {
                return ResourceManager.GetString("HashWizard.AboutPage.TallevioText", resourceCulture);
            }
        }
        
        internal static string HashWizard_AboutPage_TallevioText_Update {
            get {
                return ResourceManager.GetString("HashWizard.AboutPage.TallevioText.Update", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_gbDestination {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.gbDestination", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_gbSource {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.gbSource", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_lbNistDestination {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.lbNistDestination", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_lbNistSourceLabel {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.lbNistSourceLabel", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_lbTallevioDestination {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.lbTallevioDestination", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_lbTallevioSourceLabel {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.lbTallevioSourceLabel", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_NistDescriprion {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.NistDescriprion", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_NistSubtitle {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.NistSubtitle", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_NistSubtitle_Update {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.NistSubtitle.Update", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_NistTitle {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.NistTitle", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_NistTitle_Update {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.NistTitle.Update", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_TallevioDescriprion {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.TallevioDescriprion", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_TallevioSubtitle {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.TallevioSubtitle", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_TallevioSubtitle_Update {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.TallevioSubtitle.Update", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_TallevioTitle {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.TallevioTitle", resourceCulture);
            }
        }
        
        internal static string HashWizard_MainPage_TallevioTitle_Update {
            get {
                return ResourceManager.GetString("HashWizard.MainPage.TallevioTitle.Update", resourceCulture);
            }
        }
        
        internal static string HashWizard_NistTitle {
            get {
                return ResourceManager.GetString("HashWizard.NistTitle", resourceCulture);
            }
        }
        
        internal static string HashWizard_NistTitle_Update {
            get {
                return ResourceManager.GetString("HashWizard.NistTitle.Update", resourceCulture);
            }
        }
        
        internal static string HashWizard_TallevioTitle {
            get {
                return ResourceManager.GetString("HashWizard.TallevioTitle", resourceCulture);
            }
        }
        
        internal static string HashWizard_TallevioTitle_Update {
            get {
                return ResourceManager.GetString("HashWizard.TallevioTitle.Update", resourceCulture);
            }
        }
        
        internal static string HexViewerControl_Title {
            get {
                return ResourceManager.GetString("HexViewerControl.Title", resourceCulture);
            }
        }
        
        internal static string HexViewerControl_Title_FileSlack {
            get {
                return ResourceManager.GetString("HexViewerControl.Title.FileSlack", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_fblk {
            get {
                return ResourceManager.GetString("HfsAttributesForm.fblk", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_fchr {
            get {
                return ResourceManager.GetString("HfsAttributesForm.fchr", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_fdir {
            get {
                return ResourceManager.GetString("HfsAttributesForm.fdir", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_fifo {
            get {
                return ResourceManager.GetString("HfsAttributesForm.fifo", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_flink {
            get {
                return ResourceManager.GetString("HfsAttributesForm.flink", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_freg {
            get {
                return ResourceManager.GetString("HfsAttributesForm.freg", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_fsock {
            get {
                return ResourceManager.GetString("HfsAttributesForm.fsock", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_fwhiteout {
            get {
                return ResourceManager.GetString("HfsAttributesForm.fwhiteout", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_gbAccessRights {
            get {
                return ResourceManager.GetString("HfsAttributesForm.gbAccessRights", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_gbFileFormat {
            get {
                return ResourceManager.GetString("HfsAttributesForm.gbFileFormat", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_gbFinderInfo {
            get {
                return ResourceManager.GetString("HfsAttributesForm.gbFinderInfo", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_HfsAttributesForm {
            get {
                return ResourceManager.GetString("HfsAttributesForm.HfsAttributesForm", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_invisible {
            get {
                return ResourceManager.GetString("HfsAttributesForm.invisible", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_locked {
            get {
                return ResourceManager.GetString("HfsAttributesForm.locked", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_nameLocked {
            get {
                return ResourceManager.GetString("HfsAttributesForm.nameLocked", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_rgrp {
            get {
                return ResourceManager.GetString("HfsAttributesForm.rgrp", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_roth {
            get {
                return ResourceManager.GetString("HfsAttributesForm.roth", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_rusr {
            get {
                return ResourceManager.GetString("HfsAttributesForm.rusr", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_wgrp {
            get {
                return ResourceManager.GetString("HfsAttributesForm.wgrp", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_woth {
            get {
                return ResourceManager.GetString("HfsAttributesForm.woth", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_wusr {
            get {
                return ResourceManager.GetString("HfsAttributesForm.wusr", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_xgrp {
            get {
                return ResourceManager.GetString("HfsAttributesForm.xgrp", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_xoth {
            get {
                return ResourceManager.GetString("HfsAttributesForm.xoth", resourceCulture);
            }
        }
        
        internal static string HfsAttributesForm_xusr {
            get {
                return ResourceManager.GetString("HfsAttributesForm.xusr", resourceCulture);
            }
        }
        
        internal static string IndexedMd5Form_groupDefault {
            get {
                return ResourceManager.GetString("IndexedMd5Form.groupDefault", resourceCulture);
            }
        }
        
        internal static string Indexing {
            get {
                return ResourceManager.GetString("Indexing", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_aol_import {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.aol_import", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_archive_plugin {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.archive_plugin", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_Archives {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.Archives", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_bat_plugin {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.bat_plugin", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_buttonCancel {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.buttonCancel", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_buttonOk {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.buttonOk", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_cbExtractTextFromGraphic {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.cbExtractTextFromGraphic", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_cbPerformDataAnalysis {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.cbPerformDataAnalysis", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_cbSkipCABFiles {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.cbSkipCABFiles", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_cbSkipCHMFiles {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.cbSkipCHMFiles", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_cbSkipMSIFiles {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.cbSkipMSIFiles", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_cbSkipOLEStorage {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.cbSkipOLEStorage", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_cbSkipOLEUnknown {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.cbSkipOLEUnknown", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_Chat_databases {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.Chat databases", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkBoxCalcMD5 {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkBoxCalcMD5", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkBoxCalcSHA1 {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkBoxCalcSHA1", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkBoxDeepEnumerate {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkBoxDeepEnumerate", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkBoxImageAnalyzer {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkBoxImageAnalyzer", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkBoxIndexDeletedData {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkBoxIndexDeletedData", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkBoxIndexDiskHash {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkBoxIndexDiskHash", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkBoxIndexFileSlack {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkBoxIndexFileSlack", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkBoxIndexFreeSpaces {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkBoxIndexFreeSpaces", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkBoxIndexUnknown {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkBoxIndexUnknown", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkBoxResolution {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkBoxResolution", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkBoxSize {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkBoxSize", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkEditIndexKeywords {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkEditIndexKeywords", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkEditMalware {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkEditMalware", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkEditOCR {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkEditOCR", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkEditSaveDefault {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkEditSaveDefault", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_checkEditSortData {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.checkEditSortData", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_dbx_import {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.dbx_import", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_Disk_images {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.Disk images", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_E_mail_databases {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.E-mail databases", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_edb_import {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.edb_import", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_EmailGroup {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.EmailGroup", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_eml_plugin {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.eml_plugin", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_emx_plugin {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.emx_plugin", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_engineSensitivityGroup {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.engineSensitivityGroup", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_eudora_plugin {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.eudora_plugin", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_File_storages {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.File storages", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_FileSizeGroup {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.FileSizeGroup", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_groupArchivedData {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.groupArchivedData", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_groupBoxRecoverDeletedData {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.groupBoxRecoverDeletedData", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_groupDeepAnalysis {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.groupDeepAnalysis", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_groupSkipOLEStorages {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.groupSkipOLEStorages", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_ie_cache_plugin {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.ie_cache_plugin", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_ImageSizeGroup {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.ImageSizeGroup", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_InternalOptionsForm {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.InternalOptionsForm", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_internalOptionsPage {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.internalOptionsPage", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_Internet_browser_data {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.Internet browser data", resourceCulture);
            }
        }
        
        internal static string IndexingOptionsForm_labelAdditionalIndexingSpace {
            get {
                return ResourceManager.GetString("IndexingOptionsForm.labelAdditionalIndexingSpace", resourceCulture);
            }
        }
    }
}
