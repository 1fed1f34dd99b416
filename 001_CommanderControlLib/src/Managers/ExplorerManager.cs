using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.ToolBarButtonsObjects;
using CommanderControlLib.Views;
using CommanderControlLib.Wizards.NewWizard.FileSortingWizard;
using P2CModel.Model;
using P2CModel.Nodes.Storage.Chat;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Helpers;
using UtilsLib.Generic;

namespace CommanderControlLib.Managers
{
    /// <summary>
    /// The application's event bus: commands, controls and views call an OnXxx method, and the
    /// matching event reaches the main window and the event processors that subscribe to it.
    /// Handlers run on the caller's thread.
    /// </summary>
    public class ExplorerManager
    {
        #region Case, application and navigation

        public event ProcessExceptionDelegate ProcessException;
        public event CaseDelegate ActiveCaseChangedGUI;
        public event CaseDelegate ActiveCaseClosingGUI;
        public event CaseDelegate CaseDataChangedGUI;
        public event AddNewCaseDelegate AddNewCase;
        public event AddNewEvidenceDelegate AddNewEvidence;
        public event ForensicContainerCreateDelegate ForensicContainerCreate;
        public event CheckCasePermissionsDelegate SaveCaseAs;
        public event OpenCaseByPathDelegate OpenCaseByPath;
        public event ReloadEvidenceDelegate ReloadEvidence;
        public event MountPointCheckChangedDelegate MountPointCheckChangedGUI;
        public event ApplicationMenuCommandClickDelegate ApplicationMenuCommandClick;
        public event HashesActionClickDelegate HashesActionClick;
        public event CloseApplicationDelegate CloseApplication;
        public event EventHandler Closing;
        public event SetPassiveModeDelegate SetPassiveMode;
        public event ProcessPipeArgumentsDelegate PipeProcessArguments;
        public event RegisterSuccessDelegate RegisterSuccess;
        public event RegisterHotKeyDelegate RegisterHotKey;
        public event HotKeyPressedDelegate HotKeyPressed;
        public event NavigateToOtherCaseDelegate NavigateToOtherCase;
        public event OpenURLWithFlagDelegate OpenURL;
        public event GetNodeURLDelegate GetNodeURL;
        public event UpdateNavigateButtonsDelegate UpdateNavigateButtons;
        public event EventHandler BackCommandClick;
        public event EventHandler ForwardCommandClick;
        public event RefreshDelegate RefreshCommandClick;
        public event RefreshDelegate RefreshAllCommandClick;
        public event EnableRefreshDelegate EnableRefresh;
        public event TabCommandDelegate AddNewTabCommand;
        public event TabCommandDelegate OpenedTabsCommand;
        public event TabCommandDelegate CloseAllTabsCommand;
        public event ViewTabsEnableDelegate ViewTabsEnable;
        public event RestoreLayoutDelegate RestoreLayout;
        public event BaseContainerNode.ReadNextFailedDelegate ReadNextFailed;
        public event TaskDelegate TaskSelected;
        public event OpenIndexReportDelegate OpenIndexReport;
        public event CloseIndexReportDelegate CloseIndexReport;
        public event GenerateReportDelegate GenerateReportEvent;
        public event DeleteAllBookmarkEventDelegate DeleteAllBookmarkEvent;
        public event SortedFilesSearchDelegate SortedFilesSearchEvent;
        public event DefaultEventDelegate PrintMessages;
        public event DefaultEventDelegate CreateListing;
        public event DefaultEventDelegate CreateListingAttach;
        public event CheckIsHideEmptyFoldersDelegate CheckIsHideEmptyFolders;
        public event BranchTreeDelegate BranchTree;

        #endregion

        #region Selection, documents and viewers

