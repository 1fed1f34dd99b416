namespace P2CModel.Resources {
	internal partial class HeaderResources_EN {

		internal static string CommonLog_Category_Comment {
			get {
				return ResourceManager.GetString("CommonLog.Category.Comment", resourceCulture);
			}
		}
		
		internal static string CommonLog_Category_Common {
			get {
				return ResourceManager.GetString("CommonLog.Category.Common", resourceCulture);
			}
		}
		
		internal static string CommonLog_Category_Error {
			get {
				return ResourceManager.GetString("CommonLog.Category.Error", resourceCulture);
			}
		}
		
		internal static string CommonLog_Category_Warning {
			get {
				return ResourceManager.GetString("CommonLog.Category.Warning", resourceCulture);
			}
		}

		internal static string CommonLog_cmiAddComment {
			get {
				return ResourceManager.GetString("CommonLog.cmiAddComment", resourceCulture);
			}
		}
		
		internal static string CommonLog_cmiAddComment_Description {
			get {
				return ResourceManager.GetString("CommonLog.cmiAddComment.Description", resourceCulture);
			}
		}

		internal static string CommonLog_cmiCopy {
			get {
				return ResourceManager.GetString("CommonLog.cmiCopy", resourceCulture);
			}
		}

		internal static string CommonLog_labelCategory {
			get {
				return ResourceManager.GetString("CommonLog.labelCategory", resourceCulture);
			}
		}
		
		internal static string CommonLog_Title {
			get {
				return ResourceManager.GetString("CommonLog.Title", resourceCulture);
			}
		}

		internal static string CommonPage_checkBoxExtendedLogs {
			get {
				return ResourceManager.GetString("CommonPage.checkBoxExtendedLogs", resourceCulture);
			}
		}
		
		internal static string CommonPage_checkBoxPluginLogs {
			get {
				return ResourceManager.GetString("CommonPage.checkBoxPluginLogs", resourceCulture);
			}
		}
		
		internal static string CommonPage_checkBoxShowWelcomePage {
			get {
				return ResourceManager.GetString("CommonPage.checkBoxShowWelcomePage", resourceCulture);
			}
		}
		internal static string CommonPage_checkBoxUseExtensionChecker {
			get {
				return ResourceManager.GetString("CommonPage.checkBoxUseExtensionChecker", resourceCulture);
			}
		}
		internal static string CommonPage_checkBoxUseSeparateProcess {
			get {
				return ResourceManager.GetString("CommonPage.checkBoxUseSeparateProcess", resourceCulture);
			}
		}
		internal static string CommonPage_checkEnableHotKeysFlag {
			get {
				return ResourceManager.GetString("CommonPage.checkEnableHotKeysFlag", resourceCulture);
			}
		}
		internal static string CommonPage_labelDefaultLanguageOCR {
			get {
				return ResourceManager.GetString("CommonPage.labelDefaultLanguageOCR", resourceCulture);
			}
		}
		internal static string CommonPage_labelMaxSearchResultHits {
			get {
				return ResourceManager.GetString("CommonPage.labelMaxSearchResultHits", resourceCulture);
			}
		}
		internal static string CommonPage_labelNumberOfTasks {
			get {
				return ResourceManager.GetString("CommonPage.labelNumberOfTasks", resourceCulture);
			}
		}
		internal static string CommonPage_labelSaveTmpDataTo {
			get {
				return ResourceManager.GetString("CommonPage.labelSaveTmpDataTo", resourceCulture);
			}
		}
		internal static string CommonPage_Title {
			get {
				return ResourceManager.GetString("CommonPage.Title", resourceCulture);
			}
		}

		internal static string CompanionGettingStarted_btnCancel {
			get {
				return ResourceManager.GetString("CompanionGettingStarted.btnCancel", resourceCulture);
			}
		}
		
		internal static string CompanionGettingStarted_btnOpenExistingCase {
			get {
				return ResourceManager.GetString("CompanionGettingStarted.btnOpenExistingCase", resourceCulture);
			}
		}
		
		internal static string CompanionGettingStarted_btnOpenForensicContainer {
			get {
				return ResourceManager.GetString("CompanionGettingStarted.btnOpenForensicContainer", resourceCulture);
			}
		}
		
		internal static string CompanionGettingStarted_btnOpenProjectAPhoneData {
			get {
				return ResourceManager.GetString("CompanionGettingStarted.btnOpenProjectAPhoneData", resourceCulture);
			}
		}
		
		internal static string CompanionGettingStarted_CompanionAddNewEvidenceForm {
			get {
				return ResourceManager.GetString("CompanionGettingStarted.CompanionAddNewEvidenceForm", resourceCulture);
			}
		}
		
		internal static string CompanionGettingStarted_CompanionGettingStartedForm {
			get {
				return ResourceManager.GetString("CompanionGettingStarted.CompanionGettingStartedForm", resourceCulture);
			}
		}

		internal static string ContentAnalysisTask_ContentAnalysis {
			get {
				return ResourceManager.GetString("ContentAnalysisTask.ContentAnalysis", resourceCulture);
			}
		}
		
		internal static string ContentAnalysisTask_KeywordIndexing {
			get {
				return ResourceManager.GetString("ContentAnalysisTask.KeywordIndexing", resourceCulture);
			}
		}
		
		internal static string ContentAnalysisTask_MalwareDetect {
			get {
				return ResourceManager.GetString("ContentAnalysisTask.MalwareDetect", resourceCulture);
			}
		}
		
		internal static string ContentAnalysisTask_OCR {
			get {
				return ResourceManager.GetString("ContentAnalysisTask.OCR", resourceCulture);
			}
		}
		
		internal static string ContentAnalysisTask_Sorting {
			get {
				return ResourceManager.GetString("ContentAnalysisTask.Sorting", resourceCulture);
			}
		}

		internal static string Controls_NavBarGroup_CaseContent {
			get {
				return ResourceManager.GetString("Controls.NavBarGroup.CaseContent", resourceCulture);
			}
		}
		
		internal static string Controls_NavBarGroup_Hashes {
			get {
				return ResourceManager.GetString("Controls.NavBarGroup.Hashes", resourceCulture);
			}
		}
		
		internal static string Controls_NavBarGroup_Types {
			get {
				return ResourceManager.GetString("Controls.NavBarGroup.Types", resourceCulture);
			}
		}
		
		internal static string Controls_Viewer_NotAvailable {
			get {
				return ResourceManager.GetString("Controls.Viewer.NotAvailable", resourceCulture);
			}
		}
		
		internal static string Copy {
			get {
				return ResourceManager.GetString("Copy", resourceCulture);
			}
		}

		internal static string CreateForensicStorageForm_Header {
			get {
				return ResourceManager.GetString("CreateForensicStorageForm.Header", resourceCulture);
			}
		}
		
		internal static string CreateForensicStorageForm_labelConfirm {
			get {
				return ResourceManager.GetString("CreateForensicStorageForm.labelConfirm", resourceCulture);
			}
		}
		
		internal static string CreateForensicStorageForm_labelPath {
			get {
				return ResourceManager.GetString("CreateForensicStorageForm.labelPath", resourceCulture);
			}
		}
		
		internal static string CreateForensicStorageForm_labelPwd {
			get {
				return ResourceManager.GetString("CreateForensicStorageForm.labelPwd", resourceCulture);
			}
		}
		
		internal static string CreateForensicStorageForm_labelSize {
			get {
				return ResourceManager.GetString("CreateForensicStorageForm.labelSize", resourceCulture);
			}
		}

		internal static string CreateNewForensicContainer_Title {
			get {
				return ResourceManager.GetString("CreateNewForensicContainer.Title", resourceCulture);
			}
		}

		internal static string CustomMessageBoxForm_dontShowAgainCheckBox {
			get {
				return ResourceManager.GetString("CustomMessageBoxForm.dontShowAgainCheckBox", resourceCulture);
			}
		}

		internal static string DefaultContextMenu_AddToReport {
			get {
				return ResourceManager.GetString("DefaultContextMenu.AddToReport", resourceCulture);
			}
		}
		
		internal static string DefaultContextMenu_AddToReportFileExport {
			get {
				return ResourceManager.GetString("DefaultContextMenu.AddToReportFileExport", resourceCulture);
			}
		}
		
		internal static string DefaultContextMenu_BookmarkSelectionProcessing {
			get {
				return ResourceManager.GetString("DefaultContextMenu.BookmarkSelectionProcessing", resourceCulture);
			}
		}
		
		internal static string DefaultContextMenu_BranchToNewTree {
			get {
				return ResourceManager.GetString("DefaultContextMenu.BranchToNewTree", resourceCulture);
			}
		}
		
		internal static string DefaultContextMenu_CreateBookmark {
			get {
				return ResourceManager.GetString("DefaultContextMenu.CreateBookmark", resourceCulture);
			}
		}
		
		internal static string DefaultContextMenu_miNavigate {
			get {
				return ResourceManager.GetString("DefaultContextMenu.miNavigate", resourceCulture);
			}
		}
		
		internal static string DefaultContextMenu_OpenInNewWindow {
			get {
				return ResourceManager.GetString("DefaultContextMenu.OpenInNewWindow", resourceCulture);
			}
		}
		
		internal static string DefaultContextMenu_RemoveFromReport {
			get {
				return ResourceManager.GetString("DefaultContextMenu.RemoveFromReport", resourceCulture);
			}
		}
		
		internal static string DefaultContextMenu_RemoveFromReportOnly {
			get {
				return ResourceManager.GetString("DefaultContextMenu.RemoveFromReportOnly", resourceCulture);
			}
		}

		internal static string DemoVersion {
			get {
				return ResourceManager.GetString("DemoVersion", resourceCulture);
			}
		}

		internal static string DockManagerStringId_CommandAutoHide {
			get {
				return ResourceManager.GetString("DockManagerStringId.CommandAutoHide", resourceCulture);
			}
		}
		
		internal static string DockManagerStringId_CommandDock {
			get {
				return ResourceManager.GetString("DockManagerStringId.CommandDock", resourceCulture);
			}
		}

		internal static string DocumentContainer_Error {
			get {
				return ResourceManager.GetString("DocumentContainer.Error", resourceCulture);
			}
		}
		
		internal static string DocumentContainer_Finished {
			get {
				return ResourceManager.GetString("DocumentContainer.Finished", resourceCulture);
			}
		}
		
		internal static string DocumentContainer_GoButton {
			get {
				return ResourceManager.GetString("DocumentContainer.GoButton", resourceCulture);
			}
		}
		
		internal static string DocumentContainer_Loading {
			get {
				return ResourceManager.GetString("DocumentContainer.Loading", resourceCulture);
			}
		}
		
		internal static string DocumentContainer_NavigatingToURL {
			get {
				return ResourceManager.GetString("DocumentContainer.NavigatingToURL", resourceCulture);
			}
		}
		
		internal static string DocumentContainer_NewPage {
			get {
				return ResourceManager.GetString("DocumentContainer.NewPage", resourceCulture);
			}
		}
		
		internal static string DocumentContainer_StopButton {
			get {
				return ResourceManager.GetString("DocumentContainer.StopButton", resourceCulture);
			}
		}
		
		internal static string DocumentContainer_Stopped {
			get {
				return ResourceManager.GetString("DocumentContainer.Stopped", resourceCulture);
			}
		}
		
		internal static string DocumentContainer_URL {
			get {
				return ResourceManager.GetString("DocumentContainer.URL", resourceCulture);
			}
		}
		
		internal static string DocumentContainer_WebBrowser {
			get {
				return ResourceManager.GetString("DocumentContainer.WebBrowser", resourceCulture);
			}
		}

		internal static string DSI_PropertySet {
			get {
				return ResourceManager.GetString("DSI_PropertySet", resourceCulture);
			}
		}

		internal static string EDBParams_errorProviderSTMFileIsMissing_Text {
			get {
				return ResourceManager.GetString("EDBParams.errorProviderSTMFileIsMissing.Text", resourceCulture);
			}
		}
		
		internal static string EDBParams_lbSelectSTM {
			get {
				return ResourceManager.GetString("EDBParams.lbSelectSTM", resourceCulture);
			}
		}

		internal static string EditSourceForm_buttonBrowseFile {
			get {
				return ResourceManager.GetString("EditSourceForm.buttonBrowseFile", resourceCulture);
			}
		}
		
		internal static string EditSourceForm_buttonBrowseFolder {
			get {
				return ResourceManager.GetString("EditSourceForm.buttonBrowseFolder", resourceCulture);
			}
		}
		
		internal static string EditSourceForm_Title {
			get {
				return ResourceManager.GetString("EditSourceForm.Title", resourceCulture);
			}
		}

		internal static string EmailContent_EmailData {
			get {
				return ResourceManager.GetString("EmailContent.EmailData", resourceCulture);
			}
		}
		
		internal static string EmailContent_labelBCC {
			get {
				return ResourceManager.GetString("EmailContent.labelBCC", resourceCulture);
			}
		}
		
		internal static string EmailContent_labelCC {
			get {
				return ResourceManager.GetString("EmailContent.labelCC", resourceCulture);
			}
		}
		
		internal static string EmailContent_labelTo {
			get {
				return ResourceManager.GetString("EmailContent.labelTo", resourceCulture);
			}
		}
		
		internal static string EmailContent_NoSubject {
			get {
				return ResourceManager.GetString("EmailContent.NoSubject", resourceCulture);
			}
		}
		
		internal static string EmailContent_toolStripButtonAttachments {
			get {
				return ResourceManager.GetString("EmailContent.toolStripButtonAttachments", resourceCulture);
			}
		}
		
		internal static string EmailContent_toolStripButtonHTML {
			get {
				return ResourceManager.GetString("EmailContent.toolStripButtonHTML", resourceCulture);
			}
		}

		internal static string EmailContent_toolStripButtonRawHTML {
			get {
				return ResourceManager.GetString("EmailContent.toolStripButtonRawHTML", resourceCulture);
			}
		}
		
		internal static string EmailContent_toolStripButtonRFC {
			get {
				return ResourceManager.GetString("EmailContent.toolStripButtonRFC", resourceCulture);
			}
		}
		
		internal static string EmailContent_toolStripButtonRTF {
			get {
				return ResourceManager.GetString("EmailContent.toolStripButtonRTF", resourceCulture);
			}
		}

		internal static string EmailContent_toolStripButtonText {
			get {
				return ResourceManager.GetString("EmailContent.toolStripButtonText", resourceCulture);
			}
		}

		internal static string EmailExportWizard_DuplicateData_rbExportAllMessages {
			get {
				return ResourceManager.GetString("EmailExportWizard.DuplicateData.rbExportAllMessages", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_DuplicateData_rbUniqueToFolder {
			get {
				return ResourceManager.GetString("EmailExportWizard.DuplicateData.rbUniqueToFolder", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_DuplicateData_rbUniqueToMailbox {
			get {
				return ResourceManager.GetString("EmailExportWizard.DuplicateData.rbUniqueToMailbox", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_DuplicateData_rbUniqueToStorage {
			get {
				return ResourceManager.GetString("EmailExportWizard.DuplicateData.rbUniqueToStorage", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_DuplicatedData_HeaderText {
			get {
				return ResourceManager.GetString("EmailExportWizard.DuplicatedData.HeaderText", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_DuplicatedData_HeaderTitle {
			get {
				return ResourceManager.GetString("EmailExportWizard.DuplicatedData.HeaderTitle", resourceCulture);
			}
		}

		internal static string EmailExportWizard_Filters_cbUseFilters {
			get {
				return ResourceManager.GetString("EmailExportWizard.Filters.cbUseFilters", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Filters_checkBoxSearchHex {
			get {
				return ResourceManager.GetString("EmailExportWizard.Filters.checkBoxSearchHex", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Filters_gbHexSearch {
			get {
				return ResourceManager.GetString("EmailExportWizard.Filters.gbHexSearch", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Filters_gbTextSearch {
			get {
				return ResourceManager.GetString("EmailExportWizard.Filters.gbTextSearch", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Filters_HeaderText {
			get {
				return ResourceManager.GetString("EmailExportWizard.Filters.HeaderText", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Filters_HeaderTitle {
			get {
				return ResourceManager.GetString("EmailExportWizard.Filters.HeaderTitle", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Filters_labelNOTE {
			get {
				return ResourceManager.GetString("EmailExportWizard.Filters.labelNOTE", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Filters_TabCommon {
			get {
				return ResourceManager.GetString("EmailExportWizard.Filters.TabCommon", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Filters_TabDatesFilters {
			get {
				return ResourceManager.GetString("EmailExportWizard.Filters.TabDatesFilters", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Filters_TabTextScope {
			get {
				return ResourceManager.GetString("EmailExportWizard.Filters.TabTextScope", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_menuItemExport {
			get {
				return ResourceManager.GetString("EmailExportWizard.menuItemExport", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_SelectExportDestination {
			get {
				return ResourceManager.GetString("EmailExportWizard.SelectExportDestination", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_btAssignFileNames {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.btAssignFileNames", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_cbLimitFileNames {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.cbLimitFileNames", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_cbLimitFileSize {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.cbLimitFileSize", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_cbMD5Filenames {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.cbMD5Filenames", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_cbPutXTags {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.cbPutXTags", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_cbSaveAttachments {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.cbSaveAttachments", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_cbSaveFoldersHier {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.cbSaveFoldersHier", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_cbToSepFiles {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.cbToSepFiles", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_groupBoxCommonXTags {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.groupBoxCommonXTags", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_groupBoxOptions {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.groupBoxOptions", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_HeaderText {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.HeaderText", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_HeaderTitle {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.HeaderTitle", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Settings_labelCustomXTagsPrefics {
			get {
				return ResourceManager.GetString("EmailExportWizard.Settings.labelCustomXTagsPrefics", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Source_ExportBookmarked {
			get {
				return ResourceManager.GetString("EmailExportWizard.Source.ExportBookmarked", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Source_groupBoxDest {
			get {
				return ResourceManager.GetString("EmailExportWizard.Source.groupBoxDest", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Source_groupBoxOutputFormat {
			get {
				return ResourceManager.GetString("EmailExportWizard.Source.groupBoxOutputFormat", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Source_groupBoxSource {
			get {
				return ResourceManager.GetString("EmailExportWizard.Source.groupBoxSource", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Source_HeaderText {
			get {
				return ResourceManager.GetString("EmailExportWizard.Source.HeaderText", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Source_HeaderTitle {
			get {
				return ResourceManager.GetString("EmailExportWizard.Source.HeaderTitle", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Source_ListViewItemText {
			get {
				return ResourceManager.GetString("EmailExportWizard.Source.ListViewItemText", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_SourcePage_BrowseExportForm_Title {
			get {
				return ResourceManager.GetString("EmailExportWizard.SourcePage.BrowseExportForm.Title", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_SourcePage_OutputFormat_AttachOnly {
			get {
				return ResourceManager.GetString("EmailExportWizard.SourcePage.OutputFormat.AttachOnly", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_SourcePage_OutputFormat_EML {
			get {
				return ResourceManager.GetString("EmailExportWizard.SourcePage.OutputFormat.EML", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_SourcePage_OutputFormat_EMX {
			get {
				return ResourceManager.GetString("EmailExportWizard.SourcePage.OutputFormat.EMX", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_SourcePage_OutputFormat_MHT {
			get {
				return ResourceManager.GetString("EmailExportWizard.SourcePage.OutputFormat.MHT", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_SourcePage_OutputFormat_MSG {
			get {
				return ResourceManager.GetString("EmailExportWizard.SourcePage.OutputFormat.MSG", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_SourcePage_OutputFormat_PST {
			get {
				return ResourceManager.GetString("EmailExportWizard.SourcePage.OutputFormat.PST", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_SourcePage_Subtitle {
			get {
				return ResourceManager.GetString("EmailExportWizard.SourcePage.Subtitle", resourceCulture);
			}
		}
		
		internal static string EmailExportWizard_Title {
			get {
				return ResourceManager.GetString("EmailExportWizard.Title", resourceCulture);
			}
		}

		internal static string EmailView_columnAttach {
			get {
				return ResourceManager.GetString("EmailView.columnAttach", resourceCulture);
			}
		}
		
		internal static string EmailView_columnCompleted {
			get {
				return ResourceManager.GetString("EmailView.columnCompleted", resourceCulture);
			}
		}
		
		internal static string EmailView_columnCreated {
			get {
				return ResourceManager.GetString("EmailView.columnCreated", resourceCulture);
			}
		}
		
		internal static string EmailView_columnDeleted {
			get {
				return ResourceManager.GetString("EmailView.columnDeleted", resourceCulture);
			}
		}
		
		internal static string EmailView_columnDue {
			get {
				return ResourceManager.GetString("EmailView.columnDue", resourceCulture);
			}
		}
		
		internal static string EmailView_columnEnd {
			get {
				return ResourceManager.GetString("EmailView.columnEnd", resourceCulture);
			}
		}
		
		internal static string EmailView_columnFlag {
			get {
				return ResourceManager.GetString("EmailView.columnFlag", resourceCulture);
			}
		}
		
		internal static string EmailView_columnFrom {
			get {
				return ResourceManager.GetString("EmailView.columnFrom", resourceCulture);
			}
		}
		
		internal static string EmailView_columnInfo {
			get {
				return ResourceManager.GetString("EmailView.columnInfo", resourceCulture);
			}
		}
		
		internal static string EmailView_columnIsComplete {
			get {
				return ResourceManager.GetString("EmailView.columnIsComplete", resourceCulture);
			}
		}
		
		internal static string EmailView_columnIsStatusComplete {
			get {
				return ResourceManager.GetString("EmailView.columnIsStatusComplete", resourceCulture);
			}
		}
		
		internal static string EmailView_columnLastModified {
			get {
				return ResourceManager.GetString("EmailView.columnLastModified", resourceCulture);
			}
		}
		
		internal static string EmailView_columnLocation {
			get {
				return ResourceManager.GetString("EmailView.columnLocation", resourceCulture);
			}
		}
		
		internal static string EmailView_columnMessageClass {
			get {
				return ResourceManager.GetString("EmailView.columnMessageClass", resourceCulture);
			}
		}
		
		internal static string EmailView_columnOwner {
			get {
				return ResourceManager.GetString("EmailView.columnOwner", resourceCulture);
			}
		}
		
		internal static string EmailView_columnPercentComplete {
			get {
				return ResourceManager.GetString("EmailView.columnPercentComplete", resourceCulture);
			}
		}
		
		internal static string EmailView_columnPriority {
			get {
				return ResourceManager.GetString("EmailView.columnPriority", resourceCulture);
			}
		}
		
		internal static string EmailView_columnReceived {
			get {
				return ResourceManager.GetString("EmailView.columnReceived", resourceCulture);
			}
		}
		
		internal static string EmailView_columnRecurence {
			get {
				return ResourceManager.GetString("EmailView.columnRecurence", resourceCulture);
			}
		}
		
		internal static string EmailView_columnSent {
			get {
				return ResourceManager.GetString("EmailView.columnSent", resourceCulture);
			}
		}
		
		internal static string EmailView_columnSize {
			get {
				return ResourceManager.GetString("EmailView.columnSize", resourceCulture);
			}
		}
		
		internal static string EmailView_columnStart {
			get {
				return ResourceManager.GetString("EmailView.columnStart", resourceCulture);
			}
		}
		
		internal static string EmailView_columnStartDate {
			get {
				return ResourceManager.GetString("EmailView.columnStartDate", resourceCulture);
			}
		}
		
		internal static string EmailView_columnStatus {
			get {
				return ResourceManager.GetString("EmailView.columnStatus", resourceCulture);
			}
		}
		
		internal static string EmailView_columnSubject {
			get {
				return ResourceManager.GetString("EmailView.columnSubject", resourceCulture);
			}
		}
		
		internal static string EmailView_columnTo {
			get {
				return ResourceManager.GetString("EmailView.columnTo", resourceCulture);
			}
		}
		
		internal static string EmailView_menuItemExportAll {
			get {
				return ResourceManager.GetString("EmailView.menuItemExportAll", resourceCulture);
			}
		}
		
		internal static string EmailView_menuItemExportMD5 {
			get {
				return ResourceManager.GetString("EmailView.menuItemExportMD5", resourceCulture);
			}
		}
		
		internal static string EmailView_menuItemOpenEmbeddedEmail {
			get {
				return ResourceManager.GetString("EmailView.menuItemOpenEmbeddedEmail", resourceCulture);
			}
		}
		
		internal static string EmailView_RepresentSenderConnectorString {
			get {
				return ResourceManager.GetString("EmailView.RepresentSenderConnectorString", resourceCulture);
			}
		}

		internal static string EMX_About_labelText {
			get {
				return ResourceManager.GetString("EMX_About.labelText", resourceCulture);
			}
		}
		
		internal static string EMX_About_NotInstalled {
			get {
				return ResourceManager.GetString("EMX_About.NotInstalled", resourceCulture);
			}
		}

		internal static string EMX_DatabaseContextMenu_StartForceComputing {
			get {
				return ResourceManager.GetString("EMX_DatabaseContextMenu.StartForceComputing", resourceCulture);
			}
		}
		
		internal static string EMX_DatabaseContextMenu_StopForceComputing {
			get {
				return ResourceManager.GetString("EMX_DatabaseContextMenu.StopForceComputing", resourceCulture);
			}
		}

		internal static string EMX_EmailExportWizard_Source_HeaderTitle {
			get {
				return ResourceManager.GetString("EMX_EmailExportWizard.Source.HeaderTitle", resourceCulture);
			}
		}
		
		internal static string EMX_EmailExportWizard_Title {
			get {
				return ResourceManager.GetString("EMX_EmailExportWizard.Title", resourceCulture);
			}
		}

		internal static string EMX_EvidenceType_group_nemx_description {
			get {
				return ResourceManager.GetString("EMX_EvidenceType.group:nemx.description", resourceCulture);
			}
		}

		internal static string EMX_FileSortingWizard_MainOptinsForm_HeaderTitle {
			get {
				return ResourceManager.GetString("EMX_FileSortingWizard.MainOptinsForm.HeaderTitle", resourceCulture);
			}
		}
		
		internal static string EMX_FileSortingWizard_RecursiveOptionsPage_HeaderText {
			get {
				return ResourceManager.GetString("EMX_FileSortingWizard.RecursiveOptionsPage.HeaderText", resourceCulture);
			}
		}
		
		internal static string EMX_FileSortingWizard_WelcomePage_HeaderTitle {
			get {
				return ResourceManager.GetString("EMX_FileSortingWizard.WelcomePage.HeaderTitle", resourceCulture);
			}
		}

		internal static string EMX_IndexingOptionsForm_Title {
			get {
				return ResourceManager.GetString("EMX_IndexingOptionsForm.Title", resourceCulture);
			}
		}

		internal static string EMX_NewCaseWizard_Welcome_Message {
			get {
				return ResourceManager.GetString("EMX_NewCaseWizard.Welcome.Message", resourceCulture);
			}
		}

		internal static string EMX_P2Commander_Title {
			get {
				return ResourceManager.GetString("EMX_P2Commander.Title", resourceCulture);
			}
		}
		
		internal static string EMX_PluginListForm_p2cFull {
			get {
				return ResourceManager.GetString("EMX_PluginListForm.p2cFull", resourceCulture);
			}
		}
		
		internal static string EMX_PluginListForm_p2cManaged {
			get {
				return ResourceManager.GetString("EMX_PluginListForm.p2cManaged", resourceCulture);
			}
		}
		
		internal static string EMX_PluginListForm_p2cNative {
			get {
				return ResourceManager.GetString("EMX_PluginListForm.p2cNative", resourceCulture);
			}
		}

		internal static string EMX_Register_labelInfo {
			get {
				return ResourceManager.GetString("EMX_Register.labelInfo", resourceCulture);
			}
		}
		
		internal static string EMX_Register_Title {
			get {
				return ResourceManager.GetString("EMX_Register.Title", resourceCulture);
			}
		}

		internal static string EMX_Ribbon_Button_Activate {
			get {
				return ResourceManager.GetString("EMX_Ribbon.Button.Activate", resourceCulture);
			}
		}
		
		internal static string EMX_Ribbon_Button_Activate_Description {
			get {
				return ResourceManager.GetString("EMX_Ribbon.Button.Activate.Description", resourceCulture);
			}
		}
		
		internal static string EMX_Ribbon_Button_AddEvidence {
			get {
				return ResourceManager.GetString("EMX_Ribbon.Button.AddEvidence", resourceCulture);
			}
		}
		
		internal static string EMX_Ribbon_Button_AddEvidence_Hint {
			get {
				return ResourceManager.GetString("EMX_Ribbon.Button.AddEvidence.Hint", resourceCulture);
			}
		}
	}
}
