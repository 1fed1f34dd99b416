namespace P2CModel.Resources {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    internal partial class HeaderResources_EN {
        
        internal static string TaskListControl_columnHeaderDestination {
            get {
                return ResourceManager.GetString("TaskListControl.columnHeaderDestination", resourceCulture);
            }
        }
        
        internal static string TaskListControl_columnHeaderElapsedTime {
            get {
                return ResourceManager.GetString("TaskListControl.columnHeaderElapsedTime", resourceCulture);
            }
        }
        
        internal static string TaskListControl_columnHeaderName {
            get {
                return ResourceManager.GetString("TaskListControl.columnHeaderName", resourceCulture);
            }
        }
        
        internal static string TaskListControl_columnHeaderProcessingTime {
            get {
                return ResourceManager.GetString("TaskListControl.columnHeaderProcessingTime", resourceCulture);
            }
        }
        
        internal static string TaskListControl_columnHeaderProgress {
            get {
                return ResourceManager.GetString("TaskListControl.columnHeaderProgress", resourceCulture);
            }
        }
        
        internal static string TaskListControl_columnHeaderSource {
            get {
                return ResourceManager.GetString("TaskListControl.columnHeaderSource", resourceCulture);
            }
        }
        
        internal static string TaskListControl_columnHeaderState {
            get {
                return ResourceManager.GetString("TaskListControl.columnHeaderState", resourceCulture);
            }
        }
        
        internal static string TaskListControl_Delete {
            get {
                return ResourceManager.GetString("TaskListControl.Delete", resourceCulture);
            }
        }
        
        internal static string TaskListControl_DeleteAll {
            get {
                return ResourceManager.GetString("TaskListControl.DeleteAll", resourceCulture);
            }
        }
        
        internal static string TaskListControl_Down {
            get {
                return ResourceManager.GetString("TaskListControl.Down", resourceCulture);
            }
        }
        
        internal static string TaskListControl_nodeCompleted {
            get {
                return ResourceManager.GetString("TaskListControl.nodeCompleted", resourceCulture);
            }
        }
        
        internal static string TaskListControl_nodeCompute {
            get {
                return ResourceManager.GetString("TaskListControl.nodeCompute", resourceCulture);
            }
        }
        
        internal static string TaskListControl_nodeContentAnalysis {
            get {
                return ResourceManager.GetString("TaskListControl.nodeContentAnalysis", resourceCulture);
            }
        }
        
        internal static string TaskListControl_nodeExport {
            get {
                return ResourceManager.GetString("TaskListControl.nodeExport", resourceCulture);
            }
        }
        
        internal static string TaskListControl_nodeIndex {
            get {
                return ResourceManager.GetString("TaskListControl.nodeIndex", resourceCulture);
            }
        }
        
        internal static string TaskListControl_nodeProcessing {
            get {
                return ResourceManager.GetString("TaskListControl.nodeProcessing", resourceCulture);
            }
        }
        
        internal static string TaskListControl_nodeQueued {
            get {
                return ResourceManager.GetString("TaskListControl.nodeQueued", resourceCulture);
            }
        }
        
        internal static string TaskListControl_nodeReport {
            get {
                return ResourceManager.GetString("TaskListControl.nodeReport", resourceCulture);
            }
        }
        
        internal static string TaskListControl_nodeRunning {
            get {
                return ResourceManager.GetString("TaskListControl.nodeRunning", resourceCulture);
            }
        }
        
        internal static string TaskListControl_nodeSearch {
            get {
                return ResourceManager.GetString("TaskListControl.nodeSearch", resourceCulture);
            }
        }
        
        internal static string TaskListControl_OpenReport {
            get {
                return ResourceManager.GetString("TaskListControl.OpenReport", resourceCulture);
            }
        }
        
        internal static string TaskListControl_Pause {
            get {
                return ResourceManager.GetString("TaskListControl.Pause", resourceCulture);
            }
        }
        
        internal static string TaskListControl_Resume {
            get {
                return ResourceManager.GetString("TaskListControl.Resume", resourceCulture);
            }
        }
        
        internal static string TaskListControl_ResumePause {
            get {
                return ResourceManager.GetString("TaskListControl.ResumePause", resourceCulture);
            }
        }
        
        internal static string TaskListControl_ResumePauseAll {
            get {
                return ResourceManager.GetString("TaskListControl.ResumePauseAll", resourceCulture);
            }
        }
        
        internal static string TaskListControl_Start {
            get {
                return ResourceManager.GetString("TaskListControl.Start", resourceCulture);
            }
        }
        
        internal static string TaskListControl_StartAll {
            get {
                return ResourceManager.GetString("TaskListControl.StartAll", resourceCulture);
            }
        }
        
        internal static string TaskListControl_Stop {
            get {
                return ResourceManager.GetString("TaskListControl.Stop", resourceCulture);
            }
        }
        
        internal static string TaskListControl_StopAll {
            get {
                return ResourceManager.GetString("TaskListControl.StopAll", resourceCulture);
            }
        }
        
        internal static string TaskListControl_Title {
            get {
                return ResourceManager.GetString("TaskListControl.Title", resourceCulture);
            }
        }
        
        internal static string TaskListControl_Up {
            get {
                return ResourceManager.GetString("TaskListControl.Up", resourceCulture);
            }
        }
        
        internal static string TaskNode_AcceptanceState_0 {
            get {
                return ResourceManager.GetString("TaskNode.AcceptanceState.0", resourceCulture);
            }
        }
        
        internal static string TaskNode_AcceptanceState_1 {
            get {
                return ResourceManager.GetString("TaskNode.AcceptanceState.1", resourceCulture);
            }
        }
        
        internal static string TaskNode_AcceptanceState_2 {
            get {
                return ResourceManager.GetString("TaskNode.AcceptanceState.2", resourceCulture);
            }
        }
        
        internal static string TaskNode_AcceptanceState_3 {
            get {
                return ResourceManager.GetString("TaskNode.AcceptanceState.3", resourceCulture);
            }
        }
        
        internal static string TaskNode_History_0 {
            get {
                return ResourceManager.GetString("TaskNode.History.0", resourceCulture);
            }
        }
        
        internal static string TaskNode_History_1 {
            get {
                return ResourceManager.GetString("TaskNode.History.1", resourceCulture);
            }
        }
        
        internal static string TaskNode_History_2 {
            get {
                return ResourceManager.GetString("TaskNode.History.2", resourceCulture);
            }
        }
        
        internal static string TaskNode_History_3 {
            get {
                return ResourceManager.GetString("TaskNode.History.3", resourceCulture);
            }
        }
        
        internal static string TaskNode_History_4 {
            get {
                return ResourceManager.GetString("TaskNode.History.4", resourceCulture);
            }
        }
        
        internal static string TaskNode_History_5 {
            get {
                return ResourceManager.GetString("TaskNode.History.5", resourceCulture);
            }
        }
        
        internal static string TaskNode_Ownership_0 {
            get {
                return ResourceManager.GetString("TaskNode.Ownership.0", resourceCulture);
            }
        }
        
        internal static string TaskNode_Ownership_1 {
            get {
                return ResourceManager.GetString("TaskNode.Ownership.1", resourceCulture);
            }
        }
        
        internal static string TaskNode_Ownership_2 {
            get {
                return ResourceManager.GetString("TaskNode.Ownership.2", resourceCulture);
            }
        }
        
        internal static string TaskNode_State_1 {
            get {
                return ResourceManager.GetString("TaskNode.State.1", resourceCulture);
            }
        }
        
        internal static string TaskNode_State_2 {
            get {
                return ResourceManager.GetString("TaskNode.State.2", resourceCulture);
            }
        }
        
        internal static string TaskNode_State_3 {
            get {
                return ResourceManager.GetString("TaskNode.State.3", resourceCulture);
            }
        }
        
        internal static string TaskNode_State_4 {
            get {
                return ResourceManager.GetString("TaskNode.State.4", resourceCulture);
            }
        }
        
        internal static string TaskNode_Status_0 {
            get {
                return ResourceManager.GetString("TaskNode.Status.0", resourceCulture);
            }
        }
        
        internal static string TaskNode_Status_1 {
            get {
                return ResourceManager.GetString("TaskNode.Status.1", resourceCulture);
            }
        }
        
        internal static string TaskNode_Status_2 {
            get {
                return ResourceManager.GetString("TaskNode.Status.2", resourceCulture);
            }
        }
        
        internal static string TaskNode_Status_3 {
            get {
                return ResourceManager.GetString("TaskNode.Status.3", resourceCulture);
            }
        }
        
        internal static string TaskNode_Status_4 {
            get {
                return ResourceManager.GetString("TaskNode.Status.4", resourceCulture);
            }
        }
        
        internal static string TextViewer_CopyHex {
            get {
                return ResourceManager.GetString("TextViewer.CopyHex", resourceCulture);
            }
        }
        
        internal static string TextViewer_CopyText {
            get {
                return ResourceManager.GetString("TextViewer.CopyText", resourceCulture);
            }
        }
        
        internal static string TextViewerControl_Title {
            get {
                return ResourceManager.GetString("TextViewerControl.Title", resourceCulture);
            }
        }
        
        internal static string TextViewerControl_Title_FileSlack {
            get {
                return ResourceManager.GetString("TextViewerControl.Title.FileSlack", resourceCulture);
            }
        }
        
        internal static string Thumbnails_Completed {
            get {
                return ResourceManager.GetString("Thumbnails.Completed", resourceCulture);
            }
        }
        
        internal static string Thumbnails_NotCompleted {
            get {
                return ResourceManager.GetString("Thumbnails.NotCompleted", resourceCulture);
            }
        }
        
        internal static string Thumbnails_Status {
            get {
                return ResourceManager.GetString("Thumbnails.Status", resourceCulture);
            }
        }
        
        internal static string Thumbnails_Title {
            get {
                return ResourceManager.GetString("Thumbnails.Title", resourceCulture);
            }
        }
        
        internal static string TimePage_GroupBoxTitle {
            get {
                return ResourceManager.GetString("TimePage.GroupBoxTitle", resourceCulture);
            }
        }
        
        internal static string TimePage_RadioGreenwich {
            get {
                return ResourceManager.GetString("TimePage.RadioGreenwich", resourceCulture);
            }
        }
        
        internal static string TimePage_RadioLocal {
            get {
                return ResourceManager.GetString("TimePage.RadioLocal", resourceCulture);
            }
        }
        
        internal static string TimePage_Title {
            get {
                return ResourceManager.GetString("TimePage.Title", resourceCulture);
            }
        }
        
        internal static string TimeSettingsPage_groupBoxTimeSettings {
            get {
                return ResourceManager.GetString("TimeSettingsPage.groupBoxTimeSettings", resourceCulture);
            }
        }
        
        internal static string TimeSettingsPage_radioButtonGTM {
            get {
                return ResourceManager.GetString("TimeSettingsPage.radioButtonGTM", resourceCulture);
            }
        }
        
        internal static string TimeSettingsPage_radioButtonLocal {
            get {
                return ResourceManager.GetString("TimeSettingsPage.radioButtonLocal", resourceCulture);
            }
        }
        
        internal static string TimeSettingsPage_radioButtonPreferredTime {
            get {
                return ResourceManager.GetString("TimeSettingsPage.radioButtonPreferredTime", resourceCulture);
            }
        }
        
        internal static string TimeSettingsPage_Title {
            get {
                return ResourceManager.GetString("TimeSettingsPage.Title", resourceCulture);
            }
        }
        
        internal static string toolStripButtonAddBookmark {
            get {
                return ResourceManager.GetString("toolStripButtonAddBookmark", resourceCulture);
            }
        }
        
        internal static string toolStripButtonAddEvidence {
            get {
                return ResourceManager.GetString("toolStripButtonAddEvidence", resourceCulture);
            }
        }
        
        internal static string toolStripButtonAddEvidenceToolTip {
            get {
                return ResourceManager.GetString("toolStripButtonAddEvidenceToolTip", resourceCulture);
            }
        }
        
        internal static string toolStripButtonAddToSearch {
            get {
                return ResourceManager.GetString("toolStripButtonAddToSearch", resourceCulture);
            }
        }
        
        internal static string toolStripButtonBack {
            get {
                return ResourceManager.GetString("toolStripButtonBack", resourceCulture);
            }
        }
        
        internal static string toolStripButtonEnableLogging_False {
            get {
                return ResourceManager.GetString("toolStripButtonEnableLogging.False", resourceCulture);
            }
        }
        
        internal static string toolStripButtonEnableLogging_True {
            get {
                return ResourceManager.GetString("toolStripButtonEnableLogging.True", resourceCulture);
            }
        }
        
        internal static string toolStripButtonExport {
            get {
                return ResourceManager.GetString("toolStripButtonExport", resourceCulture);
            }
        }
        
        internal static string toolStripButtonExportChecked {
            get {
                return ResourceManager.GetString("toolStripButtonExportChecked", resourceCulture);
            }
        }
        
        internal static string toolStripButtonFEAddToSearch {
            get {
                return ResourceManager.GetString("toolStripButtonFEAddToSearch", resourceCulture);
            }
        }
        
        internal static string toolStripButtonFileViewer {
            get {
                return ResourceManager.GetString("toolStripButtonFileViewer", resourceCulture);
            }
        }
        
        internal static string toolStripButtonFileViewerToolTip {
            get {
                return ResourceManager.GetString("toolStripButtonFileViewerToolTip", resourceCulture);
            }
        }
        
        internal static string toolStripButtonForward {
            get {
                return ResourceManager.GetString("toolStripButtonForward", resourceCulture);
            }
        }
        
        internal static string toolStripButtonGenerateReport {
            get {
                return ResourceManager.GetString("toolStripButtonGenerateReport", resourceCulture);
            }
        }
        
        internal static string toolStripButtonHex {
            get {
                return ResourceManager.GetString("toolStripButtonHex", resourceCulture);
            }
        }
        
        internal static string toolStripButtonHexToolTip {
            get {
                return ResourceManager.GetString("toolStripButtonHexToolTip", resourceCulture);
            }
        }
        
        internal static string toolStripButtonIndexReport {
            get {
                return ResourceManager.GetString("toolStripButtonIndexReport", resourceCulture);
            }
        }
        
        internal static string toolStripButtonKeywordSearch {
            get {
                return ResourceManager.GetString("toolStripButtonKeywordSearch", resourceCulture);
            }
        }
        
        internal static string toolStripButtonKeywordSearchToolTip {
            get {
                return ResourceManager.GetString("toolStripButtonKeywordSearchToolTip", resourceCulture);
            }
        }
        
        internal static string toolStripButtonLevelUp {
            get {
                return ResourceManager.GetString("toolStripButtonLevelUp", resourceCulture);
            }
        }
        
        internal static string toolStripButtonLogHistory {
            get {
                return ResourceManager.GetString("toolStripButtonLogHistory", resourceCulture);
            }
        }
        
        internal static string toolStripButtonNewCase {
            get {
                return ResourceManager.GetString("toolStripButtonNewCase", resourceCulture);
            }
        }
        
        internal static string toolStripButtonNewCaseToolTip {
            get {
                return ResourceManager.GetString("toolStripButtonNewCaseToolTip", resourceCulture);
            }
        }
        
        internal static string toolStripButtonNewCreateForensicContainer {
            get {
                return ResourceManager.GetString("toolStripButtonNewCreateForensicContainer", resourceCulture);
            }
        }
        
        internal static string toolStripButtonNewTab {
            get {
                return ResourceManager.GetString("toolStripButtonNewTab", resourceCulture);
            }
        }
        
        internal static string toolStripButtonOpen {
            get {
                return ResourceManager.GetString("toolStripButtonOpen", resourceCulture);
            }
        }
        
        internal static string toolStripButtonOpenToolTip {
            get {
                return ResourceManager.GetString("toolStripButtonOpenToolTip", resourceCulture);
            }
        }
        
        internal static string toolStripButtonOptions {
            get {
                return ResourceManager.GetString("toolStripButtonOptions", resourceCulture);
            }
        }
        
        internal static string toolStripButtonRefresh {
            get {
                return ResourceManager.GetString("toolStripButtonRefresh", resourceCulture);
            }
        }
        
        internal static string toolStripButtonRefreshAll {
            get {
                return ResourceManager.GetString("toolStripButtonRefreshAll", resourceCulture);
            }
        }
        
        internal static string toolStripButtonRefreshToolTip {
            get {
                return ResourceManager.GetString("toolStripButtonRefreshToolTip", resourceCulture);
            }
        }
        
        internal static string toolStripButtonSave {
            get {
                return ResourceManager.GetString("toolStripButtonSave", resourceCulture);
            }
        }
        
        internal static string toolStripButtonSearchWizard {
            get {
                return ResourceManager.GetString("toolStripButtonSearchWizard", resourceCulture);
            }
        }
        
        internal static string toolStripButtonSearchWizardToolTip {
            get {
                return ResourceManager.GetString("toolStripButtonSearchWizardToolTip", resourceCulture);
            }
        }
        
        internal static string toolStripButtonStartCounting {
            get {
                return ResourceManager.GetString("toolStripButtonStartCounting", resourceCulture);
            }
        }
        
        internal static string toolStripButtonStartCountingToolTip {
            get {
                return ResourceManager.GetString("toolStripButtonStartCountingToolTip", resourceCulture);
            }
        }
        
        internal static string toolStripButtonText {
            get {
                return ResourceManager.GetString("toolStripButtonText", resourceCulture);
            }
        }
        
        internal static string toolStripButtonTextToolTip {
            get {
                return ResourceManager.GetString("toolStripButtonTextToolTip", resourceCulture);
            }
        }
        
        internal static string toolStripButtonTallevioSearch {
            get {
                return ResourceManager.GetString("toolStripButtonTallevioSearch", resourceCulture);
            }
        }
        
        internal static string toolStripHideEmptyFolders {
            get {
                return ResourceManager.GetString("toolStripHideEmptyFolders", resourceCulture);
            }
        }
        
        internal static string TrialWarningForm_buttonActivate {
            get {
                return ResourceManager.GetString("TrialWarningForm.buttonActivate", resourceCulture);
            }
        }
        
        internal static string TrialWarningForm_Cancel {
            get {
                return ResourceManager.GetString("TrialWarningForm.Cancel", resourceCulture);
            }
        }
        
        internal static string TrialWarningForm_Later {
            get {
                return ResourceManager.GetString("TrialWarningForm.Later", resourceCulture);
            }
        }
        
        internal static string TrialWarningForm_TrialWarningForm {
            get {
                return ResourceManager.GetString("TrialWarningForm.TrialWarningForm", resourceCulture);
            }
        }
        
        internal static string True {
            get {
                return ResourceManager.GetString("True", resourceCulture);
            }
        }
        
        internal static string TryAgain {
            get {
                return ResourceManager.GetString("TryAgain", resourceCulture);
            }
        }
        
        internal static string tsError {
            get {
                return ResourceManager.GetString("tsError", resourceCulture);
            }
        }
        
        internal static string tsFinished {
            get {
                return ResourceManager.GetString("tsFinished", resourceCulture);
            }
        }
        
        internal static string tsNotInitialized {
            get {
                return ResourceManager.GetString("tsNotInitialized", resourceCulture);
            }
        }
        
        internal static string tsPaused {
            get {
                return ResourceManager.GetString("tsPaused", resourceCulture);
            }
        }
        
        internal static string tsQueuedToRun {
            get {
                return ResourceManager.GetString("tsQueuedToRun", resourceCulture);
            }
        }
        
        internal static string tsReady {
            get {
                return ResourceManager.GetString("tsReady", resourceCulture);
            }
        }
        
        internal static string tsRunning {
            get {
                return ResourceManager.GetString("tsRunning", resourceCulture);
            }
        }
        
        internal static string tsStopped {
            get {
                return ResourceManager.GetString("tsStopped", resourceCulture);
            }
        }
        
        internal static string tsSuspended {
            get {
                return ResourceManager.GetString("tsSuspended", resourceCulture);
            }
        }
        
        internal static string TypesGroupNodeView_SortedFilesTitle {
            get {
                return ResourceManager.GetString("TypesGroupNodeView.SortedFilesTitle", resourceCulture);
            }
        }
        
        internal static string TypesTreeView_Title {
            get {
                return ResourceManager.GetString("TypesTreeView.Title", resourceCulture);
            }
        }
        
        internal static string TZ_GMTExtendedName {
            get {
                return ResourceManager.GetString("TZ.GMTExtendedName", resourceCulture);
            }
        }
        
        internal static string TZ_StandartLocalTime {
            get {
                return ResourceManager.GetString("TZ.StandartLocalTime", resourceCulture);
            }
        }
        
        internal static string UD_PropertySet {
            get {
                return ResourceManager.GetString("UD_PropertySet", resourceCulture);
            }
        }
        
        internal static string UncheckAll {
            get {
                return ResourceManager.GetString("UncheckAll", resourceCulture);
            }
        }
        
        internal static string UnCheckAllProperties {
            get {
                return ResourceManager.GetString("UnCheckAllProperties", resourceCulture);
            }
        }
        
        internal static string version {
            get {
                return ResourceManager.GetString("version", resourceCulture);
            }
        }
        
        internal static string Viewers_FirstPage {
            get {
                return ResourceManager.GetString("Viewers.FirstPage", resourceCulture);
            }
        }
        
        internal static string Viewers_FitWidth {
            get {
                return ResourceManager.GetString("Viewers.FitWidth", resourceCulture);
            }
        }
        
        internal static string Viewers_LastPage {
            get {
                return ResourceManager.GetString("Viewers.LastPage", resourceCulture);
            }
        }
        
        internal static string Viewers_NextPage {
            get {
                return ResourceManager.GetString("Viewers.NextPage", resourceCulture);
            }
        }
        
        internal static string Viewers_PdfPageNumber {
            get {
                return ResourceManager.GetString("Viewers.PdfPageNumber", resourceCulture);
            }
        }
        
        internal static string Viewers_PdfPageUpdate {
            get {
                return ResourceManager.GetString("Viewers.PdfPageUpdate", resourceCulture);
            }
        }
        
        internal static string Viewers_PrevPage {
            get {
                return ResourceManager.GetString("Viewers.PrevPage", resourceCulture);
            }
        }
        
        internal static string Viewers_ZoomIn {
            get {
                return ResourceManager.GetString("Viewers.ZoomIn", resourceCulture);
            }
        }
        
        internal static string Viewers_ZoomOut {
            get {
                return ResourceManager.GetString("Viewers.ZoomOut", resourceCulture);
            }
        }
        
        internal static string WaitingForm_AddEvidence {
            get {
                return ResourceManager.GetString("WaitingForm.AddEvidence", resourceCulture);
            }
        }
        
        internal static string WaitingForm_CaseClose {
            get {
                return ResourceManager.GetString("WaitingForm.CaseClose", resourceCulture);
            }
        }
        
        internal static string WaitingForm_CaseCopy {
            get {
                return ResourceManager.GetString("WaitingForm.CaseCopy", resourceCulture);
            }
        }
        
        internal static string WaitingForm_CaseOpen {
            get {
                return ResourceManager.GetString("WaitingForm.CaseOpen", resourceCulture);
            }
        }
        
        internal static string WaitingForm_CaseUpdate {
            get {
                return ResourceManager.GetString("WaitingForm.CaseUpdate", resourceCulture);
            }
        }
        
        internal static string WaitingForm_ClearSorting {
            get {
                return ResourceManager.GetString("WaitingForm.ClearSorting", resourceCulture);
            }
        }
        
        internal static string WaitingForm_ClearSortingTitle {
            get {
                return ResourceManager.GetString("WaitingForm.ClearSortingTitle", resourceCulture);
            }
        }
        
        internal static string WaitingForm_CloseApp {
            get {
                return ResourceManager.GetString("WaitingForm.CloseApp", resourceCulture);
            }
        }
        
        internal static string WaitingForm_CreateAttachments {
            get {
                return ResourceManager.GetString("WaitingForm.CreateAttachments", resourceCulture);
            }
        }
        
        internal static string WaitingForm_ExportInfo {
            get {
                return ResourceManager.GetString("WaitingForm.ExportInfo", resourceCulture);
            }
        }
        
        internal static string WaitingForm_Message {
            get {
                return ResourceManager.GetString("WaitingForm.Message", resourceCulture);
            }
        }
        
        internal static string WaitingForm_ReloadEvidence {
            get {
                return ResourceManager.GetString("WaitingForm.ReloadEvidence", resourceCulture);
            }
        }
        
        internal static string WaitingForm_Title {
            get {
                return ResourceManager.GetString("WaitingForm.Title", resourceCulture);
            }
        }
        
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        internal static string WelcomeForm_addEvidenceDescriptionLabel {
            get {
                return ResourceManager.GetString("WelcomeForm.addEvidenceDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string WelcomeForm_addEvidenceLabel {
            get {
                return ResourceManager.GetString("WelcomeForm.addEvidenceLabel", resourceCulture);
            }
        }
        
        internal static string WelcomeForm_createCaseHeaderDescriptionLabel {
            get {
                return ResourceManager.GetString("WelcomeForm.createCaseHeaderDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string WelcomeForm_createCaseHeaderLabel {
            get {
                return ResourceManager.GetString("WelcomeForm.createCaseHeaderLabel", resourceCulture);
            }
        }
        
        internal static string WelcomeForm_exportHeaderDescriptionLabel {
            get {
                return ResourceManager.GetString("WelcomeForm.exportHeaderDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string WelcomeForm_exportHeaderLabel {
            get {
                return ResourceManager.GetString("WelcomeForm.exportHeaderLabel", resourceCulture);
            }
        }
        
        internal static string WelcomeForm_openCaseHeaderDescriptionLabel {
            get {
                return ResourceManager.GetString("WelcomeForm.openCaseHeaderDescriptionLabel", resourceCulture);
            }
        }
        
        internal static string WelcomeForm_openCaseHeaderLabel {
            get {
                return ResourceManager.GetString("WelcomeForm.openCaseHeaderLabel", resourceCulture);
            }
        }
        
        internal static string WelcomePage_checkBoxDoNotShow {
            get {
                return ResourceManager.GetString("WelcomePage.checkBoxDoNotShow", resourceCulture);
            }
        }
        
        internal static string WelcomePage_Header {
            get {
                return ResourceManager.GetString("WelcomePage.Header", resourceCulture);
            }
        }
        
        internal static string WelcomePage_labelGettingStarted {
            get {
                return ResourceManager.GetString("WelcomePage.labelGettingStarted", resourceCulture);
            }
        }
        
        internal static string WelcomePage_labelGettingStarted_Professional {
            get {
                return ResourceManager.GetString("WelcomePage.labelGettingStarted.Professional", resourceCulture);
            }
        }
        
        internal static string WelcomePage_labelRecentCases {
            get {
                return ResourceManager.GetString("WelcomePage.labelRecentCases", resourceCulture);
            }
        }
        
        internal static string WelcomePage_labelStart {
            get {
                return ResourceManager.GetString("WelcomePage.labelStart", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbAdditionalText {
            get {
                return ResourceManager.GetString("WelcomePage.lbAdditionalText", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbGettingStarted {
            get {
                return ResourceManager.GetString("WelcomePage.lbGettingStarted", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbGettingStarted_Professional {
            get {
                return ResourceManager.GetString("WelcomePage.lbGettingStarted.Professional", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbMainText {
            get {
                return ResourceManager.GetString("WelcomePage.lbMainText", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbMainText_Professional {
            get {
                return ResourceManager.GetString("WelcomePage.lbMainText.Professional", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbNistText {
            get {
                return ResourceManager.GetString("WelcomePage.lbNistText", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbNistText_Professional {
            get {
                return ResourceManager.GetString("WelcomePage.lbNistText.Professional", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbWarningNist {
            get {
                return ResourceManager.GetString("WelcomePage.lbWarningNist", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbWarningTallevio {
            get {
                return ResourceManager.GetString("WelcomePage.lbWarningTallevio", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbWelcome {
            get {
                return ResourceManager.GetString("WelcomePage.lbWelcome", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbWelcome_Professional {
            get {
                return ResourceManager.GetString("WelcomePage.lbWelcome.Professional", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbTallevioText {
            get {
                return ResourceManager.GetString("WelcomePage.lbTallevioText", resourceCulture);
            }
        }
        
        internal static string WelcomePage_linkLabelHelp {
            get {
                return ResourceManager.GetString("WelcomePage.linkLabelHelp", resourceCulture);
            }
        }
        
        internal static string WelcomePage_linkLabelNew {
            get {
                return ResourceManager.GetString("WelcomePage.linkLabelNew", resourceCulture);
            }
        }
        
        internal static string WelcomePage_linkLabelOpenCase {
            get {
                return ResourceManager.GetString("WelcomePage.linkLabelOpenCase", resourceCulture);
            }
        }
        
        internal static string WelcomePage_linkLabelOptions {
            get {
                return ResourceManager.GetString("WelcomePage.linkLabelOptions", resourceCulture);
            }
        }
        
        internal static string WelcomePage_linkLabelRegister {
            get {
                return ResourceManager.GetString("WelcomePage.linkLabelRegister", resourceCulture);
            }
        }
        
        internal static string WelcomePage_llbNistLink {
            get {
                return ResourceManager.GetString("WelcomePage.llbNistLink", resourceCulture);
            }
        }
        
        internal static string WelcomePage_llbStartSearch {
            get {
                return ResourceManager.GetString("WelcomePage.llbStartSearch", resourceCulture);
            }
        }
        
        internal static string WelcomePage_llbTallevioLink {
            get {
                return ResourceManager.GetString("WelcomePage.llbTallevioLink", resourceCulture);
            }
        }
        
        internal static string TallevioColumn_columnFileName {
            get {
                return ResourceManager.GetString("TallevioColumn.columnFileName", resourceCulture);
            }
        }
        
        internal static string TallevioColumn_columnMd5 {
            get {
                return ResourceManager.GetString("TallevioColumn.columnMd5", resourceCulture);
            }
        }
        
        internal static string TallevioColumn_columnProductName {
            get {
                return ResourceManager.GetString("TallevioColumn.columnProductName", resourceCulture);
            }
        }
        
        internal static string TallevioColumn_columnSHA1 {
            get {
                return ResourceManager.GetString("TallevioColumn.columnSHA1", resourceCulture);
            }
        }
        
        internal static string TallevioColumn_columnSize {
            get {
                return ResourceManager.GetString("TallevioColumn.columnSize", resourceCulture);
            }
        }
        
        internal static string TallevioPropertiesForm_columnDescription {
            get {
                return ResourceManager.GetString("TallevioPropertiesForm.columnDescription", resourceCulture);
            }
        }
        
        internal static string TallevioPropertiesForm_columnFileName {
            get {
                return ResourceManager.GetString("TallevioPropertiesForm.columnFileName", resourceCulture);
            }
        }
        
        internal static string TallevioPropertiesForm_columnHomepage {
            get {
                return ResourceManager.GetString("TallevioPropertiesForm.columnHomepage", resourceCulture);
            }
        }
        
        internal static string TallevioPropertiesForm_columnManufacturer {
            get {
                return ResourceManager.GetString("TallevioPropertiesForm.columnManufacturer", resourceCulture);
            }
        }
        
        internal static string TallevioPropertiesForm_columnName {
            get {
                return ResourceManager.GetString("TallevioPropertiesForm.columnName", resourceCulture);
            }
        }
        
        internal static string TallevioPropertiesForm_columnSystem {
            get {
                return ResourceManager.GetString("TallevioPropertiesForm.columnSystem", resourceCulture);
            }
        }
        
        internal static string TallevioPropertiesForm_columnVersion {
            get {
                return ResourceManager.GetString("TallevioPropertiesForm.columnVersion", resourceCulture);
            }
        }
        
        internal static string TallevioPropertiesForm_Title {
            get {
                return ResourceManager.GetString("TallevioPropertiesForm.Title", resourceCulture);
            }
        }
    }
}