        public event INodeDelegate NodeSelected;
        public event INodeDelegate NodeSoftSelected;
        public event NodeGroupDelegate NodeGroupSelected;
        public event INodeDelegate IndexResultNodeSelected;
        public event INodeDelegate ThumbnailDoubleClicked;
        public event INodeDelegate ActiveDocumentChanged;
        public event DockContentChangedDelegate DockContentChanged;
        public event ActiveTreeViewChangedDelegate ActiveTreeViewChanged;
        public event SetContentToFocusDelegate SetContentToFocus;
        public event OpenViewLockDelegate OpenViewLock;
        public event NodeNavigationFinishedDelegate ProcessNodeParameters;
        public event ViewerCheckedStateChangedDelegate ViewerCheckedStateChanged;
        // The main window reports each viewer panel it shows or hides, for the viewer buttons.
        public event ViewerShownChangedDelegate ViewerShownChanged;
        public event ViewerChatRTFCheckedStateChangedDelegate ViewerChatRTFCheckedStateChanged;
        public event ViewerFocusChangeDelegate ViewerFocusChange;
        public event ViewerTextChangeDelegate ViewerTextChange;
        public event ViewerItemSelectedDelegate ViewerItemSelected;
        public event ViewerClickDelegate ViewerCopyClick;
        public event ViewerClickDelegate ViewerSelectAllClick;
        public event ViewerClickDelegate ViewerAddBookmarsData;
        public event ShowPropertiesDelegate ShowProperties;
        public event PropertiesSelectExifItemDelegate PropertiesSelectExifItem;
        public event ShowHexViewerDelegate ShowHexViewer;
        public event ShowTextInBinaryDelegate ShowTextInBinary;
        public event ShowFileViewerDelegate ShowFileViewer;
        public event ShowMailContentDelegate ShowMailContent;
        public event ParseMailContentParametersDelegate ParseMailContentParameters;
        public event ShowChatRTFDelegate ShowChatRTF;
        public event SelectChatMessageDelegate SelectChatMessage;
        public event AddThumbnailDelegate AddThumbnail;
        public event HideThumbnailsDelegate HideThumbnails;
        public event ShowNotAvailableThumbnailsDelegate ShowNotAvailableThumbnails;

        #endregion

        #region Search, indexing and export

        public event RunSearchWizardDelegate SearchWizard;
        public event OpenSearchDelegate OpenSearch;
        public event OpenSearchDelegate OpenKeywordSearch;
        public event StartSearchDelegate StartSearch;
        public event StartIndexingDelegate StartIndexing;
        public event StartIndexingNodesDelegate StartIndexingNodes;
        public event ExportDataDelegate ExportData;
        public event ExportAllAttachmentsDelegate ExportAllAttachments;
        public event ExportSearchResultsDelegate ExportSearchResults;

        // The ribbon's search, index, export, counting and skip list buttons: the main window does
        // the work and reports whether the current selection allows it.
        public event EventHandler StartSearchClick;
        public event EventHandler StartKeywordSearchClick;
        public event EventHandler SearchWizardClick;
        public event EventHandler IndexingClick;
        public event EventHandler ExportClick;
        public event EventHandler ExportCheckedClick;
        public event EventHandler StartCountingClick;
        public event EventHandler SkipListClick;
        public event EnableCommandDelegate SearchEnable;
        public event EnableCommandDelegate KeywordSearchEnable;
        public event EnableCommandDelegate IndexingEnable;
        public event EnableCommandDelegate ExportCheckedEnable;

        #endregion

        public void OnProcessException(Exception ex)
        {
            ProcessExceptionDelegate handler = ProcessException;
            if (handler != null)
                handler(ex);
            else
                System.Diagnostics.Trace.WriteLine(ex);
        }

        public void OnActiveCaseChangedGUI(Case _case) { CaseDelegate h = ActiveCaseChangedGUI; if (h != null) h(_case); }

        public void OnActiveCaseClosingGUI(Case _case) { CaseDelegate h = ActiveCaseClosingGUI; if (h != null) h(_case); }

        public void OnCaseDataChangedGUI(Case _case) { CaseDelegate h = CaseDataChangedGUI; if (h != null) h(_case); }

        /// <summary>
        /// True when a subscriber created the case; false when it was cancelled or nobody listens.
        /// </summary>
        public bool OnAddNewCase() { AddNewCaseDelegate h = AddNewCase; return h != null && h(); }

