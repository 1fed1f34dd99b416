using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.Controls.Search;
using CommanderControlLib.Controls.Search.Nodes;
using CommanderControlLib.Controls.Search.Tabs;
using CommanderControlLib.Forms;
using CommanderControlLib.Managers;
using CommanderControlLib.NodeControls.SelectProcessors;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using GlacialComponents.Controls.GlacialTreeList;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// A search document: the search tabs that fill the processor's SearchInfo, the start, pause,
    /// stop, browse, reset and default buttons, and the found items page by page.
    /// </summary>
    public abstract class SearchControlBase : UserControl, ISearchControl, IDocumentContent
    {
        protected readonly DocumentTabManager documentTabManager;
        protected ISearchProcessor activeSearchProcessor;
        protected readonly SearchTabControl searchTabs = new SearchTabControl();
        private readonly SearchManagementControl searchManagement = new SearchManagementControl();
        private readonly GlacialTreeList treeViewResults = new GlacialTreeList();
        private readonly Label labelResults = new Label();
        private readonly Button buttonPrevPage = new Button();
        private readonly Button buttonNextPage = new Button();
        private readonly Label labelPage = new Label();
        private readonly List<SearchResultsPage> resultPages = new List<SearchResultsPage>();
        /// <summary>The nodes opened to show a match; disposed when the next one is shown.</summary>
        private List<IDisposable> openedForHit = new List<IDisposable>();
        private int currentPage;
        // Set while SetActiveSearch loads the processor's SearchInfo into the tabs, so that the
        // change events of one tab do not write the defaults of the tabs not loaded yet into it.
        private bool loadingTabs;
        private int itemsOnPage = Common.Config.SearchResultsItemsOnPage;

        protected SearchControlBase(DocumentTabManager documentTabManager)
        {
            this.documentTabManager = documentTabManager;

            foreach (SearchTabType tabType in GetSearchTabTypes())
            {
                ISearchTab tab = CreateSearchTab(tabType);
                if (tab == null)
                    continue;
                tab.ParamChanged += delegate { ApplyTabsData(); };
                tab.EnterPressed += delegate { StartSearch(); };
                searchTabs.AddSearchTab(tab);
            }

            searchTabs.Dock = DockStyle.Top;
            searchTabs.Height = 220;
            searchManagement.Dock = DockStyle.Top;
            searchManagement.ButtonPressed += searchManagement_ButtonPressed;
            labelResults.Dock = DockStyle.Top;
            labelResults.Text = LabelResultTitle;
            Panel pager = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttonPrevPage.Text = "<";
            buttonPrevPage.SetBounds(4, 2, 32, 24);
            buttonNextPage.Text = ">";
            buttonNextPage.SetBounds(40, 2, 32, 24);
            labelPage.SetBounds(80, 6, 200, 20);
            pager.Controls.AddRange(new Control[] { buttonPrevPage, buttonNextPage, labelPage });
            buttonPrevPage.Click += delegate { OnUi(() => ShowSearchResultsPage(currentPage - 1)); };
            buttonNextPage.Click += delegate { OnUi(() => ShowSearchResultsPage(currentPage + 1)); };
            treeViewResults.Dock = DockStyle.Fill;
            treeViewResults.GotFocus += delegate { OnUi(() => Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.SearchResultsControl, true, CreateCommandOptions())); };
            treeViewResults.LostFocus += delegate { OnUi(() => Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.SearchResultsControl, false, null)); };
            treeViewResults.NodeMouseDoubleClick += treeViewResults_NodeMouseDoubleClick;
            Controls.AddRange(new Control[] { treeViewResults, pager, labelResults, searchManagement, searchTabs });
            Text = ControlTitle;
        }

        /// <summary>The values of SearchTabType this document shows a tab for.</summary>
        protected abstract Array GetSearchTabTypes();

        public abstract string ImageName { get; }
        public abstract string ControlTitle { get; }
        public abstract string BrowseFormTitle { get; }
        public abstract string LabelResultTitle { get; }

        protected static P2CModel.Resources.ResourceManager ResourceManager
        {
            get { return Common.ResourceManager; }
        }

        protected static P2CModel.Model.Model Model
        {
            get { return Common.Model; }
        }

        protected static ExplorerManager ExplorerManager
        {
            get { return Common.ExplorerManager; }
        }

        /// <summary>The tab shown for a tab type; null where the tab type has no tab.</summary>
        protected virtual ISearchTab CreateSearchTab(SearchTabType tabType)
        {
            switch (tabType)
            {
                case SearchTabType.Common:
                    return new StKeywordCommon();
                case SearchTabType.Chats:
                    return new StChats();
                case SearchTabType.RegistryData:
                    return new StRegistryData();
                default:
                    return null;
            }
        }

        public int ItemsOnPage
        {
            get { return itemsOnPage; }
            set { itemsOnPage = value; }
        }

        public List<SearchResultTreeNode> SelectedResultNodes
        {
            get
            {
                List<SearchResultTreeNode> nodes = new List<SearchResultTreeNode>();
                foreach (GTLTreeNode node in treeViewResults.SelectedNodes)
                {
                    TreeNode current = node;
                    while (current != null && !(current is SearchResultTreeNode))
                        current = current.Parent;
                    if (current != null && !nodes.Contains((SearchResultTreeNode)current))
                        nodes.Add((SearchResultTreeNode)current);
                }
                return nodes;
            }
        }

        public void SetActiveSearch(ISearchProcessor searchProcessor, bool loadSearchInfoToGui)
        {
            DetachProcessor();
            activeSearchProcessor = searchProcessor;
            activeSearchProcessor.SearchResultsAdded += activeSearchProcessor_SearchResultsAdded;
            activeSearchProcessor.Restarted += activeSearchProcessor_Restarted;
            activeSearchProcessor.StateChanged += activeSearchProcessor_StateChanged;
            loadingTabs = true;
            try
            {
                foreach (ISearchTab tab in searchTabs.SearchTabList)
                {
                    tab.Setup(searchProcessor);
                    if (loadSearchInfoToGui)
                        tab.SetData(searchProcessor.SearchInfo);
                }
            }
            finally
            {
                loadingTabs = false;
            }
            searchManagement.SetSearchProcessor(searchProcessor);
            Text = ControlTitle + " - " + searchProcessor.NodeName;
            resultPages.Clear();
            resultPages.Add(new SearchResultsPage(0, 0));
            ShowSearchResultsPage(0);
        }

        public bool IsMySearchTask(SearchTask searchTask)
        {
            return activeSearchProcessor != null && searchTask.SearchProcessor == activeSearchProcessor;
        }

        public virtual void StartSearch()
        {
            if (!CanStart())
                return;
            ApplyTabsData();
            treeViewResults.Nodes.Clear();
            resultPages.Clear();
            resultPages.Add(new SearchResultsPage(0, 0));
            currentPage = 0;
            // With no items picked through Browse the search covers the whole base node.
            if (activeSearchProcessor.NodesToSearchIn.Count == 0 && activeSearchProcessor.PathsToSearchIn.Count == 0)
                activeSearchProcessor.NodesToSearchIn.Add(activeSearchProcessor.BaseNode);
            activeSearchProcessor.SearchStarter.StartTask();
        }

        /// <summary>A processor is set, it is not running, and every tab holds valid data.</summary>
        protected virtual bool CanStart()
        {
            if (activeSearchProcessor == null)
                return false;
            if (activeSearchProcessor.IsStarted && !activeSearchProcessor.IsFinished)
                return false;
            foreach (ISearchTab tab in searchTabs.SearchTabList)
            {
                if (!tab.IsDataValid(false))
                    return false;
            }
            return true;
        }

        /// <summary>Writes what the tabs show into the processor's SearchInfo.</summary>
        private void ApplyTabsData()
        {
            if (activeSearchProcessor == null || loadingTabs)
                return;
            SearchInfo si = activeSearchProcessor.SearchInfo;
            foreach (ISearchTab tab in searchTabs.SearchTabList)
                tab.GetData(ref si);
            activeSearchProcessor.SearchInfo = si;
        }

        /// <summary>
        /// Shows the found items of one page; a page is reachable once the page before it was
        /// shown, as it starts after the last result of that page.
        /// </summary>
        public void ShowSearchResultsPage(int pageNumber)
        {
            if (activeSearchProcessor == null || pageNumber < 0 || pageNumber >= resultPages.Count)
                return;
            currentPage = pageNumber;
            int lastId = resultPages[pageNumber].PrevLastResultId;
            List<SearchResultData> results = new List<SearchResultData>();
            activeSearchProcessor.GetResults(lastId, itemsOnPage, delegate(object arg)
            {
                TaskData data = (TaskData)arg;
                SearchResultData result = SearchResultData.Deserialize(data.Data);
                result.IsChecked = data.Check;
                results.Add(result);
                lastId = data.Id;
            });

            treeViewResults.BeginUpdate();
            treeViewResults.Nodes.Clear();
            foreach (SearchResultData result in results)
                treeViewResults.Nodes.Add(new SearchResultTreeNode(result));
            treeViewResults.EndUpdate();

            if (results.Count == itemsOnPage)
            {
                if (resultPages.Count == pageNumber + 1)
                    resultPages.Add(new SearchResultsPage(lastId, pageNumber + 1));
                else
                    resultPages[pageNumber + 1].PrevLastResultId = lastId;
            }
            UpdateCounters();
        }

        private void UpdateCounters()
        {
            int count = activeSearchProcessor == null ? 0 : activeSearchProcessor.ItemsCount;
            labelResults.Text = string.Format("{0} {1}", LabelResultTitle, count);
            labelPage.Text = (currentPage + 1).ToString();
            buttonPrevPage.Enabled = currentPage > 0;
            buttonNextPage.Enabled = currentPage + 1 < resultPages.Count;
        }

        private SearchResultsCommandOptions CreateCommandOptions()
        {
            List<Type> usedTypes = new List<Type>();
            foreach (ISearchTab tab in searchTabs.SearchTabList)
                usedTypes.Add(tab.SearchParamType);
            bool emailExportEnabled = activeSearchProcessor != null && activeSearchProcessor.EmailMessages > 0;
            return new SearchResultsCommandOptions(treeViewResults, activeSearchProcessor, usedTypes, emailExportEnabled, currentPage, itemsOnPage);
        }

        private void activeSearchProcessor_SearchResultsAdded(List<SearchResultData> addedResults)
        {
            // New results fill the shown page while it has room; later pages open through paging.
            OnUi(delegate
            {
                if (treeViewResults.Nodes.Count < itemsOnPage && currentPage == resultPages.Count - 1)
                    ShowSearchResultsPage(currentPage);
                else
                    UpdateCounters();
            });
        }

        private void activeSearchProcessor_Restarted(ISearchProcessor searchProcessor)
        {
            OnUi(delegate
            {
                resultPages.Clear();
                resultPages.Add(new SearchResultsPage(0, 0));
                ShowSearchResultsPage(0);
            });
        }

        private void activeSearchProcessor_StateChanged(ISearchProcessor searchProcessor, bool flag)
        {
            OnUi(delegate
            {
                if (currentPage == resultPages.Count - 1)
                    ShowSearchResultsPage(currentPage);
            });
        }

        private void searchManagement_ButtonPressed(object sender, SearchManagementControl.ButtonPressedEventArgs e)
        {
            if (activeSearchProcessor == null)
                return;
            ITask task = activeSearchProcessor.SearchStarter as ITask;
            switch (e.ButtonType)
            {
                case SearchManagementControl.ButtonType.Start:
                    StartSearch();
                    break;
                case SearchManagementControl.ButtonType.Stop:
                    if (task != null)
                        Model.TaskPool.Stop(task);
                    break;
                case SearchManagementControl.ButtonType.Pause:
                    if (task != null)
                        task.Pause();
                    break;
                case SearchManagementControl.ButtonType.Resume:
                    activeSearchProcessor.SearchStarter.ResumeTask();
                    break;
                case SearchManagementControl.ButtonType.Browse:
                    Browse();
                    break;
                case SearchManagementControl.ButtonType.Reset:
                    SearchInfo defaults = Common.Config.SearchParameters ?? new SearchInfo();
                    defaults.SearchMode = activeSearchProcessor.SearchInfo.SearchMode;
                    loadingTabs = true;
                    try
                    {
                        foreach (ISearchTab tab in searchTabs.SearchTabList)
                            tab.SetData(defaults);
                    }
                    finally
                    {
                        loadingTabs = false;
                    }
                    ApplyTabsData();
                    break;
                case SearchManagementControl.ButtonType.Default:
                    ApplyTabsData();
                    Common.Config.SearchParameters = activeSearchProcessor.SearchInfo;
                    break;
            }
        }

        /// <summary>Lets the user pick the items under the base node that the search covers.</summary>
        private void Browse()
        {
            using (SearchBrowseForm form = new SearchBrowseForm(activeSearchProcessor.BaseNode, activeSearchProcessor.NodesToSearchIn.Count == 0))
            {
                form.Text = BrowseFormTitle;
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                activeSearchProcessor.NodesToSearchIn.Clear();
                foreach (INode node in form.SelectedNodes)
                {
                    if (node != activeSearchProcessor.BaseNode)
                        activeSearchProcessor.NodesToSearchIn.Add(node);
                }
                activeSearchProcessor.SearchInfo.SearchRecursive = form.Recursive;
            }
        }

        private void treeViewResults_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                SearchResultTreeNode resultNode = e.Node as SearchResultTreeNode;
                SubUrlTreeNode subUrlNode = e.Node as SubUrlTreeNode;
                PositionTreeNode positionNode = e.Node as PositionTreeNode;
                if (resultNode != null)
                    Common.ExplorerManager.OnOpenURL(resultNode.Data.Url, false);
                else if (subUrlNode != null && !string.IsNullOrEmpty(subUrlNode.SubUrl))
                    Common.ExplorerManager.OnOpenURL(subUrlNode.SubUrl, false);
                else if (positionNode != null && !string.IsNullOrEmpty(positionNode.SubUrlData.SubUrl))
                {
                    // A match shows in the hex viewer, selected in the item it was found in.
                    List<IDisposable> previous = openedForHit;
                    openedForHit = new List<IDisposable>();
                    INode item = P2CModel.Utils.NodeUtils.OpenNodeByURL(positionNode.SubUrlData.SubUrl, openedForHit);
                    Common.ExplorerManager.OnShowHexViewer(item, positionNode.SearchPosition.Position, positionNode.SearchPosition.Length);
                    foreach (IDisposable opened in previous)
                        opened.Dispose();
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>Runs action on the UI thread; processor events arrive from the search thread.</summary>
        private void OnUi(MethodInvoker action)
        {
            MethodInvoker guarded = delegate
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            };
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(guarded);
            else
                guarded();
        }

        private void DetachProcessor()
        {
            if (activeSearchProcessor == null)
                return;
            activeSearchProcessor.SearchResultsAdded -= activeSearchProcessor_SearchResultsAdded;
            activeSearchProcessor.Restarted -= activeSearchProcessor_Restarted;
            activeSearchProcessor.StateChanged -= activeSearchProcessor_StateChanged;
        }

        public void CloseDocument()
        {
            DetachProcessor();
            searchManagement.SetSearchProcessor(null);
            activeSearchProcessor = null;
        }
    }
}
