using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using CommanderControlLib.Controls.Registry;
using CommanderControlLib.Controls.Search;
using CommanderControlLib.Managers;
using CommanderControlLib.NavigationBarGroups;
using CommanderControlLib.NodeControls;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.TreeControls;
using CommanderControlLib.Views;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraNavBar;
using dorlafen.Interfaces.Email;
using P2CModel.Nodes.Storage.Chat;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;
using TarpanViewManager;
using UtilsLib.Generic;

namespace CommanderControlLib.EventProcessors
{
    /// <summary>
    /// Dispatches the selection to the docked viewers: a selected node shows the viewers its
    /// select processor offers (and the configuration leaves visible), each loaded with the node;
    /// viewers it does not offer are hidden. Also opens URLs, searches and branches in the main
    /// window, on the thread of parentForm.
    /// </summary>
    public class DockViewEventProcessor : IEventProcessor
    {
        private readonly Form parentForm;
        private readonly DocumentTabManager documentTabManager;
        private readonly List<BaseTreeViewControl> treeViews;
        private readonly DockPanelManager dockPanelManager;
        private readonly NavBarControl navBarControl;
        private readonly ExplorerTreeViewControl treeViewExplorer;
        private readonly PropertiesControl properties;
        private readonly HexViewerControl hexViewer;
        private readonly TextViewerControl textViewer;
        private readonly ExtractedTextViewerControl extractedTextViewer;
        private readonly HexViewerFileSlackControl hexViewerFileSlack;
        private readonly TextViewerFileSlackControl textViewerFileSlack;
        private readonly TextInfoControl textInfoControl;
        private readonly FileViewerControl fileViewer;
        private readonly StreamsViewControl streamsView;
        private readonly RegSecurityViewer regSecurityView;
        private readonly RegValueViewer regValueViewer;
        private readonly ThumbnailsControl thumbnails;
        private readonly EmailContentControl emailContent;
        private readonly AttachContentControl attachControl;
        private readonly ChatRTFControl chatRtf;
        private readonly ViewManager viewManager;
        private readonly ViewManager viewManagerFileSlack;
        private readonly ISearchCreator searchCreator;
        private ITreeControl activeTree;
        private INode lastSoftSelectedNode;
        /// <summary>The nodes opened to view a sorted file's content; disposed at the next selection.</summary>
        private List<IDisposable> openedForView = new List<IDisposable>();
        private bool closing;

        public DockViewEventProcessor(Form parentForm, DocumentTabManager documentTabManager, List<BaseTreeViewControl> treeViews,
            DockPanelManager dockPanelManager, NavBarControl navBarControl, ExplorerTreeViewControl treeViewExplorer,
            PropertiesControl properties, HexViewerControl hexViewer, TextViewerControl textViewer,
            ExtractedTextViewerControl extractedTextViewer, HexViewerFileSlackControl hexViewerFileSlack,
            TextViewerFileSlackControl textViewerFileSlack, TextInfoControl textInfoControl, FileViewerControl fileViewer,
            StreamsViewControl streamsView, RegSecurityViewer regSecurityView, RegValueViewer regValueViewer,
            ThumbnailsControl thumbnails, EmailContentControl emailContent, AttachContentControl attachControl,
            ChatRTFControl chatRtf, ViewManager viewManager, ViewManager viewManagerFileSlack, ISearchCreator searchCreator)
        {
            this.parentForm = parentForm;
            this.documentTabManager = documentTabManager;
            this.treeViews = treeViews;
            this.dockPanelManager = dockPanelManager;
            this.navBarControl = navBarControl;
            this.treeViewExplorer = treeViewExplorer;
            this.properties = properties;
            this.hexViewer = hexViewer;
            this.textViewer = textViewer;
            this.extractedTextViewer = extractedTextViewer;
            this.hexViewerFileSlack = hexViewerFileSlack;
            this.textViewerFileSlack = textViewerFileSlack;
            this.textInfoControl = textInfoControl;
            this.fileViewer = fileViewer;
            this.streamsView = streamsView;
            this.regSecurityView = regSecurityView;
            this.regValueViewer = regValueViewer;
            this.thumbnails = thumbnails;
            this.emailContent = emailContent;
            this.attachControl = attachControl;
            this.chatRtf = chatRtf;
            this.viewManager = viewManager;
            this.viewManagerFileSlack = viewManagerFileSlack;
            this.searchCreator = searchCreator;
            activeTree = treeViewExplorer;
        }