        public bool OnAddNewEvidence() { AddNewEvidenceDelegate h = AddNewEvidence; return h != null && h(); }

        public void OnForensicContainerCreate() { ForensicContainerCreateDelegate h = ForensicContainerCreate; if (h != null) h(); }

        /// <summary>
        /// Asks the main window whether the active case may be changed; the answer is the flag the
        /// subscriber sets, false when nobody listens.
        /// </summary>
        public bool OnSaveCaseAs()
        {
            ObjectRef<bool> result = new ObjectRef<bool>(false);
            CheckCasePermissionsDelegate h = SaveCaseAs;
            if (h != null)
                h(result);
            return result.Value;
        }

        public void OnOpenCaseByPath(string casePath) { OpenCaseByPathDelegate h = OpenCaseByPath; if (h != null) h(casePath); }

        public void OnReloadEvidence(string url) { ReloadEvidenceDelegate h = ReloadEvidence; if (h != null) h(url); }

        public void OnMountPointCheckChangedGUI() { MountPointCheckChangedDelegate h = MountPointCheckChangedGUI; if (h != null) h(); }

        public void OnApplicationMenuCommandClick(CaseAction caseAction) { ApplicationMenuCommandClickDelegate h = ApplicationMenuCommandClick; if (h != null) h(caseAction); }

        public void OnHashesActionClick(HashesAction hashesAction) { HashesActionClickDelegate h = HashesActionClick; if (h != null) h(hashesAction); }

        public void OnCloseApplication() { CloseApplicationDelegate h = CloseApplication; if (h != null) h(); }

        public void OnClosing() { EventHandler h = Closing; if (h != null) h(this, EventArgs.Empty); }

        /// <summary>
        /// Returns the previous passive state reported by the subscriber (false when nobody
        /// listens).
        /// </summary>
        public bool OnSetPassiveMode(bool isPassive) { SetPassiveModeDelegate h = SetPassiveMode; return h != null && h(isPassive); }

        public void OnPipeArguments(string commandLine) { ProcessPipeArgumentsDelegate h = PipeProcessArguments; if (h != null) h(commandLine); }

        public void OnRegisterSuccess() { RegisterSuccessDelegate h = RegisterSuccess; if (h != null) h(); }

        public void OnRegisterHotKey(Keys pressedKey, HotKeyCommandDelegate command) { RegisterHotKeyDelegate h = RegisterHotKey; if (h != null) h(pressedKey, command); }

        public void OnHotKeyPressed(Keys pressedKey, Keys modifierKeys) { HotKeyPressedDelegate h = HotKeyPressed; if (h != null) h(pressedKey, modifierKeys); }

        public void OnNavigateToOtherCase(string url, ObjectRef<bool> processed) { NavigateToOtherCaseDelegate h = NavigateToOtherCase; if (h != null) h(url, processed); }

        public void OnOpenURL(string url, bool inNewWindow) { OpenURLWithFlagDelegate h = OpenURL; if (h != null) h(url, inNewWindow); }

        public void OnGetNodeURL(INode node, ObjectRef<string> url) { GetNodeURLDelegate h = GetNodeURL; if (h != null) h(node, url); }

        public void OnUpdateNavigateButtons(DocumentContainer doc) { UpdateNavigateButtonsDelegate h = UpdateNavigateButtons; if (h != null) h(doc); }

        public void OnBackCommandClick(object sender, EventArgs e) { EventHandler h = BackCommandClick; if (h != null) h(sender, e); }

        public void OnForwardCommandClick(object sender, EventArgs e) { EventHandler h = ForwardCommandClick; if (h != null) h(sender, e); }

        public void OnRefreshCommandClick(object sender, EventArgs e) { RefreshDelegate h = RefreshCommandClick; if (h != null) h(sender, e); }

        public void OnRefreshAllCommandClick(object sender, EventArgs e) { RefreshDelegate h = RefreshAllCommandClick; if (h != null) h(sender, e); }

