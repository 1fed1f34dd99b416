/*
 * Connects events raised by the explorer manager, the task pool and the model to this form's UI
 * handlers. Most handlers check parentForm.InvokeRequired and, when needed, use a blocking Invoke
 * to move onto the form's thread, where an Inv_ method or an existing click handler does the work.
 * Task-pool events and case-data changes use BeginInvoke instead, so the thread that raised them
 * does not wait. Enum commands (hash actions, case menu actions, viewers) are each turned into a
 * single handler by a switch before dispatch. Listing export shows a save dialog, then hands a
 * ParameterizedThreadStart worker to a modal WaitingForm. Case lifecycle handlers save open tab
 * URLs into the case when it closes, reopen them when it becomes active, and signal
 * activeCaseChanged when that work ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CommanderControlLib;
using CommanderControlLib.Controls;
using CommanderControlLib.EventProcessors;
using CommanderControlLib.Forms;
using CommanderControlLib.Managers;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.ToolBarButtonsObjects;
using CommanderControlLib.Views;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;
using P2CModel;
using P2CModel.Exceptions;
using P2CModel.Model;
using P2CModel.NodesLogic;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.NEMX.Listing;
using P2CModel.Tasks;
using UtilsLib.Utills;
using P2CTypes;
using RennoVia.Controls.Common;
using RennoVia.Controls;
using Common = CommanderControlLib.Common;

namespace P2CGui.Constructor
{
    public partial class Constructor
    {
        #region Explorer Manager events

        /// <summary>
        /// Calls OnIndexReportClick with this object as sender and no event args; any exception
        /// goes to ProcessException and does not reach the raiser.
        /// </summary>
        private void Inv_ExplorerManager_OpenIndexReport()
        {
            try
            {
                OnIndexReportClick(this, null);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Runs the close on parentForm's thread, using a blocking Invoke when called from another
        /// thread and a direct call otherwise.
        /// </summary>
        private void ExplorerManager_CloseIndexReport()
        {
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new CloseIndexReportDelegate(Inv_ExplorerManager_CloseIndexReport));
            }
            else
            {
                Inv_ExplorerManager_CloseIndexReport();
            }
        }

        private void Inv_ExplorerManager_CloseIndexReport()
        {
            try
            {
                IndexReportControl reportControl = null;
                // Closes only the first tab whose control is an IndexReportControl. Breaking right
                // after CloseDocument also means the loop never goes on enumerating Documents
                // after it has changed.
                foreach (var document in documentTabManager.Documents)
                {
                    reportControl = document.Control as IndexReportControl;
                    if (null != reportControl)
                    {
                        documentTabManager.CloseDocument(document);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Delete-all-bookmarks goes through GenerateReportDelegate, which only supplies the
        /// (object, EventArgs) shape needed to call OnDeleteAllBookmarkClick.
        /// </summary>
        private void ExplorerManager_DeleteAllBookmark(object sender, EventArgs e)
        {
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new GenerateReportDelegate(OnDeleteAllBookmarkClick), new object[] { sender, e });
            }
            else
            {
                OnDeleteAllBookmarkClick(sender, e);
            }
        }

        /// <summary>
        /// Runs OnRestoreLayoutClick on the form thread and passes the original sender and args
        /// through unchanged.
        /// </summary>
        private void ExplorerManager_RestoreLayout(object sender, EventArgs e)
        {
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new RestoreLayoutDelegate(OnRestoreLayoutClick), new object[] { sender, e });
            }
            else
            {
                OnRestoreLayoutClick(sender, e);
            }
        }

        /// <summary>
        /// Turns a hash action into one click handler, then calls it on the UI thread with null
        /// sender and args. An action with no case in the switch leaves eventHandler null, and
        /// nothing happens.
        /// </summary>
        private void ExplorerManager_HashesActionClick(HashesAction hashesAction)
        {
            EventHandler eventHandler = null;
            switch (hashesAction)
            {
                case HashesAction.CreateHash:
                    {
                        eventHandler = OnCreateHashClick;
                        break;
                    }
                case HashesAction.AttachHashDatabase:
                    {
                        eventHandler = OnAttachHashDatabase;
                        break;
                    }
                // NSRL and MD5 database creation share one import handler. The handler gets null
                // arguments, so it is not told which of the two actions was chosen.
                case HashesAction.CreateNSRLHashDatabase:
                case HashesAction.CreateMd5HashDatabase:
                    {
                        eventHandler = OnHashesImportMd5;
                        break;
                    }
                case HashesAction.DetachHashDatabase:
                    {
                        eventHandler = OnDetachHashDatabaseClick;
                        break;
                    }
                case HashesAction.AddNewGroup:
                    {
                        eventHandler = OnHashesAddNewGroup;
                        break;
                    }
                case HashesAction.AddHashMd5:
                    {
                        eventHandler = OnHashAddMd5;
                        break;
                    }
                case HashesAction.RelinkDatabase:
                    {
                        eventHandler = OnRelinkClick;
                        break;
                    }
                case HashesAction.DeleteHashGroup:
                    {
                        eventHandler = OnHashesDeleteGroup;
                        break;
                    }
                case HashesAction.DeleteAllGroups:
                    {
                        eventHandler = OnHashesDeleteAllGroups;
                        break;
                    }
            }
            if (null != eventHandler)
            {
                if (parentForm.InvokeRequired)
                {
                    // new object[2] gives Invoke two null arguments, matching the direct
                    // eventHandler(null, null) call on the other branch.
                    parentForm.Invoke(eventHandler, new object[2]);
                }
                else
                {
                    eventHandler(null, null);
                }
            }
        }

        /// <summary>
        /// The new-tab, opened-tabs and close-all-tabs wrappers share one shape and pass sender and
        /// e unchanged to their click handlers.
        /// </summary>
        private void ExplorerManager_AddNewTabCommand(object sender, EventArgs e)
        {
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new TabCommandDelegate(OnNewTabClick), new object[] { sender, e });
            }
            else
            {
                OnNewTabClick(sender, e);
            }
        }

        private void ExplorerManager_OpenedTabsCommand(object sender, EventArgs e)
        {
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new TabCommandDelegate(OnOpenedTabsClick), new object[] { sender, e });
            }
            else
            {
                OnOpenedTabsClick(sender, e);
            }
        }

        private void ExplorerManager_CloseAllTabsCommand(object sender, EventArgs e)
        {
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new TabCommandDelegate(OnCloseAllTabsClick), new object[] { sender, e });
            }
            else
            {
                OnCloseAllTabsClick(sender, e);
            }
        }

        private void ExplorerManager_BackCommandClick(object sender, EventArgs e)
        {
            if (this.parentForm.InvokeRequired)
            {
                // Back and forward navigation reuse RefreshDelegate because its (object,
                // EventArgs) signature matches OnBackClick and OnForwardClick.
                this.parentForm.Invoke(new RefreshDelegate(OnBackClick), new object[] { sender, e });
            }
            else
            {
                OnBackClick(sender, e);
            }
        }

        private void ExplorerManager_ForwardCommandClick(object sender, EventArgs e)
        {
            if (this.parentForm.InvokeRequired)
            {
                this.parentForm.Invoke(new RefreshDelegate(OnForwardClick), new object[] { sender, e });
            }
            else
            {
                OnForwardClick(sender, e);
            }
        }

        private void ExplorerManager_OpenCaseByPath(string casePath)
        {
            if (this.parentForm.InvokeRequired)
            {
                this.parentForm.Invoke(new OpenCaseByPathDelegate(Inv_OpenCaseByPath), new object[] { casePath });
            }
            else
            {
                Inv_OpenCaseByPath(casePath);
            }
        }

        /// <summary>
        /// Hides the ribbon's application menu content, then opens the case at casePath. The
        /// callback gets the opened case or null. Only a non-null case stores its folder as
        /// Common.Config.CasesFolder; for example, folder\sub\file.ext stores folder\sub.
        /// </summary>
        private void Inv_OpenCaseByPath(string casePath)
        {
            try
            {
                ribbonControl.HideApplicationButtonContentControl();
                OpenCase(casePath, delegate(Case newCase)
                {
                    if (null != newCase)
                    {
                        Common.Config.CasesFolder = Path.GetDirectoryName(casePath);
                    }
                });
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void ExplorerManager_ApplicationMenuCommandClick(CaseAction caseAction)
        {
            if (this.parentForm.InvokeRequired)
            {
                this.parentForm.Invoke(new ApplicationMenuCommandClickDelegate(Inv_ApplicationMenuCommandClick), new object[] { caseAction });
            }
            else
            {
                Inv_ApplicationMenuCommandClick(caseAction);
            }
        }

        /// <summary>
        /// Maps a case action to a click handler and runs it after hiding the application menu
        /// content. Actions not listed leave the handler null and do nothing.
        /// </summary>
        private void Inv_ApplicationMenuCommandClick(CaseAction caseAction)
        {
            try
            {
                EventHandler eventHandler = null;
                switch (caseAction)
                {
                    case CaseAction.New:
                        {
                            eventHandler = OnNewCaseClick;
                            break;
                        }
                    case CaseAction.Open:
                        {
                            eventHandler = OnOpenClick;
                            break;
                        }
                    case CaseAction.Close:
                        {
                            eventHandler = OnCloseClick;
                            break;
                        }
                    case CaseAction.Save:
                        {
                            eventHandler = OnSaveClick;
                            break;
                        }
                    case CaseAction.SaveAs:
                        {
                            eventHandler = OnSaveAsClick;
                            break;
                        }
                    case CaseAction.ViewOptions:
                        {
                            eventHandler = OnViewOptionsClick;
                            break;
                        }
                    case CaseAction.History:
                        {
                            eventHandler = OnLogHistoryClick;
                            break;
                        }
                    // Exit has no handler. It hides the menu and closes parentForm directly, so
                    // the null check below skips it.
                    case CaseAction.Exit:
                        {
                            ribbonControl.HideApplicationButtonContentControl();
                            parentForm.Close();
                            break;
                        }
                }
                if (null != eventHandler)
                {
                    ribbonControl.HideApplicationButtonContentControl();
                    eventHandler(null, null);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void ExplorerManager_RefreshCommandClick(object sender, EventArgs e)
        {
            if (this.parentForm.InvokeRequired)
            {
                // Refresh and refresh-all keep the caller's sender and args when moved onto the
                // form thread.
                this.parentForm.Invoke(new RefreshDelegate(OnRefreshClick), new object[] { sender, e });
            }
            else
            {
                OnRefreshClick(sender, e);
            }
        }

        private void ExplorerManager_RefreshAllCommandClick(object sender, EventArgs e)
        {
            if (this.parentForm.InvokeRequired)
            {
                this.parentForm.Invoke(new RefreshDelegate(OnRefreshAllClick), new object[] { sender, e });
            }
            else
            {
                OnRefreshAllClick(sender, e);
            }
        }

        private void ExplorerManager_GenerateReport(object sender, EventArgs e)
        {
            if (this.parentForm.InvokeRequired)
            {
                // Report generation is passed straight to OnGenerateReportClick, with the same
                // sender and args.
                this.parentForm.Invoke(new GenerateReportDelegate(OnGenerateReportClick), new object[] { sender, e });
            }
            else
            {
                OnGenerateReportClick(sender, e);
            }
        }

        private void ExplorerManager_ViewerChatRTFCheckedStateChanged(INodeCollection nodes, INode parentNode)
        {
            if (this.parentForm.InvokeRequired)
            {
                // The nodes collection and the parent node become the two arguments of
                // OnViewersRTFClick on the form thread.
                this.parentForm.Invoke(new ViewerChatRTFCheckedStateChangedDelegate(OnViewersRTFClick), new object[] { nodes, parentNode });
            }
            else
            {
                OnViewersRTFClick(nodes, parentNode);
            }
        }

        /// <summary>
        /// The switch runs on the raising thread, and only the chosen parameterless viewer delegate
        /// is run through Invoke. Most viewers map to dockViewEventProcessor methods; Image,
        /// Properties, Bookmarks and Log map to handlers in this class. An unmatched value leaves
        /// the delegate null, and nothing happens.
        /// </summary>
        private void ExplorerManager_ViewerCheckedStateChanged(SelectViewer viewer)
        {
            try
            {
                ViewerDelegate viewerDelegate = null;
                switch (viewer)
                {
                    case SelectViewer.FileViewer:
                        {
                            viewerDelegate = dockViewEventProcessor.OnViewFileViewerClick;
                            break;
                        }
                    case SelectViewer.FileAttachViewer:
                        {
                            viewerDelegate = dockViewEventProcessor.OnViewFileAttachViewerClick;
                            break;
                        }
                    case SelectViewer.Text:
                        {
                            viewerDelegate = dockViewEventProcessor.OnViewTextClick;
                            break;
                        }
                    case SelectViewer.TextAttach:
                        {
                            viewerDelegate = dockViewEventProcessor.OnViewTextAttachClick;
                            break;
                        }
                    case SelectViewer.ExtractedText:
                        {
                            viewerDelegate = dockViewEventProcessor.OnViewExtractedTextClick;
                            break;
                        }
                    case SelectViewer.ExtractedTextAttach:
                        {
                            viewerDelegate = dockViewEventProcessor.OnViewExtarctedTextAttachClick;
                            break;
                        }
                    case SelectViewer.SlackViewer:
                        {
                            viewerDelegate = dockViewEventProcessor.OnViewFileSlackTextClick;
                            break;
                        }
                    case SelectViewer.HEX:
                        {
                            viewerDelegate = dockViewEventProcessor.OnViewHexClick;
                            break;
                        }
                    case SelectViewer.HEXAttach:
                        {
                            viewerDelegate = dockViewEventProcessor.OnViewHexAttachClick;
                            break;
                        }
                    case SelectViewer.SlackHEX:
                        {
                            viewerDelegate = dockViewEventProcessor.OnViewFileSlackHexClick;
                            break;
                        }
                    case SelectViewer.RTF:
                        {
                            viewerDelegate = dockViewEventProcessor.ShowEmailContent;
                            break;
                        }
                    case SelectViewer.Image:
                        {
                            viewerDelegate = OnThumbnailsClick;
                            break;
                        }
                    case SelectViewer.Properties:
                        {
                            viewerDelegate = OnViewPropertiesClick;
                            break;
                        }
                    case SelectViewer.Bookmarks:
                        {
                            viewerDelegate = OnViewBookmarksClick;
                            break;
                        }
                    case SelectViewer.Log:
                        {
                            viewerDelegate = OnViewLogClick;
                            break;
                        }
                }
                if (null != viewerDelegate)
                {
                    if (this.parentForm.InvokeRequired)
                    {
                        this.parentForm.Invoke(viewerDelegate);
                    }
                    else
                    {
                        viewerDelegate();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here go to Common.ExplorerManager.OnProcessException, not to
                // ProcessException.
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void ExplorerManager_SortedFilesSearch(object sender, EventArgs e)
        {
            if (this.parentForm.InvokeRequired)
            {
                // Sorted-files search opens the same index report as the explorer's
                // open-index-report command.
                this.parentForm.Invoke(new SortedFilesSearchDelegate(OnIndexReportClick), new object[] { sender, e });
            }
            else
            {
                OnIndexReportClick(sender, e);
            }
        }

        private void ExplorerManager_CloseApplication()
        {
            if (this.parentForm.InvokeRequired)
            {
                // Closing the application means closing parentForm on its own thread.
                this.parentForm.Invoke(new CloseApplicationDelegate(Inv_ExplorerManager_CloseApplication));
            }
            else
            {
                Inv_ExplorerManager_CloseApplication();
            }
        }

        private void Inv_ExplorerManager_CloseApplication()
        {
            this.parentForm.Close();
        }

        /// <summary>
        /// Sets the passive-mode flag and returns its previous value, so a caller can restore it
        /// later. For example, if PassiveMode is false, calling with true sets it to true and
        /// returns false. This runs on the caller's thread, with no marshalling.
        /// </summary>
        private bool ExplorerManager_SetPassiveMode(bool isPassive)
        {
            bool passiveMode = this.contextParamsProcessor.PassiveMode;
            this.contextParamsProcessor.PassiveMode = isPassive;
            return passiveMode;
        }

        private void ExplorerManager_CreateListing(object sender, EventArgs e)
        {
            if (parentForm.InvokeRequired)
            {
                // This wrapper returns right after Invoke rather than using an else branch; the
                // effect is the same.
                parentForm.Invoke(new DefaultEventDelegate(Inv_ExplorerManager_CreateListing), new object[]{sender, e});
                return;
            }
            Inv_ExplorerManager_CreateListing(sender, e);
        }

        private void ExplorerManager_CreateListingAttach(object sender, EventArgs e)
        {
            if (parentForm.InvokeRequired)
            {
                parentForm.Invoke(new DefaultEventDelegate(Inv_ExplorerManager_CreateListingAttach), new object[]{sender, e});
                return;
            }
            Inv_ExplorerManager_CreateListingAttach(sender, e);
        }

        /// <summary>
        /// Asks for a text file path, then writes an email listing of the selected nodes through
        /// the worker given to a modal WaitingForm.
        /// </summary>
        private void Inv_ExplorerManager_CreateListing(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.DefaultExt = "txt";
                saveFileDialog.Filter = "Text Files(*.txt)|*.txt";
                // The suggested file name comes from the single selected node or, when a group is
                // selected, from the parent of its first selected node. NameChecker.FixWinName is
                // applied first.
                if (null == dockViewEventProcessor.LastSelectedNodeGroup)
                {
                    saveFileDialog.FileName = NameChecker.FixWinName(dockViewEventProcessor.LastSelectedNode.Name);
                }
                else
                {
                    saveFileDialog.FileName = NameChecker.FixWinName(dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes[0].Parent.Name);
                }
                // Removes only the last extension: a suggested name report.final.pst becomes
                // report.final, and a name with no dot is kept as it is.
                if (saveFileDialog.FileName.Contains("."))
                {
                    saveFileDialog.FileName = saveFileDialog.FileName.Substring(0, saveFileDialog.FileName.LastIndexOf('.'));
                }
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    INodeCollection nodes;
                    // A single selected node takes precedence and is wrapped in a one-item
                    // collection; otherwise the group's selected nodes are used.
                    if (null != dockViewEventProcessor.LastSelectedNode)
                    {
                        nodes = new INodeCollection(new object[] { dockViewEventProcessor.LastSelectedNode });
                    }
                    else
                    {
                        nodes = dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes;
                    }
                    // The parameter array must be ordered file path then nodes, to match the casts
                    // in the worker method. The worker's finally block calls SafeClose on this
                    // same form, and waitingForm is cleared once ShowDialog returns.
                    waitingForm = new WaitingForm(new ParameterizedThreadStart(ExplorerManager_CreateAttachedEmailListingThread), new object[] { saveFileDialog.FileName, nodes });
                    waitingForm.Message = Common.ResourceManager.GetHeader("WaitingForm.CreateAttachments");
                    waitingForm.ShowDialog(parentForm);
                    waitingForm = null;
                    // The success message inserts the chosen file path into the
                    // Md5ListingCreateSuccess text.
                    MessageBox.Show(string.Format(Common.ResourceManager.GetMessage("Md5ListingCreateSuccess"), saveFileDialog.FileName), Common.ResourceManager.GetHeader("Success"));
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Same flow as the email listing, with the same dialog defaults, suggested name and node
        /// choice. The difference is that the worker builds its text with AttachListingBuilder.
        /// </summary>
        private void Inv_ExplorerManager_CreateListingAttach(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.DefaultExt = "txt";
                saveFileDialog.Filter = "Text Files(*.txt)|*.txt";
                if (null == dockViewEventProcessor.LastSelectedNodeGroup)
                {
                    saveFileDialog.FileName = NameChecker.FixWinName(dockViewEventProcessor.LastSelectedNode.Name);
                }
                else
                {
                    saveFileDialog.FileName = NameChecker.FixWinName(dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes[0].Parent.Name);
                }
                if (saveFileDialog.FileName.Contains("."))
                {
                    saveFileDialog.FileName = saveFileDialog.FileName.Substring(0, saveFileDialog.FileName.LastIndexOf('.'));
                }
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    INodeCollection nodes;
                    if (null != dockViewEventProcessor.LastSelectedNode)
                    {
                        nodes = new INodeCollection(new object[] { dockViewEventProcessor.LastSelectedNode });
                    }
                    else
                    {
                        nodes = dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes;
                    }
                    waitingForm = new WaitingForm(new ParameterizedThreadStart(ExplorerManager_CreateAttachedListingThread), new object[] { saveFileDialog.FileName, nodes });
                    waitingForm.Message = Common.ResourceManager.GetHeader("WaitingForm.CreateAttachments");
                    waitingForm.ShowDialog(parentForm);
                    waitingForm = null;
                    MessageBox.Show(string.Format(Common.ResourceManager.GetMessage("Md5ListingCreateSuccess"), saveFileDialog.FileName), Common.ResourceManager.GetHeader("Success"));
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Worker for the email listing. It unpacks the path and nodes, builds an
        /// NEMX_ListingBuilder over the nodes and writes its ToString text to a new file.
        /// File.CreateText replaces any existing file with that name.
        /// </summary>
        private void ExplorerManager_CreateAttachedEmailListingThread(object ob)
        {
            try
            {
                object[] parameters = (object[])ob;
                string filePath = (string)parameters[0];
                INodeCollection nodes = (INodeCollection)parameters[1];
                NEMX_ListingBuilder listingBuilder = new NEMX_ListingBuilder(nodes);
                using (StreamWriter writer = File.CreateText(filePath))
                {
                    writer.WriteLine(listingBuilder.ToString());
                }
            }
            catch (ThreadAbortException)
            {
                //No action on thread abort
            }
            catch (Exception ex)
            {
                // Any other failure is passed to ProcessException, and that call runs on this
                // worker thread, not the form thread.
                ProcessException(ex);
            }
            finally
            {
                // The finally block runs on success, abort and failure, so the modal waiting form
                // is always asked to close. Holding syncAppClosed and checking appClosed stops it
                // from touching the form once the application is marked as closed.
                lock (syncAppClosed)
                {
                    if (!appClosed)
                    {
                        waitingForm.SafeClose();
                    }
                }
            }
        }

        /// <summary>
        /// Worker for the attachment listing. It reads the same path-then-nodes parameter array but
        /// builds the text with AttachListingBuilder.
        /// </summary>
        private void ExplorerManager_CreateAttachedListingThread(object ob)
        {
            try
            {
                object[] parameters = (object[])ob;
                string filePath = (string)parameters[0];
                INodeCollection nodes = (INodeCollection)parameters[1];
                AttachListingBuilder listingBuilder = new AttachListingBuilder(nodes);
                using (StreamWriter writer = File.CreateText(filePath))
                {
                    writer.WriteLine(listingBuilder.ToString());
                }
            }
            catch (ThreadAbortException)
            {
                //No action on thread abort
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            finally
            {
                // Same closing rule as the email worker: the waiting form is closed under
                // syncAppClosed, and only while appClosed is false.
                lock (syncAppClosed)
                {
                    if (!appClosed)
                    {
                        waitingForm.SafeClose();
                    }
                }
            }
        }

        #endregion

        #region TaskPool events
        private void TaskPool_TaskAdded()
        {
            // BeginInvoke queues the work on the form thread without blocking the task pool's
            // thread.
            parentForm.BeginInvoke(new TaskPool.TaskAddedDelegate(Inv_TaskPool_TaskAdded));
        }

        private void Inv_TaskPool_TaskAdded()
        {
            try
            {
                // Shows the task list panel when a task is added and the panel is hidden; a panel
                // that is already visible is left alone.
                if (!dockPanelManager.IsVisible(taskList.PanelId))
                {
                    dockPanelManager.ShowPanel(taskList);
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void TaskPool_TaskDeleted(int taskId)
        {
            // Queues the deletion handling on the form thread, passing the task id as its only
            // argument.
            parentForm.BeginInvoke(new TaskPool.TaskDeletedDelegate(Inv_TaskPool_TaskDeleted), new object[] { taskId });
        }

        /// <summary>
        /// When a task is removed, finds bookmarks whose URL points at that task's search results
        /// and offers to delete them. The work runs through ActiveCaseInterlockedAccess, and
        /// nothing happens when there is no active case.
        /// </summary>
        private void Inv_TaskPool_TaskDeleted(int taskId)
        {
            try
            {
                Common.Model.ActiveCaseInterlockedAccess(delegate(Case activeCase)
                {
                    if (null != activeCase)
                    {
                        List<dorlafen.Interfaces.CaseDB.Bookmark> all = activeCase.Provider.GetAllBookmarks();
                        List<dorlafen.Interfaces.CaseDB.Bookmark> deleteList = new List<dorlafen.Interfaces.CaseDB.Bookmark>();
                        Regex r = new Regex(@"^p2c://\*search&id=(\d+)&page=(\d+)&items=(\d+)$");
                        Match m;
                        int id;
                        foreach (var bookmark in all)
                        {
                            m = r.Match(bookmark.URL);
                            if (m.Success)
                            {
                                // A digit run too large for an int makes Convert.ToInt32 throw,
                                // which stops the scan.
                                id = Convert.ToInt32(m.Groups[1].ToString());
                                if (id == taskId)
                                {
                                    deleteList.Add(bookmark);
                                }
                            }
                        }
                        // The user is asked only when at least one bookmark matched, and nothing
                        // is deleted unless they answer Yes.
                        if (deleteList.Count > 0)
                        {
                            if (MessageBox.Show(Common.ResourceManager.GetMessage("DeleteAssociatedBookmarks"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                foreach (var b in deleteList)
                                {
                                    activeCase.Provider.DeleteBookmark(b.Id);
                                }
                                // Re-reads the bookmark folder tree once, after all deletions, so
                                // the displayed bookmarks reflect them.
                                activeCase.RootBookmarkFolderNode.BeginReRead();
                            }
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
        #endregion

        #region Model events
        private void Model_CloseCaseDueToException(Exception ex)
        {
            if (parentForm.InvokeRequired)
            {
                // Passes the model's exception through as the single argument when moving onto the
                // form thread.
                parentForm.Invoke(new ProcessExceptionDelegate(Inv_Model_CloseCaseDueToException), new object[] { ex });
            }
            else
            {
                Inv_Model_CloseCaseDueToException(ex);
            }
        }

        /// <summary>
        /// Warns the user and closes the active case, but only when a case is open and not already
        /// closing.
        /// </summary>
        private void Inv_Model_CloseCaseDueToException(Exception ex)
        {
            try
            {
                Case activeCase = null;
                Common.Model.GetActiveCase(out activeCase);
                if (null != activeCase && !activeCase.IsClosing)
                {
                    if (MessageBox.Show(parentForm, Common.ResourceManager.GetMessage("DiscEmpty.CaseWillBeClosed"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK)
                    {
                        // SetIsClosing runs before OnCloseClick, so a later call of this method
                        // sees IsClosing and does not show the warning again.
                        activeCase.SetIsClosing();
                        OnCloseClick(null, null);
                    }
                }
            }
            catch (Exception ex2)
            {
                Common.ExplorerManager.OnProcessException(ex2);
            }
        }

        private void Model_ActiveCaseClosing(Case _case)
        {
            if (this.parentForm.InvokeRequired)
            {
                this.parentForm.Invoke(new CaseDelegate(Inv_Model_ActiveCaseClosing), new object[] { _case });
            }
            else
            {
                Inv_Model_ActiveCaseClosing(_case);
            }
        }
        /// <summary>
        /// Before the case closes, clears the node selection and lets the explorer manager update
        /// its GUI. It then collects one URL per document view and closes the dock-view tabs. The
        /// list replaces the case's OpenedTabs and is saved through the provider;
        /// Inv_Model_ActiveCaseChanged later reads it to reopen tabs.
        /// </summary>
        private void Inv_Model_ActiveCaseClosing(Case _case)
        {
            try
            {
                Common.ExplorerManager.OnNodeSelected(null);
                Common.ExplorerManager.OnActiveCaseClosingGUI(_case);
                List<string> openedTabURLs = new List<string>();
                // Iterates over a copy of Documents because CloseDocument is called inside the
                // loop.
                foreach (var document in new List<BaseDocument>(documentTabManager.Documents))
                {
                    var container = document.Control as DocumentContainer;
                    if (null != container && null != container.View)
                    {
                        // Prefers the URL of the node selected in the view and falls back to the
                        // view's own URL. A view with neither adds nothing, and the tab order is
                        // kept in the list.
                        string view = container.View.URLToSelectedNode;
                        if (null == view)
                        {
                            view = container.View.URL;
                        }
                        if (null != view)
                        {
                            openedTabURLs.Add(view);
                        }
                    }
                    // Only IDockView documents are closed; other tabs stay open. A document that
                    // is not a DocumentContainer with a view adds no URL.
                    if (document.Control is IDockView)
                    {
                        documentTabManager.CloseDocument(document);
                    }
                }
                _case.Info.OpenedTabs = openedTabURLs;
                _case.Provider.UpdateOpenedTabs(_case.Info);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void Model_ActiveCaseChanged(Case _case)
        {
            if (this.parentForm.InvokeRequired)
            {
                this.parentForm.Invoke(new CaseDelegate(Inv_Model_ActiveCaseChanged), new object[] { _case });
            }
            else
            {
                Inv_Model_ActiveCaseChanged(_case);
            }
        }

        /// <summary>
        /// Ignores a notification for a case that is no longer the active one, and for a case that
        /// is closing. A null case matching a null active case still passes, so the trees and the
        /// task list are told there is no case.
        /// </summary>
        private void Inv_Model_ActiveCaseChanged(Case _case)
        {
            try
            {
                try
                {
                    Case activeCase = null;
                    Common.Model.GetActiveCase(out activeCase);
                    if (_case != activeCase)
                    {
                        return;
                    }
                    if (null != _case && _case.IsClosing)
                    {
                        return;
                    }
                    // The steps run in this order: explorer GUI, case-data refresh, window title,
                    // each tree and the task list, branched URLs, then tab restore and saved tasks
                    // for a non-null case.
                    Common.ExplorerManager.OnActiveCaseChangedGUI(_case);
                    Inv_Model_CaseDataChanged(_case);
                    bool caseIsExists = (_case != null);
                    if (caseIsExists)
                    {
                        // The title is the registration-dependent application title, a dash and
                        // the case file name, for example Title - name.ext for a case at
                        // folder\name.ext. Here activeCase is the same object as _case.
                        parentForm.Text = CommanderControlLib.Common.GetApplicationTitleByRegistrationStatus() + " - " + Path.GetFileName(activeCase.Path);
                    }
                    treeViewExplorer.ActiveCaseChanged(_case);
                    treeViewBookmarks.ActiveCaseChanged(_case);
                    treeViewTypes.ActiveCaseChanged(_case);
                    treeViewHashes.ActiveCaseChanged(_case);
                    taskList.ActiveCaseChanged(_case);
                    RestoreBranchedURLs(_case);
                    if (null != _case)
                    {
                        _case.CheckAttachedHashes();
                        // Reopens the tabs saved at closing in their stored order. If none were
                        // saved, it opens the case's root node URL as the only tab.
                        if (null != _case.Info.OpenedTabs && _case.Info.OpenedTabs.Count > 0)
                        {
                            foreach (string url in _case.Info.OpenedTabs)
                            {
                                OpenURL(url);
                            }
                        }
                        else
                        {
                            OpenURL(_case.CaseNode.URL);
                        }
                        // Adds the case's saved tasks back to the pool, passing
                        // Common.Config.ResumeSavedTasksOnStart as the second argument.
                        Common.Model.TaskPool.AddSaved(_case, Common.Config.ResumeSavedTasksOnStart);
                    }
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }
            finally
            {
                // Signals activeCaseChanged on every path, including both early returns and caught
                // exceptions, so nothing waiting on it stays blocked.
                activeCaseChanged.Set();
            }
        }

        private void Model_CaseDataChanged(Case _case)
        {
            // Case-data changes are queued with BeginInvoke, so the raiser does not wait for the
            // UI update.
            this.parentForm.BeginInvoke(new CaseDelegate(Inv_Model_CaseDataChanged), new object[] { _case });
        }
        #endregion
    }
}