        #region State the main window reads

        public INode LastSelectedNode { get; private set; }

        public IMultiSelectProvider LastSelectedNodeGroup { get; private set; }

        public IDockViewer LastSelectedViewer { get; set; }

        /// <summary>
        /// False while this processor itself shows or activates panels, so that its activations do
        /// not count as the user's choice of viewer.
        /// </summary>
        public bool EnableSelectedViewer { get; private set; } = true;

        /// <summary>
        /// While its value is set, a selected node opens no viewer (the lock object is the ref).
        /// </summary>
        public ObjectRef<bool> LockOpenView { get; } = new ObjectRef<bool>(false);

        /// <summary>
        /// While set (under SynLockPopulate), selections made by reopening tabs are ignored.
        /// </summary>
        public bool LockPopulate { get; set; }

        public object SynLockPopulate { get; } = new object();

        /// <summary>
        /// The document that takes the focus once its view has opened the next node.
        /// </summary>
        public ObjectRef<IDocumentContent> ContentToFocus { get; } = new ObjectRef<IDocumentContent>(null);

        /// <summary>
        /// After this no event is processed any more (the main window closes).
        /// </summary>
        public void SetCloseFlag()
        {
            closing = true;
        }

        #endregion

        public void Hook()
        {
            ExplorerManager em = Common.ExplorerManager;
            em.NodeSelected += OnNodeSelected;
            em.NodeSoftSelected += ExplorerManager_NodeSoftSelected;
            em.NodeGroupSelected += ExplorerManager_NodeGroupSelected;
            em.IndexResultNodeSelected += OnNodeSelected;
            em.ThumbnailDoubleClicked += ExplorerManager_ThumbnailDoubleClicked;
            em.ActiveTreeViewChanged += ExplorerManager_ActiveTreeViewChanged;
            em.ShowProperties += ExplorerManager_ShowProperties;
            em.PropertiesSelectExifItem += ExplorerManager_PropertiesSelectExifItem;
            em.ShowHexViewer += ExplorerManager_ShowHexViewer;
            em.ShowTextInBinary += ExplorerManager_ShowTextInBinary;
            em.ShowFileViewer += ExplorerManager_ShowFileViewer;
            em.ShowMailContent += ExplorerManager_ShowMailContent;
            em.ParseMailContentParameters += ExplorerManager_ParseMailContentParameters;
            em.ProcessNodeParameters += ExplorerManager_ProcessNodeParameters;
            em.SelectChatMessage += ExplorerManager_SelectChatMessage;
            em.AddThumbnail += ExplorerManager_AddThumbnail;
            em.HideThumbnails += ExplorerManager_HideThumbnails;
            em.ShowNotAvailableThumbnails += ExplorerManager_ShowNotAvailableThumbnails;
            em.SetContentToFocus += ExplorerManager_SetContentToFocus;
            em.OpenViewLock += ExplorerManager_OpenViewLock;
            em.OpenURL += ExplorerManager_OpenURL;
            em.CheckIsHideEmptyFolders += ExplorerManager_CheckIsHideEmptyFolders;
            em.BranchTree += ExplorerManager_BranchTree;
            em.ActiveCaseClosingGUI += ExplorerManager_ActiveCaseClosing;
            em.OpenSearch += ExplorerManager_OpenSearch;
            em.OpenKeywordSearch += ExplorerManager_OpenKeywordSearch;
            em.StartSearch += ExplorerManager_StartSearch;
        }