        public void OnEnableRefresh(bool enable) { EnableRefreshDelegate h = EnableRefresh; if (h != null) h(enable); }

        public void OnAddNewTabCommand(object sender, EventArgs e) { TabCommandDelegate h = AddNewTabCommand; if (h != null) h(sender, e); }

        public void OnOpenedTabsCommand(object sender, EventArgs e) { TabCommandDelegate h = OpenedTabsCommand; if (h != null) h(sender, e); }

        public void OnCloseAllTabsCommand(object sender, EventArgs e) { TabCommandDelegate h = CloseAllTabsCommand; if (h != null) h(sender, e); }

        public void OnViewTabsEnable(bool enable) { ViewTabsEnableDelegate h = ViewTabsEnable; if (h != null) h(enable); }

        public void OnRestoreLayout(object sender, EventArgs e) { RestoreLayoutDelegate h = RestoreLayout; if (h != null) h(sender, e); }

        public void OnReadNextFailed(int skippedItems) { BaseContainerNode.ReadNextFailedDelegate h = ReadNextFailed; if (h != null) h(skippedItems); }

        public void OnTaskSelected(ITask task) { TaskDelegate h = TaskSelected; if (h != null) h(task); }

        public void OnOpenIndexReport() { OpenIndexReportDelegate h = OpenIndexReport; if (h != null) h(); }

        public void OnCloseIndexReport() { CloseIndexReportDelegate h = CloseIndexReport; if (h != null) h(); }

        public void OnGenerateReport(object sender, EventArgs e) { GenerateReportDelegate h = GenerateReportEvent; if (h != null) h(sender, e); }

        public void OnDeleteAllBookmark(object sender, EventArgs e) { DeleteAllBookmarkEventDelegate h = DeleteAllBookmarkEvent; if (h != null) h(sender, e); }

        public void OnSortedFilesSearch(object sender, EventArgs e) { SortedFilesSearchDelegate h = SortedFilesSearchEvent; if (h != null) h(sender, e); }

        public void OnPrint(object sender, EventArgs e) { DefaultEventDelegate h = PrintMessages; if (h != null) h(sender, e); }

        public void OnCreateListing(object sender, EventArgs e) { DefaultEventDelegate h = CreateListing; if (h != null) h(sender, e); }

        public void OnCreateListingAttach(object sender, EventArgs e) { DefaultEventDelegate h = CreateListingAttach; if (h != null) h(sender, e); }

        public void OnCheckIsHideEmptyFolders(ObjectRef<bool> isHideEmptyFolders) { CheckIsHideEmptyFoldersDelegate h = CheckIsHideEmptyFolders; if (h != null) h(isHideEmptyFolders); }

        public void OnBranchTree(INode node, int id, int parentId) { BranchTreeDelegate h = BranchTree; if (h != null) h(node, id, parentId); }

        public void OnNodeSelected(INode node) { INodeDelegate h = NodeSelected; if (h != null) h(node); }

        public void OnNodeSoftSelected(INode node) { INodeDelegate h = NodeSoftSelected; if (h != null) h(node); }

        public void OnNodeGroupSelected(IMultiSelectProvider nodes) { NodeGroupDelegate h = NodeGroupSelected; if (h != null) h(nodes); }

        public void OnIndexResultNodeSelected(INode node) { INodeDelegate h = IndexResultNodeSelected; if (h != null) h(node); }

        public void OnThumbnailDoubleClicked(INode node) { INodeDelegate h = ThumbnailDoubleClicked; if (h != null) h(node); }

        public void OnActiveDocumentChanged(INode node) { INodeDelegate h = ActiveDocumentChanged; if (h != null) h(node); }

        public void OnDockContentChanged(IDocumentContent content) { DockContentChangedDelegate h = DockContentChanged; if (h != null) h(content); }

        public void OnActiveTreeViewChanged(ITreeControl treeControl) { ActiveTreeViewChangedDelegate h = ActiveTreeViewChanged; if (h != null) h(treeControl); }

