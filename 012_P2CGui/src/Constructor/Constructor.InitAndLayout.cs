/*
 * Builds and restores the main window's docking layout, finishes model start-up, and handles the
 * ribbon and menu commands of the P2CGui constructor. Init hands the configuration, plugin and log
 * folders, data provider and dongle callbacks to Common.Model, then marshals Inv_EndInit onto the
 * form's thread to end start-up. Dock layout travels between a config file, an embedded default
 * resource and code-built panels: LoadDockContents reads it, SaveDockContents writes it, and a
 * layout that fails to load makes the process relaunch itself. The event handlers read the current
 * selection from dockViewEventProcessor and the active tab from documentTabManager, then delegate
 * the work to Common.ExplorerManager, Common.Model.TaskPool or the document containers. Handler
 * exceptions are routed to Common.ExplorerManager.OnProcessException or ProcessException, so a
 * failing command does not propagate out of the event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using CommanderControlLib;
using CommanderControlLib.CmdProcessing;
using CommanderControlLib.Controls;
using CommanderControlLib.DevExpressForms.WelcomeFormWizard;
using CommanderControlLib.EventProcessors;
using CommanderControlLib.Forms;
using CommanderControlLib.Managers;
using CommanderControlLib.Views;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraNavBar;
using P2CModel.CounterLogic;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Storage;
using UtilsLib.Generic;
using mm.GUI.Views;

namespace P2CGui.Constructor
{
    /// <summary>
    /// Constructs MainForm for P2CGui - creates all structure objects, controllers and resolves dependencies.
    /// </summary>
    public partial class Constructor
    {
        #region fields

        /// <summary>
        /// Runs the work requested on the command line against the active case: mounts the evidence
        /// in commandParser.ToOpen, optionally starts a search, and optionally starts indexing each
        /// storage. It does nothing when no case is active, and any exception from the whole
        /// sequence goes to ProcessException.
        /// </summary>
        private void StartAutoWork()
        {
            try
            {
                Case curCase = null;
                Common.Model.GetActiveCase(out curCase);
                if (curCase == null)
                    return;

                // Only the field's reference is dropped here; the form object itself is not
                // touched by this line.
                if (welcomeForm != null && welcomeForm.Visible)
                    welcomeForm = null;

                // The current passive mode is saved, then replaced by the one parsed from the
                // command line for the duration of the automatic work, and the finally block below
                // puts the saved value back even when mounting or searching throws.
                bool isPassiveMode = contextParamsProcessor.PassiveMode;
                contextParamsProcessor.PassiveMode = commandParser.PassiveMode;

                try
                {
                    EvidenceMounter evidenceMounter = new EvidenceMounter();
                    // Mounting runs first because the search and indexing steps below look at the
                    // mount points' child nodes, which only exist once items are mounted.
                    evidenceMounter.MountItems(commandParser.ToOpen, commandParser.IsMountFolders);

                    if (commandParser.SearchOptions != null)
                    {
                        //only start search if there are opened disks
                        bool foundMountPoint = false;
                        // The loop treats every child of the case node as a MountPointNode and
                        // stops at the first one that holds at least one node, so one non-empty
                        // mount point out of many is enough to allow the search.
                        foreach (MountPointNode mountPoint in curCase.CaseNode.Nodes)
                        {
                            if (mountPoint.Nodes.Count > 0)
                            {
                                foundMountPoint = true;
                                break;
                            }
                        }

                        // With no mount point holding nodes the requested search options are
                        // silently ignored and no search starts.
                        if (foundMountPoint)
                            Common.ExplorerManager.OnStartSearch(curCase.CaseNode, commandParser.SearchOptions.SearchInfo);
                    }

                    // Indexing starts separately for every StorageNode directly under every mount
                    // point, each with its own single-node collection and the same default options
                    // object.
                    if (commandParser.NeedIndexing)
                    {
                        IndexTask.IndexingOptions options = new IndexTask.IndexingOptions();
                        foreach (MountPointNode mountPoint in curCase.CaseNode.Nodes)
                        {
                            foreach (INode node in mountPoint.Nodes)
                            {
                                if (node is StorageNode)
                                {
                                    Common.ExplorerManager.OnStartIndexing(new INodeCollection(node), options);
                                    // One information box is shown per storage started, so a case
                                    // with two storages under one mount point and one under
                                    // another shows three boxes, each modal to parentForm.
                                    MessageBox.Show(parentForm, Common.ResourceManager.GetMessage("IndexingStarted"), Common.ResourceManager.GetHeader("Information"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Restoring here, not after the try block, means the caller's passive mode
                    // survives an exception from MountItems, OnStartSearch or OnStartIndexing.
                    contextParamsProcessor.PassiveMode = isPassiveMode;
                }
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Initializes P2CModel.Model object.
        /// </summary>
        private void Init()
        {
            // store the delegates, otherwise they will be GCed as soon as we are out of ctor
            dongleFailCallback = dongleProcessor.DongleFail;
            // These three fields hold the dongleProcessor handlers that Common.Model.Init receives
            // below; the fields must be assigned before the Init call passes them.
            dongleForceCloseCallback = dongleProcessor.DongleForceClose;
            dongleFoundCallback = dongleProcessor.DongleFound;

            // Plugins are looked up in a "plugins" folder beside the executable, and logs go to a
            // "Logs" folder under the project's log folder; both paths are joined with
            // NameChecker.PathCombine.
            Common.Model.Init(Common.Config, Common.ImageKeeper, 
                UtilsLib.Utills.NameChecker.PathCombine(AppDomain.CurrentDomain.BaseDirectory, "plugins"),
                CommanderControlLib.Common.AppInstanceMutexName,
                UtilsLib.Utills.NameChecker.PathCombine(P2CModel.ProjectsDefinition.LogFolder, "Logs"),
                P2CDatabase.DataProviderManager.Self,
                dongleFailCallback, dongleForceCloseCallback, dongleFoundCallback, (P2CModel.Model.IExifProvider)Common.ExifProvider);
            // Invoke marshals Inv_EndInit onto the thread that owns parentForm and blocks until it
            // returns, so Init does not return before InitFinished has run or failed.
            parentForm.Invoke(new ThreadStart(Inv_EndInit));
        }

        /// <summary>
        /// Finishes form's init - registers form in GuiProcessors and sets flag in Model that init is over.
        /// </summary>
        private void Inv_EndInit()
        {
            try
            {
                // A bound grid with one column is created and disposed on the form's thread before
                // InitFinished; only its construction and column addition matter, since the
                // instance is not kept.
                using (var grid = new Elegant.Grid.BoundGridControl())
                {
                    grid.Columns.Add(new Elegant.Grid.Column());
                }

                // InitFinished runs only if the grid step above succeeds; otherwise the exception
                // goes to ProcessException and InitFinished is skipped.
                this.InitFinished();
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
            }
        }
        

        /// <summary>
        /// Checks that the given parameter is correct config file
        /// </summary>
        /// <param name="path">Full path to config file</param>
        private void CheckCorrectConfigFile(string path)
        {
            // The first line of a valid layout file is expected to contain this text; the check is
            // a plain substring test, not an XML parse.
            string configTagWithParam = @"DockManager";
            // Existence is tested on the configFile field while the reading and deleting below use
            // the path argument; LoadDockContents passes configFile, so the two are the same
            // there.
            if (File.Exists(configFile))
            {
                string fileLine;
                using (StreamReader reader = new StreamReader(path))
                {
                    fileLine = reader.ReadLine();
                }
                // An empty file (ReadLine returns null) or a first line without "DockManager" gets
                // the file deleted, which makes LoadDockContents fall back to the default layout.
                if (fileLine == null || !fileLine.Contains(configTagWithParam))
                    File.Delete(path);
            }
        }

        /// <summary>
        /// Loads contents of docking panels.
        /// </summary>
        private void LoadDockContents()
        {
            #region Check correct config file

            // Runs before the File.Exists test below so a file deleted here is treated as missing
            // and the default layout is restored instead.
            CheckCorrectConfigFile(configFile);

            #endregion

            if (File.Exists(configFile))
            {
                try
                {
                    // A file that passed the first-line check can still fail to parse here; that
                    // failure is treated as corruption rather than being shown to the user.
                    dockPanelManager.LoadLayout(configFile);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex);

                    // When the embedded default resource exists this call never returns, because
                    // the process kills itself; if the resource is missing nothing happens and the
                    // method goes on with the current panels.
                    RestartP2CAfterCorruptedConfig();
                }
            }
            else
            {
                // With no config file the layout comes from the embedded default or, failing that,
                // from InitAllPanels.
                this.RestoreDefaultLayout();
            }
            // Close buttons are hidden after every load path, because a layout loaded from file or
            // resource can carry its own button settings.
            dockPanelManager.ShowCloseButton(taskList.PanelId, false);
            dockPanelManager.ShowCloseButton(commonLog.PanelId, false);
            dockPanelManager.ShowCloseButton(treeViewBookmarks.PanelId, false);

            // Panels docked on the right get an auto-hide button while bottom-docked panels do
            // not, whatever the loaded layout said.
            dockPanelManager.ShowAutoHideButtonForParent(DockingStyle.Right, true);
            dockPanelManager.ShowAutoHideButtonForParent(DockingStyle.Bottom, false);

            // Navbar settings are stored in Common.Config rather than in the layout file, so they
            // are applied separately after the panels.
            LoadNavBarSettings();
        }

        /// <summary>
        /// Loads navbar state and width from config file and applies them to navbar instance.
        /// </summary>
        private void LoadNavBarSettings()
        {
            // The pane state is stored in the config as an integer and cast back to NavPaneState;
            // SaveDockContents writes it with the reverse cast.
            navBarControl.OptionsNavPane.NavPaneState = (NavPaneState)Common.Config.NavBarPaneState;
            // Control.Size returns a Size struct, so the width is changed on a copy and the whole
            // value is assigned back; setting Width on the property directly would not compile.
            var size = navBarControl.Size;
            size.Width = Common.Config.NavBarWidth;
            navBarControl.Size = size;
        }

        /// <summary>
        /// Saves contents of docking panels.
        /// </summary>
        private void SaveDockContents()
        {
            try
            {
                // If writing the layout throws, the navbar width and pane state below are not
                // stored either, and the exception is only traced.
                dockPanelManager.SaveLayoutToXML(configFile);
                Common.Config.NavBarWidth = navBarControl.Size.Width;
                Common.Config.NavBarPaneState = (int)navBarControl.OptionsNavPane.NavPaneState;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Restores dock contents to default.
        /// </summary>
        private void RestoreDefaultLayout()
        {
            // Open documents are closed before the panels are rebuilt, so no document tab survives
            // a layout reset.
            this.CloseAllDocuments();

            // The default layout is an embedded resource named "P2CGui.default_dock";
            // GetManifestResourceStream returns null when the assembly has no such resource.
            using (Stream defLayout = this.GetType().Assembly.GetManifestResourceStream("P2CGui.default_dock"))
            {
                if (defLayout != null)
                {
                    dockPanelManager.LoadLayout(defLayout);
                }
                else
                {
                    // Without the embedded layout every panel is removed and the standard set is
                    // recreated in code, so the result still has the bookmarks, log, task list and
                    // properties panels.
                    dockPanelManager.RemoveOnlyAllPanels();
                    InitAllPanels();
                }
            }

            // The properties panel's parent is explicitly denied an auto-hide button after either
            // load path.
            dockPanelManager.ShowAutoHideButtonForParent(this.properties.PanelId, false);

            // Unlike LoadDockContents, which reads the navbar from config, a reset puts the navbar
            // back to its fixed defaults.
            SetDefNavbarSettings();
            Case curCase = null;
            Common.Model.GetActiveCase(out curCase);
            // The active case is looked up after the layout is rebuilt and passed to
            // RestoreBranchedURLs even when no case is active and curCase is still null.
            this.RestoreBranchedURLs(curCase);
        }

        /// <summary>
        /// Restart P2C after some changes in dock controls
        /// </summary>
        private void RestartP2CAfterCorruptedConfig()
        {
            // Overwrites the config file with the embedded default layout and relaunches the
            // executable, so the next start reads a layout that is known to load; without the
            // resource the method does nothing.
            using (Stream defLayout = this.GetType().Assembly.GetManifestResourceStream("P2CGui.default_dock"))
            {
                if (defLayout != null)
                {
                    using (FileStream file = File.Create(configFile))
                    {
                        // The stream is rewound before copying so the whole resource is written
                        // even if it had been read before.
                        defLayout.Seek(0,SeekOrigin.Begin);
                        defLayout.CopyTo(file);
                        // Flushing and closing before the kill below matter: Kill ends the process
                        // at once, so unflushed data would never reach the file.
                        file.Flush();
                        file.Close();

                        var p = new System.Diagnostics.Process();
                        p.StartInfo.FileName = Application.ExecutablePath;
                        // The new instance is started with "/wait"; the handling of that argument
                        // is outside this class.
                        p.StartInfo.Arguments = "/wait";
                        p.Start();
                        // Close only releases this Process object's handle; the launched instance
                        // keeps running.
                        p.Close();
                        // Killing the current process ends it without running any further code,
                        // including the disposal of the using blocks around this line.
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }
                }
            }
        }

        /// <summary>
        /// Set navbar to default position and size
        /// </summary>
        private void SetDefNavbarSettings()
        {
            var size = navBarControl.Size;
            // 300 is the default navbar width applied on every layout reset; SaveDockContents
            // later stores whatever width the user leaves.
            int defWidth = 300;
            size.Width = defWidth;
            navBarControl.Size = size;
            navBarControl.OptionsNavPane.NavPaneState = NavPaneState.Expanded;
        }

        /// <summary>
        /// Initializes all docking panels.
        /// </summary>
        private void InitAllPanels()
        {
            // Layout is suspended so the four panel creations below are laid out once at
            // ResumeLayout instead of after each call.
            this.baseUserControl.SuspendLayout();
            // Bookmarks are docked right and the common log becomes a tab beside them; the task
            // list is docked bottom with properties as its tab, and the tabbed panels need their
            // host's PanelId, so the hosts must be created first.
            dockPanelManager.CreateDockPanel(treeViewBookmarks, DockingStyle.Right, DockVisibility.Visible, TabsPosition.Bottom);
            dockPanelManager.ShowCloseButton(treeViewBookmarks.PanelId, false);
            dockPanelManager.CreateDockPanelAsTab(commonLog, treeViewBookmarks.PanelId, DockVisibility.Visible, TabsPosition.Bottom);
            dockPanelManager.ShowCloseButton(commonLog.PanelId, false);
            dockPanelManager.CreateDockPanel(taskList, DockingStyle.Bottom, DockVisibility.Visible);
            dockPanelManager.ShowCloseButton(taskList.PanelId, false);
            dockPanelManager.CreateDockPanelAsTab(properties, taskList.PanelId, DockVisibility.Visible);
            this.baseUserControl.ResumeLayout();
        }

        /// <summary>
        /// Hide all views one or another time
        /// </summary>
        private void HidePanels()
        {
            // Hides each of the fourteen viewer panels listed here by PanelId; panels not listed,
            // such as bookmarks, log, task list and properties, keep their visibility.
            dockPanelManager.HidePanel(this.textViewer.PanelId);
            dockPanelManager.HidePanel(this.extractedTextViewer.PanelId);
            dockPanelManager.HidePanel(this.hexViewer.PanelId);
            dockPanelManager.HidePanel(this.textViewerFileSlack.PanelId);
            dockPanelManager.HidePanel(this.hexViewerFileSlack.PanelId);
            dockPanelManager.HidePanel(this.fileViewer.PanelId);
            dockPanelManager.HidePanel(this.streamsView.PanelId);
            dockPanelManager.HidePanel(this.thumbnails.PanelId);
            dockPanelManager.HidePanel(this.emailContent.PanelId);
            dockPanelManager.HidePanel(this.attachControl.PanelId);
            dockPanelManager.HidePanel(this.chatRtf.PanelId);
            dockPanelManager.HidePanel(this.textInfoControl.PanelId);
            dockPanelManager.HidePanel(this.regSecurityView.PanelId);
            dockPanelManager.HidePanel(this.tallevioControl.PanelId);
        }

        private void CloseAllDocuments()
        {
            // Closes every open document tab through the tab manager; RestoreDefaultLayout calls
            // it before rebuilding the panels.
            documentTabManager.CloseAllDocuments();
        }

        #region event handling

        /// <summary>
        /// Event is throw from ribbon's button.
        /// </summary>
        private void OnAddEvidenceClick(object sender, EventArgs e)
        {
            try
            {
                // The actual add-evidence flow runs in Inv_ExplorerManager_AddNewEvidence;
                // OnNewCaseClick also posts this handler once a new case is created.
                this.Inv_ExplorerManager_AddNewEvidence();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            try
            {
                // Only document tabs hosting a DocumentContainer have navigation history, so back
                // does nothing for any other kind of document.
                var documentContainer = documentTabManager.ActiveDocument.Control as DocumentContainer;
                if (documentContainer != null)
                {
                    // The container is recorded as the content to focus before navigating, under a
                    // lock on the shared ContentToFocus object, so code holding that lock reads
                    // either the old or the new container and never a half-done change.
                    lock (dockViewEventProcessor.ContentToFocus)
                    {
                        dockViewEventProcessor.ContentToFocus.Value = documentContainer;
                    }

                    documentContainer.NavigateBack();
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void OnForwardClick(object sender, EventArgs e)
        {
            try
            {
                // Mirrors OnBackClick, recording the container to focus first and then moving
                // forward in its history.
                var documentContainer = documentTabManager.ActiveDocument.Control as DocumentContainer;
                if (documentContainer != null)
                {
                    lock (dockViewEventProcessor.ContentToFocus)
                    {
                        dockViewEventProcessor.ContentToFocus.Value = documentContainer;
                    }
                    documentContainer.NavigateForward();
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }


        /// <summary>
        /// Event is throw when refreshing visible part of UI.
        /// </summary>
        private void OnRefreshClick(object sender, EventArgs e)
        {
            try
            {
                // Remember.
                if (documentTabManager.ActiveDocument != null)
                {
                    // A document container with a view and an active node is refreshed by
                    // reopening its URL; every other active document is refreshed only if it is a
                    // LogicalDiskView.
                    var documentContainer = documentTabManager.ActiveDocument.Control as DocumentContainer;
                    if (documentContainer != null && documentContainer.View != null && documentContainer.View.ActiveNode != null)
                    {
                        lock (dockViewEventProcessor.ContentToFocus)
                        {
                            dockViewEventProcessor.ContentToFocus.Value = documentContainer;
                        }

                        // The URL of the selected node is preferred; when the view has none, the
                        // active node's own URL is used, so the refresh reopens the same place the
                        // user was looking at.
                        string url = documentContainer.View.URLToSelectedNode;
                        if (url == null)
                        {
                            url = documentContainer.View.ActiveNode.URL;
                        }

                        // The selection is cleared before the node is cleared and the view closed,
                        // so listeners do not keep a node whose contents are about to be dropped.
                        dockViewEventProcessor.OnNodeSelected(null);

                        documentContainer.View.ActiveNode.Clear();
                        // Opening a null view detaches the current view; the URL captured above
                        // then reopens it from scratch through SafeOpenURL.
                        documentContainer.OpenView(null);

                        // Refresh.
                        documentContainer.SafeOpenURL(url);
                    }
                    else 
                    {
                        if (documentTabManager.ActiveDocument.Control is LogicalDiskView)
                        {
                            mountStorageControler.OnRefresh();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void OnRefreshAllClick(object sender, EventArgs e)
        {
            try
            {
                if (documentTabManager.ActiveDocument != null)
                {
                    // A logical disk view refreshes only its storage list and returns, without
                    // refreshing the case.
                    if (documentTabManager.ActiveDocument.Control is LogicalDiskView)
                    {
                        mountStorageControler.OnRefresh();
                        return;
                    }
                }
                Case curCase = null;
                Common.Model.GetActiveCase(out curCase);
                if (curCase == null)
                    return;

                // The form is disabled for the whole refresh and re-enabled by the callback passed
                // to StartRefresh, which runs when that refresh completes; with no active case the
                // form is never disabled.
                parentForm.Enabled = false;
                StartRefresh(null,
                    new ThreadStart(() =>
                    {
                        parentForm.Enabled = true;
                    }));
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
        /// <summary>
        /// Walks the tree depth-first and handles children before their parent, hiding empty
        /// mailbox folders when isHide is true and reinserting them into their parent otherwise;
        /// only NEMX_MailboxNode instances whose IsEmpty returns true are touched.
        /// </summary>
        private void UpdateFolderVisibility(INode node, bool isHide)
        {
            try
            {
                foreach (INode child in node.Nodes)
                {
                    this.UpdateFolderVisibility(child, isHide);
                }
                if (node is NEMX_MailboxNode)
                {
                    NEMX_MailboxNode folderNode = (NEMX_MailboxNode)node;
                    if (folderNode.IsEmpty())
                    {
                        if (isHide)
                        {
                            // Hiding removes the folder through its own OnRemove, while showing
                            // asks the parent, cast to BaseContainerNode, to insert it again.
                            folderNode.OnRemove(folderNode);
                        }
                        else
                        {
                            ((BaseContainerNode)folderNode.Parent).OnInsert(folderNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Each recursion level has its own handler, so an exception under one child is
                // reported and the walk continues with that child's siblings.
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Event is thrown when search ribbon button is pressed.
        /// </summary>
        private void OnStartSearch(object sender, System.EventArgs e)
        {
            try
            {
                Case curCase = null;
                Common.Model.GetActiveCase(out curCase);
                if (curCase == null)
                    return;

                // ObjectRef wraps the bool so SearchEnabledCheck can report through it whether the
                // selection is a group; the search starts only if that check returns true.
                ObjectRef<bool> isMulti = new ObjectRef<bool>(false);
                if (this.SearchEnabledCheck(isMulti))
                {
                    // A multi-selection searches all nodes of the last selected group; otherwise
                    // only the last single selected node is searched.
                    if (isMulti.Value)
                    {
                        Common.ExplorerManager.OnOpenSearch(this.dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes);
                    }
                    else
                    {
                        Common.ExplorerManager.OnOpenSearch(this.dockViewEventProcessor.LastSelectedNode);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
        /// <summary>
        /// Event is thrown when keyword search ribbon button is pressed.
        /// </summary>
        private void OnStartKeywordSearch(object sender, System.EventArgs e)
        {
            try
            {
                Case curCase = null;
                Common.Model.GetActiveCase(out curCase);
                if (curCase == null)
                    return;

                // Same selection rules as OnStartSearch, but the keyword search dialog is opened
                // instead.
                ObjectRef<bool> isMulti = new ObjectRef<bool>(false);
                if (this.SearchEnabledCheck(isMulti))
                {
                    if (isMulti.Value)
                    {
                        Common.ExplorerManager.OnOpenKeywordSearch(this.dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes);
                    }
                    else
                    {
                        Common.ExplorerManager.OnOpenKeywordSearch(this.dockViewEventProcessor.LastSelectedNode);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Returns the first StorageNode directly under the mount point, or null for a null mount
        /// point or one without any storage child.
        /// </summary>
        private StorageNode GetStorageChild(MountPointNode mountPoint)
        {
            if (mountPoint == null)
                return null;
            StorageNode storageNode = null;
            foreach (INode node in mountPoint.Nodes)
            {
                storageNode = node as StorageNode;
                if (storageNode != null)
                    return storageNode;
            }
            return null;
        }

        /// <summary>
        /// Event is thrown when index ribbon button is pressed.
        /// </summary>
        private void OnStartIndexingClick(object sender, System.EventArgs e)
        {
            try
            {
                // Indexing is refused entirely when CheckCaseProduct returns false.
                if (!this.CheckCaseProduct()) return;
                INodeCollection nodes = null;
                // A node group selection takes precedence over a single selected node; with
                // neither, nothing is indexed.
                if (this.dockViewEventProcessor.LastSelectedNodeGroup != null)
                {
                    nodes = this.dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes;
                }
                else if (this.dockViewEventProcessor.LastSelectedNode != null)
                {
                    MountPointNode mountPoint = this.dockViewEventProcessor.LastSelectedNode as MountPointNode;
                    if (mountPoint == null)
                    {
                        nodes = new INodeCollection(this.dockViewEventProcessor.LastSelectedNode);
                    }
                    else
                    {
                        //Selected mount point to start indexing might have invoked to start loading of extended data (Internet activites). 
                        //In such a case index creation should not start so we have to change node to the storage.
                        INode node = GetStorageChild(mountPoint);
                        // A mount point without a storage child leaves nodes null, so indexing is
                        // skipped rather than started on the mount point itself.
                        if (node != null)
                            nodes = new INodeCollection(node);
                    }
                }
                if (nodes != null && nodes.Count > 0)
                {
                    // The selected nodes go to the file sorting wizard options with an empty
                    // feature list; an empty group selection is skipped by the Count check above.
                    Common.ExplorerManager.OnStartIndexingNodes(new CommanderControlLib.Wizards.NewWizard.FileSortingWizard.FileSortingWizardOptions(nodes, true, new List<P2CTypes.FeatureType>()));
                }
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
            }
        }

        /// <summary>
        /// Event is thrown when index report ribbon button is pressed.
        /// </summary>
        private void OnIndexReportClick(object sender, System.EventArgs e)
        {
            try
            {
                IndexReportControl view = null;
                // Only one index report tab is kept: an existing one is activated and the method
                // returns, and a new control is created only when none is found.
                foreach (var doc in documentTabManager.Documents)
                {
                    view = doc.Control as IndexReportControl;
                    if (view != null)
                    {
                        documentTabManager.ActivateDocument((DevExpress.XtraBars.Docking2010.Views.Tabbed.Document)doc);
                        return;
                    }
                }
                view = new IndexReportControl();
                documentTabManager.ShowDocument(view);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Event is thrown when log ribbon button is pressed.
        /// </summary>
        private void OnLogHistoryClick(object sender, System.EventArgs e)
        {
            try
            {
                LogViewerControl view = null;
                // Same single-tab rule as the index report, applied to the log viewer.
                foreach (var doc in documentTabManager.Documents)
                {
                    view = doc.Control as LogViewerControl;
                    if (view != null)
                    {
                        documentTabManager.ActivateDocument((DevExpress.XtraBars.Docking2010.Views.Tabbed.Document)doc);
                        return;
                    }
                }
                view = new LogViewerControl();
                documentTabManager.ShowDocument(view);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Event is thrown when print ribbon button is pressed.
        /// </summary>
        private void OnPrintClick(object sender, System.EventArgs e)
        {
            // Print can be raised from another thread, so the call is marshalled with Invoke onto
            // the form's thread, where the dialogs below are shown.
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new DefaultEventDelegate(this.Inv_Print), new object[] { sender, e });
                return;
            }

            this.Inv_Print(sender, e);
        }

        private void Inv_Print(object sender, System.EventArgs e)
        {
            try
            {
                INode node = this.dockViewEventProcessor.LastSelectedNode;
                // A single selected message is printed alone; in every other case, including when
                // the single selection is not a message, the message nodes of the last selected
                // group are collected instead.
                if (node != null && node is NEMX_MessageNode)
                {
                    PrintOptionsForm printForm = new PrintOptionsForm(new INodeCollection(node));
                    printForm.ShowDialog(parentForm);
                }
                else
                {
                    INodeCollection msgs = new INodeCollection();
                    if (this.dockViewEventProcessor.LastSelectedNodeGroup != null)
                    {
                        foreach (INode msgNode in this.dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes)
                        {
                            if (msgNode is NEMX_MessageNode)
                            {
                                msgs.Add(msgNode);
                            }
                        }
                    }
                    // When the group holds no message nodes, or no group exists, no dialog is
                    // shown.
                    if (msgs.Count != 0)
                    {
                        PrintOptionsForm printForm = new PrintOptionsForm(msgs);
                        printForm.ShowDialog(parentForm);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Event is thrown when export ribbon button is pressed.
        /// </summary>
        private void OnExportCheckedClick(object sender, System.EventArgs e)
        {
            try
            {
                // Both arguments are null here; the export handler decides what to export from
                // them.
                Common.ExplorerManager.OnExportData(null, null);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void OnGenerateReportClick(object sender, System.EventArgs e)
        {
            try
            {
                Case curCase = null;
                // Unlike the other handlers there is no null check after this call.
                Common.Model.GetActiveCaseThrow(out curCase);
                // A changed case must be saved before a report is built; answering No aborts
                // without opening the wizard.
                if (curCase.Changed)
                {
                    DialogResult changed = MessageBox.Show(parentForm, string.Format(Common.ResourceManager.GetMessage("ReportCaseChagedWarning"), curCase.CaseNode.Name), Common.ResourceManager.GetHeader("ReportsWizard.Save"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (changed == DialogResult.Yes)
                    {
                        // Paths starting with "\" or "//" are network paths and skip the
                        // free-space check; for a local path the drive letter is its first
                        // character, so "D:\Cases\a" checks drive "D".
                        if (!curCase.Path.StartsWith(@"\") && !curCase.Path.StartsWith(@"//"))
                        {
                            var drive = new DriveInfo(curCase.Path[0].ToString());
                            // If the drive has less free space than Config.MinCaseSize, the user
                            // is warned and both the save and the report are abandoned.
                            if (Common.Config.MinCaseSize > drive.TotalFreeSpace)
                            {
                                MessageBox.Show(Common.ResourceManager.GetMessage("LowSpaceSavingCase2"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);            
                                return;
                            }
                        }

                        curCase.Save();
                    }
                    else
                        return;
                }
                // The task is built only when the wizard closes with OK; cancelling leaves the
                // case saved but creates no report.
                var wizard = new CommanderControlLib.Wizards.NewWizard.ReportsWizard.ReportsWizard(GetReportWizardSettings());
                if (wizard.ShowDialog(parentForm) == DialogResult.OK)
                {
                    ExtendReportTask rt = new ExtendReportTask(wizard.ReportType);                 
                    rt.Report.InvestigatorInfo = wizard.CaseInfo;
                    rt.Report.NewReportSettings = wizard.ReportSettings;
                    rt.Report.FolderPath = wizard.OutputPath;
                    // The task records the case path as its source and the wizard's output folder
                    // as its destination.
                    rt.Info.Source = curCase.Path;
                    rt.Info.Destination = wizard.OutputPath;


                    P2CModel.NativeWrappers.RegistrationStatus status = P2CModel.NativeWrappers.LicenseInfo.RegistrationStatus;
                    // Registered and demo-with-settings licenses read the license owner; with an
                    // owner the version text gets the owner in upper case, so owner "abc" gives
                    // "<name> v.<version> ABC".
                    if (status == P2CModel.NativeWrappers.RegistrationStatus.Registered || status == P2CModel.NativeWrappers.RegistrationStatus.DemoWSettings)
                    {
                        Dictionary<string, string> licParams = new Dictionary<string, string>();
                        string productName, productVersion;                        
                        P2CModel.NativeWrappers.LicenseInfo.GetLicenseInfo(out productName, out productVersion, licParams);
                        string owner = null;
                        licParams.TryGetValue(P2CModel.NativeWrappers.LicenseInfo.LicenseOwner, out owner);

                        // A registered build without an owner uses
                        // CommonProjectDefinitions.ProductVersion, while the other two branches
                        // use Application.ProductVersion.
                        if (string.IsNullOrEmpty(owner))
                            rt.Report.P2cVersion = Application.ProductName + " v." + CommonProjectDefinitions.ProductVersion;
                        else
                            rt.Report.P2cVersion =  Application.ProductName + " v." + Application.ProductVersion + " " + owner.ToUpper();
                    }
                    else rt.Report.P2cVersion =  Application.ProductName + " v." + Application.ProductVersion;
                    
                    if (wizard.SuppFiles != null)
                        rt.Report.SuppFiles.AddRange(wizard.SuppFiles.ToArray());

                    // Adding the task to the model's pool is the last step; the report itself is
                    // produced by the queued task.
                    Common.Model.TaskPool.Add(rt);
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Starts/stops counter computing.
        /// </summary>
        private void ProcessCounting(ICounterManager counter)
        {
            // Toggles a single counter: a running forced computation is stopped, otherwise one is
            // started.
            if (counter.ForceComputingRunning)
                counter.StopForceCompute();
            else
                counter.StartForceCompute();
        }

        /// <summary>
        /// Run force compute for all mount points in a case.
        /// </summary>
        private void CountCase(CaseNode caseNode)
        {
            // Only MountPointNode children are visited; other child types are skipped.
            foreach (INode node in caseNode.Nodes)
            {
                var mountPoint = node as MountPointNode;
                if (mountPoint != null)
                {
                    CountMountPoint(mountPoint);
                }
            }
        }

        /// <summary>
        /// Run force compute for all storage nodes in the mount point.
        /// </summary>
        private void CountMountPoint(MountPointNode mountPointNode)
        {
            foreach (INode node in mountPointNode.Nodes)
            {
                // Each counter is toggled on its own, so with one running and one idle storage a
                // single click stops the first and starts the second.
                var counter = node as ICounterManager;
                if (counter != null)
                {
                    ProcessCounting(counter);
                }
            }
        }

        /// <summary>
        /// Event is thrown when start counting ribbon button is pressed.
        /// </summary>
        private void OnStartCountingClick(object sender, EventArgs e)
        {
            try
            {
                // A node that is itself a counter is toggled directly; a case node toggles every
                // storage in all its mount points, and a mount point toggles its own storages.
                var node = this.dockViewEventProcessor.LastSelectedNode;
                var counter = node as ICounterManager;
                if(counter != null)
                {
                    ProcessCounting(counter);
                }
                else if(node is CaseNode)
                {
                    CaseNode caseNode = node as CaseNode;
                    CountCase(caseNode);
                }
                else if (node is MountPointNode)
                {
                    MountPointNode mountPointNode = node as MountPointNode;
                    CountMountPoint(mountPointNode);
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
            
        }

        private void menuItemRegisterClick(object sender, EventArgs e)
        {
            try
            {
                bool validKeyIsAdded;
                // Registration success is reported only when the license wizard returns true.
                if (CommanderControlLib.Registration.ShowLicenseWizard(false, out validKeyIsAdded))
                {
                    Common.ExplorerManager.OnRegisterSuccess();
                }
            }
            catch(Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Event should be throws when new case was created.
        /// </summary>
        private void OnNewCaseClick(object sender, System.EventArgs e)
        {
            try
            {
                // DoNewCase calls this delegate with the created case, or with null when no case
                // results, in which case nothing follows.
                DoNewCase(delegate (Case _case)
                {
                    if (_case != null)
                    {
                        // appClosed is checked under syncAppClosed, so the add-evidence step is
                        // posted only while that flag is not set.
                        lock (syncAppClosed)
                        {
                            if (!this.appClosed)
                            {
                                // BeginInvoke queues OnAddEvidenceClick on the form's thread with
                                // the original sender and arguments, so evidence selection opens
                                // after the new-case flow returns instead of nesting inside it.
                                this.parentForm.BeginInvoke(new EventHandler(OnAddEvidenceClick), new object[] { sender, e });
                            }
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Failures of DoNewCase itself are passed to ProcessException; failures inside the
                // posted add-evidence handler are handled there.
                this.ProcessException(ex);
            }
        }

        #endregion
    }
}