        public void Unhook()
        {
            ExplorerManager em = Common.ExplorerManager;
            em.NodeSelected -= OnNodeSelected;
            em.NodeSoftSelected -= ExplorerManager_NodeSoftSelected;
            em.NodeGroupSelected -= ExplorerManager_NodeGroupSelected;
            em.IndexResultNodeSelected -= OnNodeSelected;
            em.ThumbnailDoubleClicked -= ExplorerManager_ThumbnailDoubleClicked;
            em.ActiveTreeViewChanged -= ExplorerManager_ActiveTreeViewChanged;
            em.ShowProperties -= ExplorerManager_ShowProperties;
            em.PropertiesSelectExifItem -= ExplorerManager_PropertiesSelectExifItem;
            em.ShowHexViewer -= ExplorerManager_ShowHexViewer;
            em.ShowTextInBinary -= ExplorerManager_ShowTextInBinary;
            em.ShowFileViewer -= ExplorerManager_ShowFileViewer;
            em.ShowMailContent -= ExplorerManager_ShowMailContent;
            em.ParseMailContentParameters -= ExplorerManager_ParseMailContentParameters;
            em.ProcessNodeParameters -= ExplorerManager_ProcessNodeParameters;
            em.SelectChatMessage -= ExplorerManager_SelectChatMessage;
            em.AddThumbnail -= ExplorerManager_AddThumbnail;
            em.HideThumbnails -= ExplorerManager_HideThumbnails;
            em.ShowNotAvailableThumbnails -= ExplorerManager_ShowNotAvailableThumbnails;
            em.SetContentToFocus -= ExplorerManager_SetContentToFocus;
            em.OpenViewLock -= ExplorerManager_OpenViewLock;
            em.OpenURL -= ExplorerManager_OpenURL;
            em.CheckIsHideEmptyFolders -= ExplorerManager_CheckIsHideEmptyFolders;
            em.BranchTree -= ExplorerManager_BranchTree;
            em.ActiveCaseClosingGUI -= ExplorerManager_ActiveCaseClosing;
            em.OpenSearch -= ExplorerManager_OpenSearch;
            em.OpenKeywordSearch -= ExplorerManager_OpenKeywordSearch;
            em.StartSearch -= ExplorerManager_StartSearch;
        }