        public void OnSetContentToFocus(IDocumentContent content) { SetContentToFocusDelegate h = SetContentToFocus; if (h != null) h(content); }

        public void OnOpenViewLock(bool enable) { OpenViewLockDelegate h = OpenViewLock; if (h != null) h(enable); }

        public void OnProcessNodeParameters(object sender, INode node, Dictionary<string, string> parameters) { NodeNavigationFinishedDelegate h = ProcessNodeParameters; if (h != null) h(sender, node, parameters); }

        public void OnViewerCheckedStateChanged(SelectViewer viewer) { ViewerCheckedStateChangedDelegate h = ViewerCheckedStateChanged; if (h != null) h(viewer); }

        public void OnViewerShownChanged(SelectViewer viewer, bool shown) { ViewerShownChangedDelegate h = ViewerShownChanged; if (h != null) h(viewer, shown); }

        public void OnViewerChatRTFCheckedStateChanged(INodeCollection nodes, INode parentNode) { ViewerChatRTFCheckedStateChangedDelegate h = ViewerChatRTFCheckedStateChanged; if (h != null) h(nodes, parentNode); }

        public void OnViewerFocusChange(SelectViewerMenu viewerType, bool isFocused, object obj) { ViewerFocusChangeDelegate h = ViewerFocusChange; if (h != null) h(viewerType, isFocused, obj); }

        public void OnViewerTextChange(SelectViewerMenu viewerType, bool isEnabel) { ViewerTextChangeDelegate h = ViewerTextChange; if (h != null) h(viewerType, isEnabel); }

        public void OnViewerItemSelected(SelectViewerMenu viewerType, int countItemSelected) { ViewerItemSelectedDelegate h = ViewerItemSelected; if (h != null) h(viewerType, countItemSelected); }

        public void OnViewerCopyClick(object sender, EventArgs e) { ViewerClickDelegate h = ViewerCopyClick; if (h != null) h(sender, e); }

        public void OnViewerSelectAllClick(object sender, EventArgs e) { ViewerClickDelegate h = ViewerSelectAllClick; if (h != null) h(sender, e); }

        public void OnViewerAddBookmarsData(object sender, EventArgs e) { ViewerClickDelegate h = ViewerAddBookmarsData; if (h != null) h(sender, e); }

        public void OnShowProperties(object toShow) { ShowPropertiesDelegate h = ShowProperties; if (h != null) h(toShow); }

        public void OnPropertiesSelectExifItem(string category, string property) { PropertiesSelectExifItemDelegate h = PropertiesSelectExifItem; if (h != null) h(category, property); }

        public void OnShowHexViewer(INode node, long start, long len) { ShowHexViewerDelegate h = ShowHexViewer; if (h != null) h(node, start, len); }

        public void OnShowTextInBinary(INode node, string encoding, long start, long len) { ShowTextInBinaryDelegate h = ShowTextInBinary; if (h != null) h(node, encoding, start, len); }

        public void OnShowFileViewer(INode node) { ShowFileViewerDelegate h = ShowFileViewer; if (h != null) h(node); }

        public void OnShowMailContent(object sender, NEMX_MessageNode messageNode) { ShowMailContentDelegate h = ShowMailContent; if (h != null) h(sender, messageNode); }

        public void OnParseMailContentParameters(NEMX_MessageNode node, Dictionary<string, string> parameters) { ParseMailContentParametersDelegate h = ParseMailContentParameters; if (h != null) h(node, parameters); }

        public void OnShowChatRTF(INodeCollection nodes, INode parent) { ShowChatRTFDelegate h = ShowChatRTF; if (h != null) h(nodes, parent); }

        public void OnSelectChatMessage(IChatMessageNode chatNode, Dictionary<string, string> parameters) { SelectChatMessageDelegate h = SelectChatMessage; if (h != null) h(chatNode, parameters); }

        public void OnAddThumbnail(IDetectingNode node) { AddThumbnailDelegate h = AddThumbnail; if (h != null) h(node); }

        public void OnHideThumbnails() { HideThumbnailsDelegate h = HideThumbnails; if (h != null) h(); }

