/*
 * Wires the main window's navigation bar, dock panels and close/load sequence to model and
 * explorer events. Model callbacks that may arrive off the UI thread are marshalled onto
 * parentForm with Invoke or BeginInvoke, and their Inv_ counterparts do the work and report
 * failures through the explorer manager. Closing takes two passes: the first, with realClose
 * unset, saves state, cancels the close and shows a waiting dialog whose work runs
 * ClosingThreadRun. That work sets realClose and posts a second close, which then goes through.
 * forceClose skips both passes, and OnMainFormLoad needs the task pool made before Hook.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CommanderControlLib.CmdProcessing;
using CommanderControlLib.Controls;
using CommanderControlLib.DevExpressForms.WelcomeFormWizard;
using CommanderControlLib.EventProcessors;
using CommanderControlLib.Forms;
using CommanderControlLib.Managers;
using CommanderControlLib.NavigationBarGroups;
using CommanderControlLib.Views;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraNavBar;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using UtilsLib.Generic;
using UtilsLib.Utills;
using dorlafen.Controls;
using dorlafen.Interfaces.CaseDB;

namespace P2CGui.Constructor
{
    public partial class Constructor
    {
        #region Event handlers

        /// <summary>
        /// Handle event, generated when CaseData changed
        /// </summary>
        void Inv_Model_CaseDataChanged(Case _case)
        {
            try
            {
                // The active case is read before the explorer is told of the change, so the
                // comparison below uses the case that was active when the event arrived.
                Case activeCase;
                Common.Model.GetActiveCase(out activeCase);
                Common.ExplorerManager.OnCaseDataChangedGUI(_case);

                //Additional tasks, depends on case state

                if (activeCase == _case)
                {
                    //Active case changed to null
                    if (_case == null)
                    {
                        // Reached when both the event's case and the active case are null, meaning
                        // no case is open, so the window title falls back to the plain application
                        // title.
                        parentForm.Text = CommanderControlLib.Common.GetApplicationTitleByRegistrationStatus();

                    }
                    //Case changed
                    else
                    {
                        // Only the active case is saved here, and only when it reports unsaved
                        // changes; changes to other cases are passed to the explorer but not
                        // saved.
                        if (_case.Changed)
                        {
                            _case.Save();
                        }
                    }
                }
            }
            catch(Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Returns at once: the delegate's BeginInvoke runs HashedDataBaseChangedThreadRun on a
        /// thread-pool thread, so re-reading the types tree does not block the caller.
        /// </summary>
        void Model_HashesDatabaseChanged(bool updateGrid)
        {
            new HashesDatabaseChangedDelegate(HashedDataBaseChangedThreadRun).BeginInvoke(updateGrid, null, null);
        }

        private void HashedDataBaseChangedThreadRun(bool updateGrid)
        {
            // Set only inside the interlocked access when an active case exists, so the UI refresh
            // in finally is skipped when no case is open or the access failed before re-reading.
            bool needUpdate = false;
            try
            {
                // The re-read happens under the model's interlocked access to the active case, so
                // the case cannot be swapped while its types root node is being re-read.
                P2CModel.Model.Model.MainModel.ActiveCaseInterlockedAccess(_case =>
                    {
                        if (_case != null)
                        {
                            _case.TypesRootNode.ReRead();
                            needUpdate = true;
                        }
                    });
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
            finally
            {
                if (needUpdate)
                {
                    // Posted to the UI thread because the table views below belong to the form;
                    // BeginInvoke does not wait, so this worker ends without waiting for the
                    // refresh.
                    parentForm.BeginInvoke(new HashesDatabaseChangedDelegate(Inv_Model_HashesDatabaseChanged), updateGrid);
                }
            }
        }

        private void Inv_Model_HashesDatabaseChanged(bool updateGrid)
        {
            try
            {
                // Iterates over a copy of the document list so that documents opened or closed
                // while tables refresh do not break the enumeration.
                foreach (BaseDocument document in new List<BaseDocument>(documentTabManager.Documents))
                {
                    DocumentContainer container = document.Control as DocumentContainer;
                    if (container == null || container.View == null)
                    {
                        continue;
                    }

                    ITableView tableView = container.View as ITableView;
                    if (tableView == null)
                    {
                        continue;
                    }

                    // Types views are always refreshed; Hashes views only when updateGrid is true.
                    // For example, updateGrid false refreshes a Types table but leaves a Hashes
                    // table as it is.
                    if (container.View.Category == NodeCategory.Types ||
                        (container.View.Category == NodeCategory.Hashes && updateGrid))
                    {
                        tableView.UpdateTable();
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void OnActiveDocumentChanged(object sender, DocumentEventArgs e)
        {
            // Runs before the reentrancy guard, so the view-tab enabled state follows the document
            // count on every call, including nested ones.
            Common.ExplorerManager.OnViewTabsEnable(documentTabManager.Documents.Count > 0);
            // Guard against reentry: the calls below can change the active document again, and
            // this flag makes any nested call return after the tab update.
            if (lockActiveDocumentChanged)
            {
                return;
            }
            try
            {
                lockActiveDocumentChanged = true;
                // Work is done only when the active document really differs from the one recorded
                // last time, so repeated events for the same tab cost nothing.
                if (lastDocument != documentTabManager.ActiveDocument)
                {
                    bool needPopulate = true;

                    //Save history node and focused control
                    DocumentContainer prevDoc = null;
                    if (lastDocument != null && lastDocument.Control is DocumentContainer)
                    {
                        prevDoc = (DocumentContainer)lastDocument.Control;
                    }
                    if (prevDoc != null)
                    {
                        // Remembers which dock viewer was selected in the document being left, so
                        // it can be reactivated when the user comes back to that tab.
                        prevDoc.LastActiveDockPanel = dockViewEventProcessor.LastSelectedViewer;

                        if (prevDoc.View != null)
                        {
                            // Reading of the old view's node is stopped before the new view starts
                            // reading its own, so two views are not reading at once.
                            prevDoc.View.StopReadingNode();
                            prevDoc.View.OnLeave();
                        }

                        // When the previous tab was closed rather than just left, the new view is
                        // told not to repopulate.
                        if (prevDoc.Closed)
                        {
                            needPopulate = false;
                        }
                    }
                    //Process new active document
                    lastDocument = documentTabManager.ActiveDocument;
                    DocumentContainer doc = null;
                    if (documentTabManager.ActiveDocument != null && documentTabManager.ActiveDocument.Control is DocumentContainer)
                    {
                        doc = (DocumentContainer)documentTabManager.ActiveDocument.Control;
                    }

                    // Lets the new view handle the change with the populate flag worked out above;
                    // a null doc, such as when the last tab closes, is ignored there.
                    UpdateDocumentContainer(doc, needPopulate);

                    UpdateRefreshButtons(doc);

                    // The explorer is notified after the refresh buttons are set, using the node
                    // last selected in the dock views.
                    Common.ExplorerManager.OnActiveDocumentChanged(dockViewEventProcessor.LastSelectedNode);
                    
                    IDocumentContent content = null;
                    if (lastDocument != null && lastDocument.Control is IDocumentContent)
                    {
                        content = ((IDocumentContent)lastDocument.Control);
                    }
                    // Content is null when no document is active or its control is not an
                    // IDocumentContent, so listeners are told the dock content was cleared.
                    Common.ExplorerManager.OnDockContentChanged(content);

                    if (doc != null && doc.View != null)
                    {
                        // Node reading and OnEnter for the new view run after every notification
                        // above, mirroring StopReadingNode and OnLeave on the old view.
                        doc.View.ReadNode();
                        doc.View.OnEnter();

                        if (doc.LastActiveDockPanel != null && doc.LastActiveDockPanel is IDockPanel)
                        {
                            dockPanelManager.ActivateDockPanel((IDockPanel)doc.LastActiveDockPanel);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
            finally
            {
                // Released in finally so an exception in the body cannot leave later document
                // changes ignored for good.
                lockActiveDocumentChanged = false;
            }
        }

        private void OnActiveContentChanged(object sender, EventArgs e)
        {
            try
            {
                // The last selected viewer is recorded only while the event processor allows it,
                // so panel activation it does itself can leave that viewer unchanged.
                if (dockViewEventProcessor.EnableSelectedViewer)
                {

                    IDockViewer viewer =
                        dockPanelManager.GetActivePanelContent() as IDockViewer;

                    // A non-viewer panel becoming active keeps the previous viewer as the last
                    // selected one.
                    if (viewer != null)
                    {
                        dockViewEventProcessor.LastSelectedViewer = viewer;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        #endregion

        #region Event processing

        

        void Model_ReplaceDefaultDatabase(DatabaseType type, ObjectRef<bool> isReplace)
        {
            if (parentForm.InvokeRequired)
            {
                // Invoke is synchronous, so the caller's isReplace holds the user's answer by the
                // time this returns, whichever thread raised the event.
                parentForm.Invoke(new ReplaceDefaultDatabaseDelegate(Inv_Model_ReplaceDefaultDatabase), type, isReplace);
            }
            else
            {
                Inv_Model_ReplaceDefaultDatabase(type, isReplace);
            }
        }

        void Inv_Model_ReplaceDefaultDatabase(DatabaseType type, ObjectRef<bool> isReplace)
        {
            try
            {
                string message;
                // Only two database types ask the user; for any other type the method returns
                // without touching isReplace, leaving the caller's value in place.
                if (type == DatabaseType.NDSL)
                {
                    message = Common.ResourceManager.GetMessage("ReplaceNistDatabase");
                }
                else if (type == DatabaseType.WDSL)
                {
                    message = Common.ResourceManager.GetMessage("ReplaceTallevioDatabase");
                }
                else
                {
                    return;
                }

                // A null owner shows the box without a parent window; OK means replace, and Cancel
                // or closing the box means keep.
                DialogResult res =
                    MessageBox.Show(null, message, Common.ResourceManager.GetMessage("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (res == DialogResult.OK)
                {
                    isReplace.Value = true;
                }
                else
                {
                    isReplace.Value = false;
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        

        void Model_PipeConnectionDisconnected(Connection connection)
        {
            // Synchronous Invoke: the model thread waits until the UI thread has taken this
            // disconnect.
            parentForm.Invoke(new ConnectionDelegate(Inv_Model_PipeConnectionDisconnected), connection);
        }

        void Inv_Model_PipeConnectionDisconnected(Connection connection)
        {
            try
            {
                // StartRefresh is given three callbacks: an empty first one, a second that drops
                // this connection from the case settings, and a third that closes the main form.
                StartRefresh(s => 
                    {
                    },

                    delegate()
                    {
                        // The connection's storage node is its local system node.
                        P2CModel.NodesLogic.StorageNode storageNode = (P2CModel.NodesLogic.StorageNode)connection.LocalSystemNode;
                        // The cast expects the connection's local system node to be a storage
                        // node; the connection is removed under that node's parent and id, with
                        // the connection's parameters.
                        storageNode.ParentCase.CaseSettings.RemoveConnection(storageNode.Parent, storageNode.Id, connection.Parameters);
                    },
                    delegate()
                    {
                        parentForm.Close();
                    });
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        #endregion

        #region GUI events processing routines

        private void UpdateDocumentContainer(DocumentContainer doc, bool needPopulate)
        {
            // Nothing happens unless there is a view and an active document;
            // OnActiveDocumentChanged is called only when this container is the active document's
            // control.
            if (doc != null && doc.View != null &&
                documentTabManager.ActiveDocument != null)
            {
                if (doc == documentTabManager.ActiveDocument.Control)
                {
                    doc.View.OnActiveDocumentChanged(needPopulate);
                }

                bool navigateBack = false;
                bool navigateForward = false;
                bool enableTreeSearchControl = false;
                // The three flags are filled in by the container and then dropped here, so only
                // what the call does inside the container matters.
                doc.ChechNavigateButtons(ref navigateBack, ref navigateForward,
                                         ref enableTreeSearchControl);
            }
        }

        private void UpdateRefreshButtons(DocumentContainer doc)
        {
            bool refreshEnable = false;
            // In P2C builds refresh is also enabled when the active document is a logical disk
            // view, even with no active node; otherwise a view with an active node is required.
            if (ConditionalCompilation.P2C())
            {
                // Example: no DocumentContainer but a logical disk view as active document gives
                // true in P2C builds and false in others.
                refreshEnable = ((doc != null && doc.View != null && doc.View.ActiveNode != null) ||
                                 (documentTabManager.ActiveDocument != null &&
                                  documentTabManager.ActiveDocument.Control is mm.GUI.Views.LogicalDiskView));
            }
            else
            {
                refreshEnable = (doc != null && doc.View != null && doc.View.ActiveNode != null);
            }
            Common.ExplorerManager.OnEnableRefresh(refreshEnable);
        }

        #endregion

        #region Logging

        private void guiLog_Log(string pluginId, string buffer)
        {
            // The plugin id is passed as the trace category, so each line of the trace output is
            // tagged with the plugin that wrote it.
            Trace.WriteLine(buffer, pluginId);
        }


        #endregion

        private void Model_UseLocalConnection(ObjectRef<bool> val)
        {
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new UseLocalConnectionDelegate(Inv_Model_UseLocalConnection), val);
            }
            else
            {
                Inv_Model_UseLocalConnection(val);
            }
        }

        private void Inv_Model_UseLocalConnection(ObjectRef<bool> val)
        {
            try
            {
                // Yes sets val to true for the model; No leaves val unchanged and turns off the
                // error box that a later reconnection failure would show.
                DialogResult res = MessageBox.Show(parentForm, Common.ResourceManager.GetMessage("ReconnectionLimitExceed"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (res == DialogResult.Yes)
                {
                    val.Value = true;
                }
                else
                {
                    showReconnectError = false;
                }
            }
            catch (Exception ex)
            {
                Inv_ProcessException(ex);
            }
        }

        private void Model_ReconnectionError(Exception exx)
        {
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new ReconnectionErrorDelegate(Inv_Model_ReconnectionError), exx);
            }
            else
            {
                Inv_Model_ReconnectionError(exx);
            }
        }

        private void Inv_Model_ReconnectionError(Exception exx)
        {
            try
            {
                Trace.WriteLine(exx);
                if (showReconnectError)
                {
                    // The exception's message is used as a resource key, so the box shows the
                    // localized text stored under that key.
                    string message = Common.ResourceManager.GetMessage(exx.Message);
                    MessageBox.Show(parentForm, message, Common.ResourceManager.GetHeader("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // forceClose makes the closing handler return at once, so the form closes without
                // the save-and-wait path.
                forceClose = true;
                parentForm.Close();
            }
            catch (Exception ex)
            {
                Inv_ProcessException(ex);
            }
        }

        private void ExplorerManager_ReadNextFailed(int skippedItems)
        {
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new BaseContainerNode.ReadNextFailedDelegate(Inv_ExplorerManager_ReadNextFailed), skippedItems);
            }
            else
            {
                Inv_ExplorerManager_ReadNextFailed(skippedItems);
            }
        }

        private void Inv_ExplorerManager_ReadNextFailed(int skippedItems)
        {
            try
            {
                string message = null;
                // A positive count gives the formatted message with the number of unparsed items,
                // e.g. 3 fills in 3; zero or less gives the message that processing stopped.
                if (skippedItems > 0)
                {
                    message = String.Format(Common.ResourceManager.GetMessage("ItemsCouldNotBeParsed"), skippedItems);
                }
                else
                {
                    message = Common.ResourceManager.GetMessage("EvidenceProcessingStopped");
                }

                MessageBox.Show(parentForm, message, Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                Inv_ProcessException(ex);
            }
        }

        void ExplorerManager_RegisterHotKey(Keys pressedKey, HotKeyCommandDelegate command)
        {
            try
            {
                // Dictionary.Add throws on a key that is already present, so registering the same
                // combination twice is reported as an exception and the first command stays.
                hotKeysMap.Add(pressedKey, command);
            }
            catch (Exception exp)
            {
                Common.ExplorerManager.OnProcessException(exp);
            }
        }

        void ExplorerManager_HotKeyPressed(Keys pressedKey, Keys modifierKeys)
        {
            try
            {
                HotKeyCommandDelegate command;
                // The lookup key joins the key and the modifiers, so a command must be registered
                // with its modifiers, e.g. Keys.F | Keys.Control; an unknown combination leaves
                // command null and nothing runs.
                hotKeysMap.TryGetValue(pressedKey | modifierKeys, out command);
                if (command != null)
                {
                    command();
                }
            }
            catch (Exception exp)
            {
                Common.ExplorerManager.OnProcessException(exp);
            }
        }

        #region BuildGui

        private void BuildNavBar()
        {
            // BeginInit and EndInit bracket the whole setup so the bar applies its skin, groups
            // and style together.
            navBarControl.BeginInit();

            navBarControl.LookAndFeel.SkinName = "P2C_NavPane";
            navBarControl.LookAndFeel.UseDefaultLookAndFeel = false;
            navBarControl.BorderStyle = BorderStyles.Flat;
            navBarControl.Dock = DockStyle.Left;

            /// <summary>
            /// Color of top-left pane with search control
            /// </summary>
            navBarControl.Appearance.NavigationPaneHeader.BackColor = System.Drawing.Color.FromArgb(79, 117, 139);

            // Groups are built first and the dock area afterwards, because BuildBaseUserControl
            // adds the fill control to the form before the splitter and the bar are added.
            BuildNavBarGroups();
            
            BuildBaseUserControl();
            navBarControl.PaintStyleKind = NavBarViewKind.NavigationPane;

            // The order of these Add calls sets the docking order against the fill control added
            // earlier in BuildBaseUserControl.
            parentForm.Controls.Add(splitterNavBarWithLayout);
            parentForm.Controls.Add(navBarControl);

            splitterNavBarWithLayout.LookAndFeel.SkinName = "P2C_Splitter";
            splitterNavBarWithLayout.LookAndFeel.UseDefaultLookAndFeel = false;

            navBarControl.EndInit();

            // The handler is attached after EndInit, so splitter moves during setup are not
            // clamped.
            splitterNavBarWithLayout.SplitterMoving += new SplitterEventHandler(splitterNavBarWithLayout_SplitterMoving);
        }

        void splitterNavBarWithLayout_SplitterMoving(object sender, SplitterEventArgs e)
        {
            try
            {
                // Width limits: an expanded pane cannot be narrower than 150 pixels, e.g. a drag
                // to 100 is held at 150; a collapsed pane cannot be wider than its own collapsed
                // width.
                int minWidth = 150;
                if (navBarControl.OptionsNavPane.NavPaneState == NavPaneState.Expanded)
                {
                    if (e.SplitX < minWidth)
                    {
                        e.SplitX = minWidth;
                    }
                }
                else
                {
                    int maxWidth = navBarControl.CalcCollapsedPaneWidth();
                    if (e.SplitX > maxWidth)
                    {
                        e.SplitX = maxWidth;
                    }
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Each group pairs a resource caption and an image with one tree view; the order of these
        /// calls is the order of the groups in the bar.
        /// </summary>
        private void BuildNavBarGroups()
        {
            //Case Content
            InitGroup("Controls.NavBarGroup.CaseContent",
                      "GUIControls.NavBarGroup.caseContent.png",
                      treeViewExplorer);

            //Types
            InitGroup("Controls.NavBarGroup.Types",
                      "GUIControls.NavBarGroup.types.png",
                      treeViewTypes);

            //Hashes
            InitGroup("Controls.NavBarGroup.Hashes",
                      "GUIControls.NavBarGroup.hashes.png",
                      treeViewHashes);

            // Subscribed after all groups exist, so adding groups does not trigger it.
            navBarControl.ActiveGroupChanged += navBarControl_ActiveGroupChanged;
        }

        void navBarControl_ActiveGroupChanged(object sender, NavBarGroupEventArgs e)
        {
            try
            {
                NavBarGroupControlContainer container = e.Group.ControlContainer;
                // Only a group holding exactly one control, and that an ITreeControl, changes the
                // active tree view; any other group leaves it as it was.
                if (container != null && container.Controls.Count == 1 && container.Controls[0] is ITreeControl)
                {
                    ITreeControl itc = (ITreeControl)container.Controls[0];
                    Common.ExplorerManager.OnActiveTreeViewChanged(itc);
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        private void InitGroup(string caption, string imagePath, BaseTreeViewControl control)
        {
            BaseGroupItem item = new BaseGroupItem(caption,
                                                   imagePath,
                                                   control);
            // The item's container must be a child of the bar before the group that shows it is
            // added.
            navBarControl.Controls.Add(item.Container);
            navBarControl.Groups.Add(new CustomNavBarGroup(item));
        }

        void InitDocManager()
        {
            // The first list is a subset of the second: all ten panels in it also appear among the
            // nineteen in documentList, which the manager receives separately.
            List<IDockPanel> simpleDocuments = new List<IDockPanel>()
                                     {
                                         properties,
                                         taskList,
                                         thumbnails,
                                         hexViewerFileSlack,
                                         textViewerFileSlack,
                                         emailContent,
                                         chatRtf,
                                         textInfoControl,
                                         regSecurityView,
                                         regValueViewer
                                     };

            List<IDockPanel> documentList = new List<IDockPanel>()
                                     {
                                         treeViewBookmarks,
                                         commonLog,
                                         properties,
                                         taskList,
                                         thumbnails,
                                         streamsView,
                                         hexViewer,
                                         textViewer,
                                         extractedTextViewer,
                                         hexViewerFileSlack,
                                         textViewerFileSlack,
                                         fileViewer,
                                         emailContent,
                                         attachControl,
                                         chatRtf,
                                         textInfoControl,
                                         regSecurityView,
                                         regValueViewer,
                                         tallevioControl
                                     };
            dockPanelManager = new DockPanelManager(
                                        baseUserControl,
                                        simpleDocuments,
                                        documentList);
        }

        void BuildBaseUserControl()
        {
            baseUserControl.SuspendLayout();
            // The dock manager is created inside SuspendLayout, so its panels are set up before
            // any layout pass runs.
            InitDocManager();


            baseUserControl.Dock = DockStyle.Fill;
            baseUserControl.BackColor = Common.Config.DefaultBackgroundColor;

            parentForm.Controls.Add(baseUserControl);

            // ResumeLayout(false) resumes without forcing an immediate layout; the form lays the
            // control out when it next performs layout.
            baseUserControl.ResumeLayout(false);
        }

        private void BuildGuiControls()
        {
            BuildNavBar();
        }
        #endregion

        #region ParentForm Thread

        /// <summary>
        /// On MainForm closing, save all
        /// </summary>
        public void OnMainFormFormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Set after a reconnection error or during load; closing then proceeds with no
                // save and no waiting dialog.
                if(forceClose)
                {
                    return;
                }

                // First pass. Every first-pass close is cancelled below; when closing is allowed
                // the work is finished and a second Close is posted from ClosingThreadRun.
                if (!realClose)
                {
                    // A forced close from the dongle processor skips the IsCanClose check; if
                    // neither allows it, the close is only cancelled and the app keeps running.
                    if (dongleProcessor.ForceDongleClose || IsCanClose())
                    {
                        // appClosed is written under its lock so threads that read it under the
                        // same lock see the flag.
                        lock (syncAppClosed)
                        {
                            appClosed = true;
                        }
                        lock (dockViewEventProcessor.LockOpenView)
                        {
                            // Blocks further views from opening, then clears the node selection so
                            // no view is shown while shutting down.
                            dockViewEventProcessor.LockOpenView.Value = true;
                        }
                        dockViewEventProcessor.OnNodeSelected(null);
                        dockViewEventProcessor.SetCloseFlag();
                        taskList.SetCloseFlag();
                        commonLog.StopUpdateTimer();

                        if (pipeProcessingThread != null && pipeProcessingThread.IsAlive)
                        {
                            // The pipe thread is aborted before Unhook.
                            pipeProcessingThread.Abort();
                        }

                        Unhook();

                        //Save form position
                        Common.Config.MainFormLocation = parentForm.Location;
                        // ClientSize rather than Size is stored, so the saved value excludes the
                        // window frame.
                        Common.Config.MainFormSize = parentForm.ClientSize;
                        Common.LocalConfig.Save();

                        // Mounted storage is given the closing event before documents are closed
                        // and dock layout saved.
                        mountStorageControler.OnClosing(sender, e);

                        CloseAllDocuments();

                        HidePanels();

                        SaveDockContents();
                        Common.Config.Save();

                        Common.ExplorerManager.OnClosing();

                        parentForm.Enabled = false;
                        // The waiting dialog is posted rather than shown inline, so this handler
                        // returns first and the close is cancelled before the dialog's loop
                        // starts; the form stays disabled meanwhile.
                        parentForm.BeginInvoke(new ThreadStart(ShowWaitingFormClosing));
                    }
                    e.Cancel = true;
                }
                else
                {
                    // Second pass, reached after ClosingThreadRun set realClose; e.Cancel is left
                    // untouched so this close goes through.
                    dockPanelManager.CloseAllPanels();
                    mm.GUI.MountManagerLoader.Dispose();

                    Trace.WriteLine("");
                    Trace.WriteLine("-------------------------------------------");
                    Trace.WriteLine("P2C closed");
                    // The log's listener was added in OnMainFormLoad and is removed last, after
                    // the closing lines are written through it.
                    Trace.Listeners.Remove(commonLog.TraceListener);
                }
            }
            catch (Exception exc)
            {
                ProcessException(exc);
            }
        }

        private void ShowWaitingFormClosing()
        {
            try
            {
                // The dialog is given ClosingThreadRun as its work; ShowDialog blocks here until
                // that work calls SafeClose.
                waitingForm = new WaitingForm(ClosingThreadRun);
                waitingForm.Message = Common.ResourceManager.GetHeader("WaitingForm.CloseApp");
                waitingForm.ShowDialog(parentForm);
                waitingForm = null;
                // Under Mono the disabled form ignores the close posted by ClosingThreadRun, and a close
                // taken inside this dialog's loop would not end the program; so the form is enabled and
                // closed here, once the dialog's loop has returned.
                EnableParentForm();
                parentForm.Close();
            }
            catch (Exception exc)
            {
                ProcessException(exc);
            }
        }

        /// <summary>
        /// Function to run in new thread on closing
        /// </summary>
        private void ClosingThreadRun()
        {
            try
            {
                // Set before the model is uninitialised, so the Close posted in finally takes the
                // second-pass branch even if Uninit throws.
                realClose = true;
                Common.Model.Uninit();
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc);
            }
            finally
            {
                // Runs even on failure, so the waiting dialog always ends and the form is always
                // asked to close.
                waitingForm.SafeClose();
                // BeginInvoke puts the close on the UI thread; ShowWaitingFormClosing also closes
                // the form after its dialog returns.
                parentForm.BeginInvoke(new ThreadStart(parentForm.Close));
            }
        }

        MountSourceType FolderDriveTypeToMountType(List<string> sources)
        {
            // Only the first source path is examined, so the list must hold at least one entry; a
            // UNC path such as \\host\share counts as a share without a drive lookup.
            bool isShare = sources[0].StartsWith(@"\\");
            if (isShare)
            {
                return MountSourceType.Share;
            }
            DriveType driveType = DriveUtil.GetDriveByPath(sources[0]).DriveType;
            // CD-ROM and network drives map to Share; fixed, removable and every other drive type
            // map to Local.
            switch(driveType)
            {
                case DriveType.CDRom:
                case DriveType.Network:
                    return MountSourceType.Share;
                default:
                    return MountSourceType.Local;
            }
        }

        public void OnMainFormLoad()
        {
            try
            {
                // Added first so every startup line below, and later trace output, reaches the
                // common log.
                Trace.Listeners.Add(commonLog.TraceListener);

                string baseTitle = CommanderControlLib.CommonProjectDefinitions.GetApplicationTitle;
                Trace.WriteLine(baseTitle + " started version " + Application.ProductVersion);
                OperatingSystem osInfo = Environment.OSVersion;

                Trace.WriteLine("Host OS: " + osInfo.VersionString);
                Trace.WriteLine("-------------------------------------------");
                Trace.WriteLine("");

                // Command-line switches override the saved config for this run: temp folder, full
                // logging, task queue, types tree updates and default hash and keyword options.
                commandParser = new CommandParser(Environment.GetCommandLineArgs());

                if (!string.IsNullOrEmpty(commandParser.TempFolder))
                {
                    Common.Config.TempFolder = commandParser.TempFolder;
                }

                if (commandParser.LogIndexing)
                {
                    Common.Config.LogOptions.EnableFullLogging = commandParser.LogIndexing;
                    Trace.WriteLine("Full loggins enabled");
                }

                if (!commandParser.EnableTaskQueue)
                {
                    Common.Config.EnableTaskQueue = false;
                    Trace.WriteLine("Task queue disabled");
                }

                if (!commandParser.EnableTypesTreeUpdate)
                {
                    Common.Config.EnableTypesTreeUpdate = false;
                    Trace.WriteLine("Types tree update disabled");
                }

                
                // These three options are copied whatever their value, unlike the switches above,
                // which only change config when present or turned off.
                Common.Config.DefaultIndexingOptions.CalcMD5 = commandParser.NeedCalcMD5;
                Common.Config.DefaultIndexingOptions.CalcSha1 = commandParser.NeedCalcSHA1;
                Common.Config.DefaultIndexingOptions.KeywordIndexing = commandParser.NeedKeywordIndexing;

                commonLog.TraceListener.useExtendedLogs = commandParser.ExtendedLogs;

                // Hook subscribes to the task pool's events, so the pool is made first.
                Common.Model.InitTaskPool(Common.Config.RunningTasksMaxCount);
                Hook();

                if (commandParser.ShowSplash)
                {
                    // The splash form runs Init; without the splash Init runs directly on the UI
                    // thread.
                    SplashForm splashForm = new SplashForm(Init);

                    splashForm.ShowDialog(parentForm);
                }
                else
                {
                    Init();
                }
                // Init can set forceClose; then the rest of loading is skipped and the form closes
                // without the save path.
                if (forceClose)
                {
                    return;
                }

                // A saved location of (0,0) counts as unset and centres the window; negative
                // values are clamped, e.g. (-8,-8) becomes (0,0).
                if (Common.Config.MainFormLocation.X == 0 && Common.Config.MainFormLocation.Y == 0)
                {
                    parentForm.StartPosition = FormStartPosition.CenterScreen;
                }
                else
                {
                    Point location = Common.Config.MainFormLocation;
                    if (location.X < 0)
                    {
                        location.X = 0;
                    }
                    if (location.Y < 0)
                    {
                        location.Y = 0;
                    }
                    parentForm.Location = location;
                }

                parentForm.WindowState = FormWindowState.Maximized;

                LoadDockContents();

                // Signals a null active case so the UI starts in its no-case state before any case
                // is opened.
                Common.Model.OnActiveCaseChanged(null);

                bool goOnLoading = true;

                bool caseOpened = false;

                // With the create switch, a case file is made at CasePath and named after the
                // file; the branch below then opens it from the same path.
                if(commandParser.CreateCase)
                {
                    string caseFile = commandParser.CasePath;
                    CaseInfo info = new CaseInfo();
                    info.CaseName = Path.GetFileNameWithoutExtension(caseFile);
                    Case.Create(caseFile, info);
                }

                if(commandParser.CasePath != "")
                {
                    string path = commandParser.CasePath;
                    
                    // waitForInitialization is set in the open callback instead of at the end, and
                    // queued sources start auto work only once the case is open.
                    caseOpened = OpenCase(path, newCase =>
                                           {
                                               waitForInitialization.Set();

                                               if (commandParser.ToOpen.Count > 0)
                                               {
                                                   StartAutoWork();
                                               }
                                           });
                    goOnLoading = false;
                }

                // If no case was opened but sources were queued on the command line, a new case is
                // made and auto work starts in its callback.
                if (!caseOpened)
                {
                    if (commandParser.ToOpen.Count > 0)
                    {
                        DoNewCase(newCase =>
                                      {
                                          StartAutoWork();
                                      });
                    }
                }

                // The welcome page is shown only when enabled in config and no case was opened
                // from the command line.
                if(Common.Config.ShowWelcomePage && !caseOpened)
                {
                    welcomeForm = new WelcomeForm(isTrial);
                    welcomeForm.ShowDialog(parentForm);
                }

                // Set here only when no case path was given; otherwise the OpenCase callback sets
                // it.
                if(goOnLoading)
                    waitForInitialization.Set();
             }
            catch(Exception exc)
            {
                ProcessException(exc);
            }
        }
        #endregion
    }
}