        /// <summary>
        /// Runs action on the UI thread (synchronously); its errors go to the explorer manager.
        /// </summary>
        private void OnUiThread(MethodInvoker action)
        {
            if (closing)
                return;
            try
            {
                if (parentForm.InvokeRequired)
                    parentForm.Invoke(action);
                else
                    action();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        #region Selection and viewers

        public void OnNodeSelected(INode node)
        {
            lock (SynLockPopulate)
                if (LockPopulate && node != null)
                    return;
            OnUiThread(delegate
            {
                LastSelectedNode = node;
                LastSelectedNodeGroup = null;
                lastSoftSelectedNode = null;
                lock (LockOpenView)
                    if (LockOpenView.Value && node != null)
                        return;
                ShowViewers(node);
                lock (ContentToFocus)
                {
                    Control content = ContentToFocus.Value as Control;
                    ContentToFocus.Value = null;
                    if (content != null)
                        content.Focus();
                }
            });
        }

        private void ExplorerManager_NodeSoftSelected(INode node)
        {
            OnUiThread(delegate
            {
                lastSoftSelectedNode = node;
                ShowViewers(node);
            });
        }

        private void ExplorerManager_NodeGroupSelected(IMultiSelectProvider nodes)
        {
            OnUiThread(delegate
            {
                LastSelectedNodeGroup = nodes;
                LastSelectedNode = null;
                ShowViewers(null);
            });
        }

        private void ExplorerManager_ThumbnailDoubleClicked(INode node)
        {
            if (node != null)
                Common.ExplorerManager.OnOpenURL(node.URL, false);
        }

        private void ExplorerManager_ActiveTreeViewChanged(ITreeControl treeControl)
        {
            activeTree = treeControl;
        }

        /// <summary>
        /// Shows a panel loaded by load when show is set, else hides it (cleared when it can be).
        /// </summary>
        private void Show(IDockPanel panel, bool show, MethodInvoker load)
        {
            if (show)
            {
                dockPanelManager.ShowPanel(panel);
                load();
            }
            else
            {
                dockPanelManager.HidePanel(panel.PanelId);
                IViewerControl viewer = panel as IViewerControl;
                if (viewer != null)
                    viewer.ClearView();
            }
        }

        /// <summary>
        /// The viewers of node (null hides them all); each is shown when the node offers it and
        /// the user keeps it visible.
        /// </summary>
        private void ShowViewers(INode node)
        {
            List<SelectViewer> offered = node != null ? MainFactory.GetSelectProcessor(node).GetSelectViewers(node) : new List<SelectViewer>();
            IConfig config = Common.Config;
            EnableSelectedViewer = false;
            List<IDisposable> previous = openedForView;
            openedForView = new List<IDisposable>();
            try
            {
                INode selected = node;
                // A sorted file's content is the file its index record names.
                P2CModel.Nodes.Types.IndexResultNode indexed = node as P2CModel.Nodes.Types.IndexResultNode;
                if (indexed != null)
                {
                    node = P2CModel.Utils.NodeUtils.OpenNodeByURL(indexed.URLfromDB, openedForView) ?? node;
                    // Its type, which picks the file viewer, is the one the index recorded.
                    IDetectingNode file = node as IDetectingNode;
                    if (file != null && file != indexed && !file.IsDetected)
                        file.SetDetectData(null, indexed.Types, null, indexed.Size, false);
                }
                Show(properties, selected != null && config.PropertiesVisible, delegate { properties.SetData(selected, false); });
                StorageNode storageNode = node as StorageNode;
                Show(streamsView, storageNode != null && offered.Contains(SelectViewer.Streams), delegate { streamsView.View(storageNode.Storage, node); });
                Show(hexViewer, (offered.Contains(SelectViewer.Hex) || offered.Contains(SelectViewer.HexAttach)) && config.HexViewerVisible, delegate { hexViewer.View(node); });
                Show(textViewer, (offered.Contains(SelectViewer.Text) || offered.Contains(SelectViewer.TextAttach)) && config.TextViewerVisible, delegate { textViewer.View(node); });
                Show(extractedTextViewer, (offered.Contains(SelectViewer.ExtractedText) || offered.Contains(SelectViewer.ExtractedTextAttach)) && config.ExtractedTextVisible, delegate { extractedTextViewer.View(node); });
                Show(hexViewerFileSlack, offered.Contains(SelectViewer.HexFileSlack) && config.FileSlackHexViewerVisible, delegate { hexViewerFileSlack.View(node); });
                Show(textViewerFileSlack, offered.Contains(SelectViewer.TextFileSlack) && config.FileSlackTextViewerVisible, delegate { textViewerFileSlack.View(node); });
                Show(fileViewer, (offered.Contains(SelectViewer.File) || offered.Contains(SelectViewer.FileAttach)) && config.FileViewerVisible, delegate { fileViewer.View(node); });
                Show(regSecurityView, offered.Contains(SelectViewer.RegSecurity), delegate { regSecurityView.BuildGUI(node); });
                Show(regValueViewer, offered.Contains(SelectViewer.RegValue), delegate { regValueViewer.View(node); });
                // An attachment offers the e-mail panel too: it keeps showing the attachment's message.
                Show(emailContent, offered.Contains(SelectViewer.Email) && config.EmailDataVisible, delegate { if (node is IEmailMessage) emailContent.ShowEmail((IEmailMessage)node, true); });
                Show(attachControl, offered.Contains(SelectViewer.Attach), delegate { attachControl.ShowAttach(node); });
                if (!offered.Contains(SelectViewer.TextInfo))
                    dockPanelManager.HidePanel(textInfoControl.PanelId);
                if (!offered.Contains(SelectViewer.ChatViewer))
                    dockPanelManager.HidePanel(chatRtf.PanelId);
                if (!offered.Contains(SelectViewer.Thumbnail))
                    thumbnails.ClearView();
            }
            finally
            {
                EnableSelectedViewer = true;
                foreach (IDisposable opened in previous)
                    opened.Dispose();
            }
        }

        private INode ViewedNode { get { return lastSoftSelectedNode ?? LastSelectedNode; } }

        /// <summary>
        /// A viewer toggle of the ribbon: flips the viewer's setting and shows the viewers again.
        /// </summary>
        private void Toggle(Func<IConfig, bool> get, Action<IConfig, bool> set)
        {
            OnUiThread(delegate
            {
                set(Common.Config, !get(Common.Config));
                ShowViewers(ViewedNode);
            });
        }

        public void OnViewHexClick() { Toggle(c => c.HexViewerVisible, (c, v) => c.HexViewerVisible = v); }

        public void OnViewTextClick() { Toggle(c => c.TextViewerVisible, (c, v) => c.TextViewerVisible = v); }

        public void OnViewFileViewerClick() { Toggle(c => c.FileViewerVisible, (c, v) => c.FileViewerVisible = v); }

        public void OnViewExtractedTextClick() { Toggle(c => c.ExtractedTextVisible, (c, v) => c.ExtractedTextVisible = v); }

        public void OnViewHexAttachClick() { OnViewHexClick(); }

        public void OnViewTextAttachClick() { OnViewTextClick(); }

        public void OnViewFileAttachViewerClick() { OnViewFileViewerClick(); }

        public void OnViewExtarctedTextAttachClick() { OnViewExtractedTextClick(); }

        public void OnViewFileSlackHexClick() { Toggle(c => c.FileSlackHexViewerVisible, (c, v) => c.FileSlackHexViewerVisible = v); }

        public void OnViewFileSlackTextClick() { Toggle(c => c.FileSlackTextViewerVisible, (c, v) => c.FileSlackTextViewerVisible = v); }

        /// <summary>
        /// Shows the e-mail panel (and keeps it shown) for the selected message.
        /// </summary>
        public void ShowEmailContent()
        {
            OnUiThread(delegate
            {
                Common.Config.EmailDataVisible = true;
                ShowViewers(ViewedNode);
                dockPanelManager.ShowPanel(emailContent);
            });
        }

        private void ExplorerManager_ShowProperties(object toShow)
        {
            OnUiThread(delegate
            {
                dockPanelManager.ShowPanel(properties);
                properties.SetData(toShow, false);
            });
        }

        private void ExplorerManager_PropertiesSelectExifItem(string category, string property)
        {
            OnUiThread(delegate { properties.SelectExifItem(category, property); });
        }

        private void ExplorerManager_ShowHexViewer(INode node, long start, long len)
        {
            OnUiThread(delegate
            {
                dockPanelManager.ShowPanel(hexViewer);
                dockPanelManager.ActivateDockPanel(hexViewer);
                hexViewer.View(node, start, len);
            });
        }

        private void ExplorerManager_ShowTextInBinary(INode node, string encoding, long start, long len)
        {
            OnUiThread(delegate
            {
                dockPanelManager.ShowPanel(textViewer);
                textViewer.View(node, encoding, start, len);
            });
        }

        private void ExplorerManager_ShowFileViewer(INode node)
        {
            OnUiThread(delegate
            {
                dockPanelManager.ShowPanel(fileViewer);
                fileViewer.View(node);
            });
        }

        private void ExplorerManager_ShowMailContent(object sender, NEMX_MessageNode messageNode)
        {
            OnUiThread(delegate
            {
                dockPanelManager.ShowPanel(emailContent);
                emailContent.ShowEmail(messageNode, false);
            });
        }

        private void ExplorerManager_ParseMailContentParameters(NEMX_MessageNode node, Dictionary<string, string> parameters)
        {
            OnUiThread(delegate { emailContent.ParseParameters(node, parameters); });
        }

        /// <summary>
        /// A node reached by a URL with parameters (e.g. an attachment or a stream of a message):
        /// the viewers that show it take the parameters.
        /// </summary>
        private void ExplorerManager_ProcessNodeParameters(object sender, INode node, Dictionary<string, string> parameters)
        {
            OnUiThread(delegate
            {
                if (node is IEmailMessage)
                    emailContent.ParseParameters((IEmailMessage)node, parameters);
                else
                    attachControl.ParseParameters(node, parameters);
            });
        }

        private void ExplorerManager_SelectChatMessage(IChatMessageNode chatNode, Dictionary<string, string> parameters)
        {
            INode node = chatNode as INode;
            if (node != null)
                Common.ExplorerManager.OnShowChatRTF(new INodeCollection(node), node.Parent);
        }

        private void ExplorerManager_AddThumbnail(IDetectingNode node)
        {
            OnUiThread(delegate
            {
                if (Common.Config.ThumbnailsVisible)
                {
                    thumbnails.AddThumbnail(node);
                    dockPanelManager.ShowPanel(thumbnails);
                }
            });
        }

        private void ExplorerManager_HideThumbnails()
        {
            OnUiThread(delegate
            {
                thumbnails.ClearView();
                dockPanelManager.HidePanel(thumbnails.PanelId);
            });
        }

        private void ExplorerManager_ShowNotAvailableThumbnails()
        {
            OnUiThread(delegate
            {
                if (Common.Config.ThumbnailsVisible)
                    dockPanelManager.SetEmptyControl(thumbnails);
            });
        }

        private void ExplorerManager_SetContentToFocus(IDocumentContent content)
        {
            lock (ContentToFocus)
                ContentToFocus.Value = content;
        }

        private void ExplorerManager_OpenViewLock(bool enable)
        {
            lock (LockOpenView)
                LockOpenView.Value = enable;
        }

        private void ExplorerManager_CheckIsHideEmptyFolders(ObjectRef<bool> isHideEmptyFolders)
        {
            isHideEmptyFolders.Value = Common.Config.HideEmptyFolders;
        }

        #endregion

        #region Documents, URLs, branches and searches

        private DocumentContainer ActiveContainer
        {
            get { return documentTabManager.ActiveDocument != null ? documentTabManager.ActiveDocument.Control as DocumentContainer : null; }
        }

        /// <summary>
        /// Opens url in the active tab, or in a new tab when asked or when there is none.
        /// </summary>
        private void ExplorerManager_OpenURL(string url, bool inNewWindow)
        {
            OnUiThread(delegate
            {
                DocumentContainer container = inNewWindow ? null : ActiveContainer;
                if (container == null)
                {
                    container = new DocumentContainer(documentTabManager);
                    documentTabManager.ShowDocument(container);
                    container.WaitToInitialize();
                }
                container.SafeOpenURL(url);
            });
        }

        /// <summary>
        /// Shows node as a branch of its own in the navigation bar.
        /// </summary>
        private void ExplorerManager_BranchTree(INode node, int id, int parentId)
        {
            OnUiThread(delegate
            {
                // Restore Layout restores the case's branches again: one shown already stays.
                if (treeViews.Exists(t => t is BranchedTreeViewControl && ((BranchedTreeViewControl)t).ID == id))
                    return;
                BranchedTreeViewControl branch = new BranchedTreeViewControl(node, id);
                branch.RefillRootNode(node);
                branch.Hook();
                treeViews.Add(branch);
                BaseGroupItem item = new BaseGroupItem(node.Name, "GUIControls.NavBarGroup.caseContent.png", branch);
                navBarControl.Controls.Add(item.Container);
                navBarControl.Groups.Add(new CustomNavBarGroup(item));
            });
        }

        /// <summary>
        /// The branches belong to the case that closes: their groups leave the navigation bar.
        /// </summary>
        private void ExplorerManager_ActiveCaseClosing(P2CModel.Model.Case closingCase)
        {
            OnUiThread(delegate
            {
                foreach (BranchedTreeViewControl branch in treeViews.FindAll(t => t is BranchedTreeViewControl))
                {
                    branch.Unhook();
                    treeViews.Remove(branch);
                    NavBarGroupControlContainer container = (NavBarGroupControlContainer)branch.Parent;
                    foreach (NavBarGroup group in new List<NavBarGroup>(navBarControl.Groups))
                        if (group.ControlContainer == container)
                            navBarControl.Groups.Remove(group);
                    navBarControl.Controls.Remove(container);
                }
            });
        }

        private static StorageNode StorageOf(INode node)
        {
            while (node != null && !(node is StorageNode))
                node = node.Parent;
            return (StorageNode)node;
        }

        /// <summary>
        /// Sets enabled when node lies in a storage that can be searched.
        /// </summary>
        public void CanOpenSearch(INode node, ObjectRef<bool> enabled)
        {
            StorageNode storage = StorageOf(node);
            if (storage != null && storage.CanBeFullTextSearch)
                enabled.Value = true;
        }

        /// <summary>
        /// Sets enabled when node lies in an indexed storage (keyword search runs on the index).
        /// </summary>
        public void CanOpenKeywordSearch(INode node, ObjectRef<bool> enabled)
        {
            StorageNode storage = StorageOf(node);
            if (storage != null && storage.ItemIndexed)
                enabled.Value = true;
        }

        private void OpenSearchControl(SearchControlBase control, ISearchProcessor processor, bool start)
        {
            documentTabManager.ShowDocument(control);
            control.SetActiveSearch(processor, true);
            if (start)
                control.StartSearch();
        }

        private void ExplorerManager_OpenSearch(INodeCollection nodes)
        {
            OnUiThread(delegate
            {
                if (nodes.Count > 0)
                    OpenSearchControl(new SearchControl(documentTabManager), searchCreator.Create(nodes, SearchModesEnum.BooleanSearch), false);
            });
        }

        private void ExplorerManager_OpenKeywordSearch(INodeCollection nodes)
        {
            OnUiThread(delegate
            {
                if (nodes.Count > 0)
                    OpenSearchControl(new KeywordSearchControl(documentTabManager), searchCreator.Create(nodes, SearchModesEnum.FullTextSearch), false);
            });
        }

        /// <summary>
        /// Starts the search that info describes under node (e.g. from the command line).
        /// </summary>
        private void ExplorerManager_StartSearch(INode node, SearchInfo info)
        {
            OnUiThread(delegate
            {
                ISearchProcessor processor = searchCreator.Create(node, info.SearchMode);
                processor.SearchInfo = info;
                OpenSearchControl(info.SearchMode == SearchModesEnum.FullTextSearch ? (SearchControlBase)new KeywordSearchControl(documentTabManager) : new SearchControl(documentTabManager), processor, true);
            });
        }

        /// <summary>
        /// Activates the tab that shows the search task, or opens one for it.
        /// </summary>
        public void CreateOrActivateExistingSearchControl(ITask task)
        {
            SearchTask searchTask = task as SearchTask;
            if (searchTask == null)
                return;
            OnUiThread(delegate
            {
                foreach (BaseDocument document in documentTabManager.Documents)
                {
                    ISearchControl control = document.Control as ISearchControl;
                    if (control != null && control.IsMySearchTask(searchTask))
                    {
                        documentTabManager.ActivateDocument((Document)document);
                        return;
                    }
                }
                ISearchProcessor processor = searchTask.SearchProcessor;
                OpenSearchControl(processor.SearchInfo.SearchMode == SearchModesEnum.FullTextSearch ? (SearchControlBase)new KeywordSearchControl(documentTabManager) : new SearchControl(documentTabManager), processor, false);
            });
        }

        #endregion
    }
}
