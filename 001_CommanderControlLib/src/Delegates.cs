/*
 * Declares global delegate types that the application's controls, views and forms use as event and
 * callback signatures; they sit outside any namespace, so no using directive is needed to name
 * them. Most return void and carry nodes, node collections, viewer kinds, URLs or plain flags.
 * Several return void but take an ObjectRef<T> argument (url, flag, processed, result,
 * isHideEmptyFolders) in place of a return value. A few return bool directly. The (object sender,
 * EventArgs e) ones have the shape of System.EventHandler but are separate types.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.ToolBarButtonsObjects;
using CommanderControlLib.Views;
using CommanderControlLib.Wizards.NewWizard.FileSortingWizard;
using DevExpress.XtraBars;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.Chat;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
using P2CModel.Tasks.Helpers;
using UtilsLib.Generic;

public delegate void EnableRefreshDelegate(bool enable);

public delegate void EnableCommandDelegate(bool enable);

public delegate void EncodingListChangedDelegate();

public delegate void ExportAllAttachmentsDelegate(INode parentNode);

public delegate void ExportDataBookmarksDelegate(INodeCollection nodesToExport);

public delegate void ExportDataDelegate(INode parentNode, INodeCollection nodesToExport);

public delegate void ExportSearchResultsDelegate(IEnumerable<SearchResultData> results);

public delegate void FileAdvancedPropertiesDetectedDelegate(StorageFileNode associatedNode);

/// <summary>
/// Same shape as System.EventHandler but a distinct type: a method group converts to either, yet a
/// variable of one cannot be assigned to the other. The same holds for RefreshDelegate,
/// RestoreLayoutDelegate, TabCommandDelegate and the other sender/EventArgs delegates here.
/// </summary>
public delegate void GenerateReportDelegate(object sender, EventArgs e);

/// <summary>
/// Void, so the URL comes back through the ObjectRef&lt;string&gt; argument rather than a return
/// value; INodeRefFlagDelegate and NavigateToOtherCaseDelegate do the same with
/// ObjectRef&lt;bool&gt;.
/// </summary>
public delegate void GetNodeURLDelegate(INode node, ObjectRef<string> url);

public delegate void GridViewScrollBarValueChangedDelegate(INode node);

public delegate void HashesActionClickDelegate(HashesAction hashesAction);

public delegate void HideMailContentDelegate(NEMX_MessageNode messageNode);

public delegate void HideTextRTFDelegate();

public delegate void HideThumbnailsDelegate();

public delegate void HotKeyCommandDelegate();

/// <summary>
/// Key and modifiers come as separate Keys values; Keys is a flags enum, so modifierKeys may hold
/// several bits at once, e.g. Control | Shift.
/// </summary>
public delegate void HotKeyPressedDelegate(Keys pressedKey, Keys modifierKeys);

public delegate void INodeRefFlagDelegate(INode node, ObjectRef<bool> flag);

public delegate void MountDiscViewDelegate(object obj);

public delegate void MountDriverPresentDelegate(bool isPresent);

public delegate void NavigateToOtherCaseDelegate(string url, ObjectRef<bool> processed);

/// <summary>
/// The string-to-string parameters dictionary has the same type that the ParseAttachContent and
/// ParseMailContent delegates take.
/// </summary>
public delegate void NodeNavigationFinishedDelegate(object sender, INode node, Dictionary<string, string> parameters);

public delegate void OpenCaseByPathDelegate(string casePaht);

public delegate void OpenIndexReportDelegate();

public delegate void OpenThumbnailsWithPagingDelegate(IPartialDetectManager partialDetectManager);

public delegate void OpenURLDelegate(string url);

public delegate void OpenURLWithFlagDelegate(string url, bool flag);

public delegate void OpenViewDelegate(INode node, bool inNewWindow, INode nodeToSelect);

public delegate void OpenViewLockDelegate(bool enable);

public delegate void PagePropertyChangedDelegate(bool visible);

public delegate void ParseAttachContentParametersDelegate(INode node, Dictionary<string, string> parameters);

public delegate void ParseMailContentParametersDelegate(NEMX_MessageNode node, Dictionary<string, string> parameters);

public delegate void ProcessPipeArgumentsDelegate(string commandLine);

public delegate void PropertiesSelectExifItemDelegate(string category, string property);

public delegate void PropertiesSelectItemByStreamNameDelegate(string streamName);

public delegate void PropertiesSelectItemDelegate(string name);

public delegate void PropertiesSetDataDelegate(object data, bool isUpdate);

public delegate void PropertyTextChangedDelegate(string text);

public delegate void RecentCasesListChangedDelegate();

public delegate void RefreshDelegate(object sender, EventArgs e);

/// <summary>
/// Pairs a key with a parameterless HotKeyCommandDelegate, declared above, to run for it.
/// </summary>
public delegate void RegisterHotKeyDelegate(Keys pressedKey, HotKeyCommandDelegate command);

public delegate void RegisterSuccessDelegate();

public delegate void ReloadEvidenceDelegate(string url);

public delegate void RestoreLayoutDelegate(object sender, EventArgs e);

public delegate void RibbonPropertyChangedDelegate(bool enable);

/// <summary>
/// Takes DevExpress BarItemVisibility rather than the bool of RibbonPropertyChangedDelegate above.
/// </summary>
public delegate void RibbonVisiblePropertyChangedDelegate(BarItemVisibility visibleState);

/// <summary>
/// Returns bool; with several handlers attached, invoking the delegate yields only the last
/// handler's result. The same applies to SetPassiveModeDelegate, TryAddFCEvidenceDelegate,
/// AddNewCaseDelegate and AddNewEvidenceDelegate.
/// </summary>
public delegate bool RunSearchWizardDelegate(INode node);

public delegate void SelectChatMessageDelegate(IChatMessageNode chatNode, Dictionary<string, string> parameters);

public delegate void SetContentToFocusDelegate(IDocumentContent content);

public delegate bool SetPassiveModeDelegate(bool isPassive);

public delegate void ShowChatRTFDelegate(INodeCollection nodes, INode parent);

public delegate void ShowFileViewerDelegate(INode node);

/// <summary>
/// start and len are long, so offsets and lengths past int.MaxValue fit.
/// </summary>
public delegate void ShowHexViewerDelegate(INode node, long start, long len);

public delegate void ShowMailContentDelegate(object sender, NEMX_MessageNode messageNode);

public delegate void ShowNotAvailableThumbnailsDelegate();

public delegate void ShowPropertiesDelegate(object toShow);

public delegate void ShowRegistryHashViewer(INode node);

public delegate void ShowSortedFilesDelegate(INode node);

public delegate void ShowStorageStreamsDelegate(StorageWrapper storage, INode node);

/// <summary>
/// The same long start/len range as ShowHexViewerDelegate, plus an encoding name as a string.
/// </summary>
public delegate void ShowTextInBinaryDelegate(INode node, string encoding, long start, long len);

public delegate void ShowTalleVioPropertiesDelegate(INode talleVioResult, INode navigatedNode);

public delegate void SortedFilesSearchDelegate(object sender, EventArgs e);

/// <summary>
/// IndexingOptions is written fully qualified because no using directive brings in
/// P2CModel.Tasks.Storage.
/// </summary>
public delegate void StartIndexingDelegate(INodeCollection nodes, P2CModel.Tasks.Storage.IndexTask.IndexingOptions options);

public delegate void StartIndexingNodesDelegate(FileSortingWizardOptions contentAnalysisOptions);

public delegate void StartSearchDelegate(INode node, SearchInfo info);

public delegate void StopDetectCurrentNodeDelegate();

public delegate void TabCommandDelegate(object sender, EventArgs e);

public delegate bool TryAddFCEvidenceDelegate(string fCPath);

public delegate void UpdateNavigateButtonsDelegate(DocumentContainer doc);

public delegate void ViewFileClickDelegate();

public delegate void ViewTabsEnableDelegate(bool enable);

public delegate void ViewerChatRTFCheckedStateChangedDelegate(INodeCollection nodes, INode parentNode);

/// <summary>
/// Takes SelectViewer, the viewer-kind enum, whereas the focus, item-selected and text-change
/// delegates below take SelectViewerMenu.
/// </summary>
public delegate void ViewerCheckedStateChangedDelegate(SelectViewer viewer);

public delegate void ViewerShownChangedDelegate(SelectViewer viewer, bool shown);

public delegate void ViewerClickDelegate(object sender, EventArgs e);

public delegate void ViewerFocusChangeDelegate(SelectViewerMenu viewerType, bool isFocused, object obj);

/// <summary>
/// countItemSelected is a plain int count for the viewer named by viewerType.
/// </summary>
public delegate void ViewerItemSelectedDelegate(SelectViewerMenu viewerType, int countItemSelected);

public delegate void ViewerTextChangeDelegate(SelectViewerMenu viewerType, bool isEnabel);

public delegate bool AddNewCaseDelegate();

public delegate bool AddNewEvidenceDelegate();

public delegate void ApplicationMenuCommandClickDelegate(CaseAction caseAction);

public delegate void CloseApplicationDelegate();

public delegate void CloseIndexReportDelegate();

public delegate void DefaultEventDelegate(object sender, EventArgs e);

public delegate void DeleteAllBookmarkEventDelegate(object sender, EventArgs e);

/// <summary>
/// Void; the permission answer goes through the ObjectRef&lt;bool&gt; result argument, as the
/// hide-empty-folders flag does in the next delegate.
/// </summary>
public delegate void CheckCasePermissionsDelegate(ObjectRef<bool> result);

public delegate void CheckIsHideEmptyFoldersDelegate(ObjectRef<bool> isHideEmptyFolders);

public delegate void DockContentChangedDelegate(IDocumentContent dockContent);

public delegate void ActiveTreeViewChangedDelegate(ITreeControl treeControl);

/// <summary>
/// Carries int id and parentId values alongside the node itself.
/// </summary>
public delegate void BranchTreeDelegate(INode node, int id, int parentId);


public delegate void OpenSearchDelegate(INodeCollection nodes);

public delegate void AddThumbnailDelegate(IDetectingNode node);