        public void OnShowNotAvailableThumbnails() { ShowNotAvailableThumbnailsDelegate h = ShowNotAvailableThumbnails; if (h != null) h(); }

        /// <summary>
        /// True when the search wizard ran to its end; false when cancelled or nobody listens.
        /// </summary>
        public bool OnSearchWizard(INode node) { RunSearchWizardDelegate h = SearchWizard; return h != null && h(node); }

        public void OnOpenSearch(INode node) { OnOpenSearch(node == null ? new INodeCollection() : new INodeCollection(node)); }

        public void OnOpenSearch(INodeCollection nodes) { OpenSearchDelegate h = OpenSearch; if (h != null) h(nodes); }

        public void OnOpenKeywordSearch(INode node) { OnOpenKeywordSearch(node == null ? new INodeCollection() : new INodeCollection(node)); }

        public void OnOpenKeywordSearch(INodeCollection nodes) { OpenSearchDelegate h = OpenKeywordSearch; if (h != null) h(nodes); }

        public void OnStartSearch(INode node, SearchInfo info) { StartSearchDelegate h = StartSearch; if (h != null) h(node, info); }

        public void OnStartIndexing(INodeCollection nodes, P2CModel.Tasks.Storage.IndexTask.IndexingOptions options) { StartIndexingDelegate h = StartIndexing; if (h != null) h(nodes, options); }

        public void OnStartIndexingNodes(FileSortingWizardOptions options) { StartIndexingNodesDelegate h = StartIndexingNodes; if (h != null) h(options); }

        /// <summary>
        /// Exports one node with everything under it.
        /// </summary>
        public void OnExportData(INode node) { OnExportData(node, null); }

        /// <summary>
        /// Exports nodesToExport under parentNode; with both null the export starts from the
        /// checked items of the case.
        /// </summary>
        public void OnExportData(INode parentNode, INodeCollection nodesToExport) { ExportDataDelegate h = ExportData; if (h != null) h(parentNode, nodesToExport); }

        public void OnExportAllAttachments(INode parentNode) { ExportAllAttachmentsDelegate h = ExportAllAttachments; if (h != null) h(parentNode); }

        public void OnExportSearchResults(IEnumerable<SearchResultData> results) { ExportSearchResultsDelegate h = ExportSearchResults; if (h != null) h(results); }

        public void OnStartSearchClick(object sender, EventArgs e) { EventHandler h = StartSearchClick; if (h != null) h(sender, e); }

        public void OnStartKeywordSearchClick(object sender, EventArgs e) { EventHandler h = StartKeywordSearchClick; if (h != null) h(sender, e); }

        public void OnSearchWizardClick(object sender, EventArgs e) { EventHandler h = SearchWizardClick; if (h != null) h(sender, e); }

        public void OnIndexingClick(object sender, EventArgs e) { EventHandler h = IndexingClick; if (h != null) h(sender, e); }

        public void OnExportClick(object sender, EventArgs e) { EventHandler h = ExportClick; if (h != null) h(sender, e); }

        public void OnExportCheckedClick(object sender, EventArgs e) { EventHandler h = ExportCheckedClick; if (h != null) h(sender, e); }

        public void OnStartCountingClick(object sender, EventArgs e) { EventHandler h = StartCountingClick; if (h != null) h(sender, e); }

        public void OnSkipListClick(object sender, EventArgs e) { EventHandler h = SkipListClick; if (h != null) h(sender, e); }

        public void OnSearchEnable(bool enable) { EnableCommandDelegate h = SearchEnable; if (h != null) h(enable); }

        public void OnKeywordSearchEnable(bool enable) { EnableCommandDelegate h = KeywordSearchEnable; if (h != null) h(enable); }

        public void OnIndexingEnable(bool enable) { EnableCommandDelegate h = IndexingEnable; if (h != null) h(enable); }

        public void OnExportCheckedEnable(bool enable) { EnableCommandDelegate h = ExportCheckedEnable; if (h != null) h(enable); }
    }
}
