/*
 * Handles the main window's case and view commands for the partial Constructor class. It creates,
 * opens, saves, saves as and closes cases, toggles docked panels, restores the tab layout, and
 * forwards hash-database toolbar clicks to context-menu objects built on the active case or on the
 * last selected node. Case creation runs a wizard, checks that the current case may be closed, and
 * calls ChangeCase; on success it clears the new active case's index folder when indexing search
 * is compiled in. Save, close and skip-list building run on a WaitingForm thread through the
 * shared waitingForm field, which each worker closes in its finally block and the UI thread sets
 * to null once the modal dialog returns. Most handlers catch exceptions and pass them to
 * ProcessException or to the explorer manager instead of letting them propagate.
 */
using CommanderControlLib.EventProcessors;
using CommanderControlLib.Managers;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.ContextMenus.Hashes;
using CommanderControlLib.Forms;
using CommanderControlLib.NodeControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.Views;
using CommanderControlLib.Wizards.NewCaseWizard;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using P2CTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using UtilsLib.Utills;

namespace P2CGui.Constructor
{
    public partial class Constructor
    {
        #region New Case

        /// <summary>
        /// Returns true whenever the user confirms the first wizard, even if the close check is
        /// refused or every ChangeCase retry fails. It returns false only when that first wizard is
        /// cancelled. The del callback is wrapped so that a created case first makes the parent
        /// folder of the chosen path the default cases folder, then runs del.
        /// </summary>
        private bool DoNewCase(CaseDelegate del)
        {
            bool ret = false;
            string path = string.Empty; CaseInfo info = null;
            // The anonymous method captures the path variable itself, not its current value, so
            // after a retry it sees the path from the latest wizard run.
            CaseDelegate setLocalPath = delegate(Case newCase)
            {
                Common.Config.CasesFolder = Path.GetDirectoryName(path);
                if (del != null) del(newCase);
            };
            using (NewCaseWizard wiz = new NewCaseWizard())
            {
                // The wizard starts in the configured cases folder, which is created below when it
                // does not exist yet.
                wiz.SelectedPath = Common.Config.CasesFolder;
                // Make sure that folder exist.
                if (!Directory.Exists(wiz.SelectedPath))
                {
                    Directory.CreateDirectory(wiz.SelectedPath);
                }

                if (wiz.ShowDialog(parentForm) == DialogResult.OK)
                {
                    ret = true;
                    path = wiz.SelectedPath;
                    info = wiz.CaseInfo;
                    bool changed = false;
                    // ChangeCase is retried in a loop. Each failure reopens the wizard prefilled
                    // with the last CaseInfo, and the loop ends on success or when that wizard is
                    // cancelled. Example: the first ChangeCase fails, the user edits the path and
                    // confirms, the second ChangeCase succeeds, and changed becomes true.
                    if (CloseActiveCaseForNewCaseCheck())
                    {
                        while (!(changed = ChangeCase(path, info, setLocalPath)))
                        {
                            using (NewCaseWizard wiz1 = new NewCaseWizard(info))
                            {
                                if (wiz1.ShowDialog(parentForm) == DialogResult.OK)
                                {
                                    path = wiz1.SelectedPath;
                                    info = wiz1.CaseInfo;
                                    continue;
                                }
                            }
                            // Reached only when the retry wizard is not confirmed, so changed
                            // stays false and the index folder is left alone.
                            break;
                        }
                    }
                    // This runs only when the close check and the case change succeeded. It
                    // deletes the index folder of the case that is active at this point.
                    if (changed && ConditionalCompilation.IndexingSearch())
                    {
                        DeleteIndexDir();
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Creates a case without any dialog and returns true only when the close check passes and
        /// ChangeCase succeeds. Unlike DoNewCase, it leaves the configured cases folder unchanged.
        /// </summary>
        private bool DoNewDefaultCase(CaseDelegate del)
        {
            bool ret = false;            
            // The unique name is derived from Case.p2c inside the cases folder. The case name
            // below is whatever file name CreateUniqueFileName returns, without its extension.
            string path = NameChecker.CreateUniqueFileName(NameChecker.PathCombine(Common.Config.CasesFolder, "Case.p2c"));

            CaseInfo info = new CaseInfo();
            info.CaseName = Path.GetFileNameWithoutExtension(path);
            info.Product = "P2C";
            
            // The wrapper only forwards to del, and a null del is allowed.
            CaseDelegate setLocalPath = delegate(Case newCase)
            {
                if (del != null) del(newCase);
            };
            if (CloseActiveCaseForNewCaseCheck())
            {
                if (ChangeCase(path, info, setLocalPath))
                {
                    if (ConditionalCompilation.IndexingSearch())
                    {
                        DeleteIndexDir();
                    }
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Gets the active case through GetActiveCaseThrow and reports whether its index folder
        /// exists on disk.
        /// </summary>
        private bool isIndexDirExist()
        {
            Case activeCase = null;
            Common.Model.GetActiveCaseThrow(out activeCase);
            return Directory.Exists(activeCase.GetIndexFolderPath());
        }

        /// <summary>
        /// Deletes the active case's index folder with all its contents. The existence check
        /// matters because Directory.Delete throws on a missing directory.
        /// </summary>
        private void DeleteIndexDir()
        {
            if (isIndexDirExist())
            {
                Case activeCase = null;
                Model.MainModel.GetActiveCaseThrow(out activeCase);
                Directory.Delete(activeCase.GetIndexFolderPath(), true);
            }
        }

        /// <summary>
        /// Copies an earlier index folder into the active case's index folder, replacing what was
        /// there before.
        /// </summary>
        private void CopyIndexDir(string oldIndexDirPath)
        {
            Case activeCase = null;
            Model.MainModel.GetActiveCaseThrow(out activeCase);
            // The copy is skipped when both paths are equal, because DeleteIndexDir would
            // otherwise remove the source before it is copied. This is exact string equality, so
            // paths that differ only in letter case count as different. A case never indexed has
            // no index folder to copy.
            if (!oldIndexDirPath.Equals(activeCase.GetIndexFolderPath()) && Directory.Exists(oldIndexDirPath))
            {
                // The target is removed first, so files that exist only in the old target do not
                // remain beside the copied ones.
                DeleteIndexDir();
                CopyDir(oldIndexDirPath, activeCase.GetIndexFolderPath());
            }
        }

        /// <summary>
        /// Copies a directory tree recursively, creating the target when needed and overwriting
        /// files of the same name. Entries already in the target that have no counterpart in the
        /// source are kept.
        /// </summary>
        private void CopyDir(string source, string target)
        {
            if (!Directory.Exists(target))
            {
                Directory.CreateDirectory(target);
            }

            // GetFileSystemEntries returns both files and subfolders, so the loop checks each
            // entry to tell a folder from a file.
            string[] entries = Directory.GetFileSystemEntries(source);
            string fileName, destFilePath;

            foreach (string srcEntryPath in entries)
            {
                fileName = Path.GetFileName(srcEntryPath);
                destFilePath = NameChecker.PathCombine(target, fileName);

                // Copy directory recursively
                if (Directory.Exists(srcEntryPath))
                {
                    CopyDir(srcEntryPath, destFilePath);
                }
                // Copy file
                else
                {
                    File.Copy(srcEntryPath, destFilePath, true);
                }
            }
        }

        /// <summary>
        /// Lets the user pick a case file and opens it. The cases folder changes to that file's
        /// folder only when OpenCase passes a non-null case to the callback.
        /// </summary>
        private void OnOpenClick(object sender, EventArgs e)
        {
            try
            {
                // setLocalPath is null on every call, so the check below always assigns the
                // delegate.
                CaseDelegate setLocalPath = null;
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.InitialDirectory = Common.Config.CasesFolder;
                    dlg.Filter = Common.ResourceManager.GetMessageExt("CaseFilterAll");
                    if (dlg.ShowDialog(parentForm) == DialogResult.OK)
                    {
                        string path = dlg.FileName;
                        // Setup local case properties.
                        if (setLocalPath == null)
                        {
                            setLocalPath = delegate(Case newCase)
                            {
                                if (newCase != null)
                                    Common.Config.CasesFolder = Path.GetDirectoryName(dlg.FileName);
                            };
                        }

                        OpenCase(path, setLocalPath);
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Refuses to save when the case's drive has less free space than MinCaseSize. Otherwise it
        /// saves on a worker thread behind a modal waiting form.
        /// </summary>
        private void OnSaveClick(object sender, EventArgs e)
        {
            try
            {
                Case ea = null;
                Common.Model.GetActiveCaseThrow(out ea);

                // Paths starting with a backslash or a double slash skip the free-space check. For
                // any other path the first character is used as the drive, so C:\Cases\a.p2c
                // queries drive C.
                if (!ea.Path.StartsWith(@"\") && !ea.Path.StartsWith(@"//"))
                {
                    DriveInfo driveInfo = new DriveInfo(ea.Path[0].ToString());
                    if (Common.Config.MinCaseSize > driveInfo.TotalFreeSpace)
                    {
                        MessageBox.Show(
                            Common.ResourceManager.GetMessage("LowSpaceSavingCase2"),
                            Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return;
                    }
                }

                if (ea != null)
                {
                    // ShowDialog blocks until SaveRun closes the form through SafeClose in its
                    // finally block. The field is cleared afterwards.
                    waitingForm = new WaitingForm(new System.Threading.ThreadStart(SaveRun));                    
                    waitingForm.Message = Common.ResourceManager.GetHeader("WaitingForm.CaseUpdate");
                    waitingForm.ShowDialog(parentForm);
                    waitingForm = null;
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Runs on the waiting form's thread. A ThreadAbortException is swallowed so an aborted
        /// save does not reach ProcessException. The finally block closes the waiting form, which
        /// ends the modal ShowDialog in OnSaveClick.
        /// </summary>
        private void SaveRun()
        {
            try
            {
                Case ea = null;
                Common.Model.GetActiveCaseThrow(out ea);
                ea.Save();
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            finally
            {
                waitingForm.SafeClose();
            }
        }

        /// <summary>
        /// Does nothing when no case is active and refuses while serializable tasks are running.
        /// Otherwise it asks for a target path and calls SaveAs only when GetValidPath returns
        /// true.
        /// </summary>
        private void OnSaveAsClick(object sender, EventArgs e)
        {
            try
            {
                Case ea = null;
                Common.Model.GetActiveCase(out ea);
                if (ea != null)
                {
                    if (Common.Model.TaskPool.HasRunningSerializableTasks())
                    {
                        MessageBox.Show(
                            Common.ResourceManager.GetMessage("CaseSaveAsTaskWarning"),
                            Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return;
                    }

                    string ret;
                    if (GetValidPath(out ret))
                    {
                        SaveAs(ret);
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            try
            {
                if (CloseActiveCaseForNewCaseCheck())
                {
                    // BeginInvoke queues the closing form, so it is shown after this click handler
                    // has returned rather than inside it.
                    parentForm.BeginInvoke(new System.Threading.ThreadStart(ShowWaitingFormCaseClosing));
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void ShowWaitingFormCaseClosing()
        {            
            waitingForm = new WaitingForm(new ThreadStart(CloseCase));
            waitingForm.Message = Common.ResourceManager.GetHeader("WaitingForm.CaseClose");
            waitingForm.ShowDialog(parentForm);
            waitingForm = null;
        }

        /// <summary>
        /// Setting ActiveCase to null on the waiting form's thread closes the case. As in SaveRun,
        /// aborts are swallowed and the form is closed in finally.
        /// </summary>
        private void CloseCase()
        {
            try
            {
                Common.Model.ActiveCase = null;
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            finally
            {
                waitingForm.SafeClose();
            }
        }

        private void OnSelectRecentCaseClick(object sender, EventArgs e)
        {
            try
            {                
                // Each recent-case menu item keeps its case path in Tag. A sender that is not a
                // ToolStripMenuItem is ignored.
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                if (item != null)
                {
                    string path = item.Tag as string;
                    // The callback updates the cases folder only when a case was actually opened.
                    OpenCase(path, delegate(Case newCase)
                    {
                        if (newCase != null)
                            Common.Config.CasesFolder = Path.GetDirectoryName(path);
                    });
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Shows a save dialog and returns the chosen path through filepath. It returns false for
        /// invalid characters, for a cancelled dialog (filepath stays empty), or when space is low
        /// and the user cancels the warning. Choosing OK on the low-space warning runs the whole
        /// method again.
        /// </summary>
        private bool GetValidPath(out string filepath)
        {
            filepath = "";
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = Common.ResourceManager.GetMessageExt("CaseFilter");
                dlg.InitialDirectory = Common.Config.CasesFolder;
                if (dlg.ShowDialog(parentForm) == DialogResult.OK)
                {
                    // Both the full path and its file name part are checked, because the set of
                    // characters invalid in a file name is larger than the set invalid in a path.
                    if (dlg.FileName.IndexOfAny(Path.GetInvalidPathChars()) != -1 || 
                        Path.GetFileName(dlg.FileName).IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                    {
                        MessageBox.Show(parentForm,
                            Common.ResourceManager.GetMessage("WrongSymbolsInCasePathError"),
                            Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return false;
                    }
                    filepath = dlg.FileName;
                    // The cases folder is updated before the space check, so a repeated dialog
                    // opens in the folder just chosen.
                    Common.Config.CasesFolder = Path.GetDirectoryName(dlg.FileName);
                }
                // filepath is still empty here only when the dialog was cancelled.
                if (filepath == "")
                    return false;
                if (!filepath.StartsWith(@"\") && !filepath.StartsWith(@"//"))
                {
                    // Same network-path rule and drive-letter lookup as in OnSaveClick.
                    DriveInfo driveInfo = new DriveInfo(filepath[0].ToString());
                    if (Common.Config.MinCaseSize > driveInfo.TotalFreeSpace)
                    {
                        if (MessageBox.Show(
                            Common.ResourceManager.GetMessage("LowSpaceSavingCase"),
                            Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            // The recursive call repeats the dialog. Its result, including false
                            // from a second cancel, becomes this call's result.
                            return GetValidPath(out filepath);
                        }
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            return true;
        }
        #endregion

        private void OnNewTabClick(object sender, EventArgs e)
        {
            DocumentContainer view = new DocumentContainer(documentTabManager);
            documentTabManager.ShowDocument(view);
        }

        /// <summary>
        /// Shows the RTF chat panel with the given nodes only when there is at least one node and
        /// the panel is enabled in the config. A null or empty collection hides the panel.
        /// </summary>
        private void OnViewersRTFClick(P2CModel.NodesLogic.INodeCollection nodes, P2CModel.NodesLogic.INode parentNode)
        {
            try
            {
                if (nodes != null && nodes.Count > 0 && Common.Config.ChatRTFVisible)
                {
                    dockPanelManager.ShowPanel(chatRtf);
                    chatRtf.ShowRTF(nodes, parentNode);
                }
                else
                {
                    dockPanelManager.HidePanel(chatRtf.PanelId);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Remembers the URL of every open document and of the active one, restores the default
        /// layout, then reopens each URL in a new tab and brings back the one that was active. The
        /// reopening is in finally, so it runs even when restoring the layout throws.
        /// </summary>
        private void OnRestoreLayoutClick(object sender, EventArgs e)
        {
            string url = null;
            DocumentContainer active = null;
            List<string> list = new List<string>();
            try
            {
                // Documents whose control is not a DocumentContainer, or that have no View, are
                // not remembered and so are not reopened.
                foreach (BaseDocument document in documentTabManager.Documents)
                {
                    DocumentContainer cnt = document.Control as DocumentContainer;
                    if (cnt != null && cnt.View != null)
                    {
                        list.Add(cnt.View.URL);
                    }
                }
                DocumentContainer tmp = null;
                BaseDocument tmp1 = documentTabManager.ActiveDocument;
                if (tmp1 != null && tmp1.Control is DocumentContainer)
                    tmp = (DocumentContainer)tmp1.Control;

                if (tmp != null && tmp.View != null)
                {
                    url = tmp.View.URL;
                }
                RestoreDefaultLayout();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            finally
            {
                try
                {
                    // LockPopulate is set under SynLockPopulate while tabs are recreated and
                    // cleared in the inner finally, so it is reset even when reopening fails.
                    lock (dockViewEventProcessor.SynLockPopulate)
                    {
                        dockViewEventProcessor.LockPopulate = true;
                    }
                    foreach (string path in list)
                    {
                        DocumentContainer view = new DocumentContainer(documentTabManager);
                        documentTabManager.ShowDocument(view);
                        // Each new view is waited for before its URL is opened, so tabs are filled
                        // one at a time in list order.
                        view.WaitToInitialize();
                        view.SafeOpenURL(path);

                        // If two tabs shared the active URL, the later one wins, because active is
                        // overwritten on each match.
                        if (url == path)
                        {
                            active = view;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
                finally 
                {
                    lock (dockViewEventProcessor.SynLockPopulate)
                    {
                        dockViewEventProcessor.LockPopulate = false;
                    }
                    // The tab matching the old active URL is brought to the front after the
                    // populate lock is released.
                    if (url != null && active != null)
                    {
                        documentTabManager.ShowDocument(active);
                    }
                }
            }
        }

        /// <summary>
        /// The panel toggles share one pattern: show the panel if it is hidden and enabled in the
        /// config, otherwise hide it. A panel disabled in the config is therefore hidden even when
        /// it is not visible.
        /// </summary>
        private void OnViewBookmarksClick()
        {
            try
            {
                if (!dockPanelManager.IsVisible(treeViewBookmarks.PanelId) && Common.Config.BookmarksVisible)
                {
                    dockPanelManager.ShowPanel(treeViewBookmarks);
                }
                else
                {
                    dockPanelManager.HidePanel(treeViewBookmarks.PanelId);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Same toggle rule, for the properties panel and its config flag.
        /// </summary>
        private void OnViewPropertiesClick()
        {
            try
            {
                if (!dockPanelManager.IsVisible(properties.PanelId) && Common.Config.PropertiesVisible)
                {
                    dockPanelManager.ShowPanel(properties);
                }
                else
                {
                    dockPanelManager.HidePanel(properties.PanelId);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Same toggle rule, for the log panel and its config flag.
        /// </summary>
        private void OnViewLogClick()
        {
            try
            {
                if (!dockPanelManager.IsVisible(commonLog.PanelId) && Common.Config.LogViewerVisible)
                {
                    dockPanelManager.ShowPanel(commonLog);
                }
                else
                {
                    dockPanelManager.HidePanel(commonLog.PanelId);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Shows the acquire form modally. No result is read from it.
        /// </summary>
        private void OnAcquireEvidenceSourceClick(object sender, EventArgs e)
        {
            try
            {
                AcquireEvidenceSourceForm aesf = new AcquireEvidenceSourceForm();
                aesf.ShowDialog(parentForm);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Shows the options form modally. No result is read from it.
        /// </summary>
        private void OnViewOptionsClick(object sender, EventArgs e)
        {
            try
            {
                OptionsForm aesf = new OptionsForm();
                aesf.ShowDialog(parentForm);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void OnForensicContainerCreateClick(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnForensicContainerCreate();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Runs on the waiting form's thread and fills in place the dictionary that
        /// OnToolsSkipListClick passes as par. For each mount point, a one-element list holding its
        /// evidence hash id goes to its connection's agent processor with the shared dictionary.
        /// The list is cleared after each call so it never carries ids from earlier mount points.
        /// </summary>
        private void BuildSkipInfoThreadRun(object par)
        {
            try
            {
                Case ea = null;
                Model.MainModel.GetActiveCaseThrow(out ea);
                List<string> parHashIdentity = new List<string>();
                Dictionary<string, List<SkipItemInfo>> res = (Dictionary<string, List<SkipItemInfo>>)par;
                // The foreach casts every child of the case node to MountPointNode, so a child of
                // any other type throws and ends the loop in the catch below.
                foreach (MountPointNode mp in ea.CaseNode.Nodes)
                {
                    parHashIdentity.Add(SkipInfoBuilder.GetEvidenceHashId(mp));
                    mp.Connection.AgentInfoProcessor.GetSkipList(parHashIdentity, res);
                    parHashIdentity.Clear();
                }
            }
            catch(Exception ex)
            {
                ProcessException(ex);
            }
            finally
            {
                waitingForm.SafeClose();                
            }
        }

        /// <summary>
        /// Does nothing when no case is active. The dictionary is filled on the worker thread while
        /// the modal waiting form blocks here, then shown in a SkipList dialog. The dialog opens
        /// even when building failed, with whatever entries were added.
        /// </summary>
        private void OnToolsSkipListClick(object sender, EventArgs e)
        {
            try
            {
                Case ea = null;
                Model.MainModel.GetActiveCase(out ea);
                if (ea == null) return;
                Dictionary<string, List<SkipItemInfo>> res = new Dictionary<string, List<SkipItemInfo>>();
                waitingForm = new WaitingForm(new ParameterizedThreadStart(BuildSkipInfoThreadRun), res);                
                waitingForm.Message = Common.ResourceManager.GetMessage("SkipListInfoProcessing");
                waitingForm.ShowDialog(parentForm);
                waitingForm = null;
                SkipList aesf = new SkipList(res, ea.CaseNode.Name, true);
                aesf.ShowDialog(parentForm);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// When the panel is hidden and enabled, existing thumbnails are simply shown. Otherwise
        /// the panel gets an empty control if the last selected node's select processor offers the
        /// Thumbnails viewer, and thumbnails are collected from the children of the last document's
        /// active node.
        /// </summary>
        private void OnThumbnailsClick()
        {
            try
            {
                if (!dockPanelManager.IsVisible(thumbnails.PanelId) && Common.Config.ThumbnailsVisible)
                {
                    if (thumbnails.HasThumbnails)
                    {
                        dockPanelManager.ShowPanel(thumbnails);
                    }
                    else
                    {
                        INode lastSelected = dockViewEventProcessor.LastSelectedNode;
                        if (lastSelected != null)
                        {
                            List<SelectViewer> lViewers = MainFactory.GetSelectProcessor(lastSelected).GetSelectViewers(lastSelected);
                            if (lViewers.Contains(SelectViewer.Thumbnails))
                            {
                                dockPanelManager.SetEmptyControl(thumbnails);
                            }
                        }
                        DocumentContainer dc = null;
                        if (lastDocument != null && lastDocument.Control is DocumentContainer)
                            dc = (DocumentContainer)lastDocument.Control;
                        if (dc != null && dc.View != null && dc.View.ActiveNode != null)
                        {
                            bool bRes = false;
                            foreach (INode node in dc.View.ActiveNode.Nodes)
                            {
                                IDetectingNode dNode = node as IDetectingNode;
                                if (dNode != null)
                                {
                                    // A child is added when it is not yet detected, or when it is
                                    // detected and has a thumbnail object. Example: one child
                                    // undetected, one detected with a thumbnail, one detected
                                    // without: two are added.
                                    if ((!dNode.IsDetected) || (dNode.HasThumbnail && dNode.Thumbnail != null))
                                    {
                                        thumbnails.AddThumbnail(dNode);
                                        bRes = true;
                                    }
                                }
                            }
                            // The panel is shown only when at least one child was added, so a node
                            // with no matching children leaves it hidden.
                            if (bRes)
                            {
                                dockPanelManager.ShowPanel(thumbnails);
                            }
                        }
                    }
                }
                else
                {
                    dockPanelManager.HidePanel(thumbnails.PanelId);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Showing goes through the event processor, while hiding goes straight to the panel
        /// manager.
        /// </summary>
        private void OnButtonEmailDataClick(object sender, EventArgs e)
        {
            try
            {
                if (!dockPanelManager.IsVisible(emailContent.PanelId))
                {
                    dockViewEventProcessor.ShowEmailContent();
                }
                else
                {
                    dockPanelManager.HidePanel(emailContent.PanelId);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }


        /// <summary>
        /// The text, hex and file-viewer commands forward to the event processor and report
        /// failures through the explorer manager instead of ProcessException.
        /// </summary>
        private void OnViewTextClick(object sender, EventArgs e)
        {
            try
            {
                dockViewEventProcessor.OnViewTextClick();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void OnViewHexClick(object sender, EventArgs e)
        {
            try
            {
                dockViewEventProcessor.OnViewHexClick();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void OnViewFileViewerClick(object sender, EventArgs e)
        {
            try
            {
                dockViewEventProcessor.OnViewFileViewerClick();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void OnCloseAllTabsClick(object sender, EventArgs e)
        {
            try
            {
                CloseAllDocuments();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Cancels the close when the reason is an item click, so the drop-down stays open and
        /// several items can be clicked in a row. Other close reasons proceed normally.
        /// </summary>
        private static void DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
                    e.Cancel = true;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        #region Hashes ToolBar Events

        /// <summary>
        /// Builds a hashes root menu on the active case's hashes root node, runs its create
        /// command, then raises the model's hash-database update for the case whatever the command
        /// did.
        /// </summary>
        private void OnCreateHashClick(object sender, EventArgs e)
        {
            try
            {
                Case active = null;
                Common.Model.GetActiveCaseThrow(out active);
                HashesRootContextMenu mCollection = new HashesRootContextMenu(active.HashesRootNode);
                mCollection.CreateNewDatabase(sender, e);
                Common.Model.OnUpdateHashesDatabase(active);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Same sequence as creation, running the attach command before raising the update.
        /// </summary>
        private void OnAttachHashDatabase(object sender, EventArgs e)
        {
            try
            {
                Case active = null;
                Common.Model.GetActiveCaseThrow(out active);
                HashesRootContextMenu mCollection = new HashesRootContextMenu(active.HashesRootNode);
                mCollection.AttachDatabase(sender, e);
                Common.Model.OnUpdateHashesDatabase(active);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Commands on a selected table node build their menu from the event processor's last
        /// selected node instead of the case's hashes root.
        /// </summary>
        private void OnDetachHashDatabaseClick(object sender, EventArgs  e) 
        {
            try
            {
                TablesRootContextMenu mCollection = new TablesRootContextMenu(dockViewEventProcessor.LastSelectedNode);
                mCollection.DetachDatabase(sender, e);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        /// <summary>
        /// This handler has no try/catch, so exceptions from ManualRelink propagate to the caller.
        /// </summary>
        private void OnRelinkClick(object sender, EventArgs e)
        {
           HashesRootContextMenu.ManualRelink(null, false);
        }

        /// <summary>
        /// Calls AddMd5 on a tables root menu built from the last selected node.
        /// </summary>
        private void OnHashesAddNewGroup(object sender, EventArgs e) 
        {
            try
            {
                TablesRootContextMenu mCollection = new TablesRootContextMenu(dockViewEventProcessor.LastSelectedNode);
                mCollection.AddMd5(sender, e);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// The import runs only when CheckCaseProduct passes. Otherwise the click is ignored
        /// without a message here.
        /// </summary>
        private void OnHashesImportMd5(object sender, EventArgs e)
        {
            try
            {
                if (!CheckCaseProduct())
                    return;

                Case active = null;
                Common.Model.GetActiveCaseThrow(out active);
                HashesRootContextMenu mCollection = new HashesRootContextMenu(active.HashesRootNode);
                mCollection.ImportNistDatabase(sender, e);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Same product gate and hashes root menu as the MD5 import, calling the Tallevio import
        /// command.
        /// </summary>
        private void OnHashesImportTallevio(object sender, EventArgs e)
        {
            try
            {
                if (!CheckCaseProduct())
                    return;

                Case active = null;
                Common.Model.GetActiveCaseThrow(out active);
                HashesRootContextMenu mCollection = new HashesRootContextMenu(active.HashesRootNode);
                mCollection.ImportTallevioDatabase(sender, e);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        
        /// <summary>
        /// Deletes through a table menu built on the last selected node.
        /// </summary>
        private void OnHashesDeleteGroup(object sender, EventArgs e)
        {
            try
            {
                TableContextMenu mCollection = new TableContextMenu(dockViewEventProcessor.LastSelectedNode);
                mCollection.DeleteGroup(sender, e);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void OnHashesDeleteAllGroups(object sender, EventArgs e)
        {
            try
            {
                TablesRootContextMenu mCollection = new TablesRootContextMenu(dockViewEventProcessor.LastSelectedNode);
                mCollection.DeleteAllGroups(sender, e);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// With a multi-node selection, the parent of its first selected node becomes the menu's
        /// node and the selection becomes MultiSelectProvider; this assumes the group holds at
        /// least one node. Without one, the last selected node is used and MultiSelectProvider is
        /// set to null.
        /// </summary>
        private void OnHashAddMd5File(object sender, EventArgs e)
        {
            try
            {
                INode par = dockViewEventProcessor.LastSelectedNodeGroup != null ? dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes[0].Parent : dockViewEventProcessor.LastSelectedNode;
                StorageContextMenu mCollection = new StorageContextMenu(par);
                mCollection.MultiSelectProvider = dockViewEventProcessor.LastSelectedNodeGroup;
                mCollection.AddMd5(sender, e);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void OnHashAddMd5(object sender, EventArgs e)
        {
            try
            {
                TableContextMenu mCollection = new TableContextMenu(dockViewEventProcessor.LastSelectedNode);
                mCollection.AddMd5(sender, e);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        #endregion
        private void OnSearchWizardClick(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnSearchWizard(dockViewEventProcessor.LastSelectedNode);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Runs the same handler as the start-indexing command, with the same sender and arguments.
        /// </summary>
        private void OnToolsIndexingClick(object sender, EventArgs e)        
        {
            OnStartIndexingClick(sender, e);
        }

        /// <summary>
        /// The as cast yields null when the last selected node is not a StorageNode, and that null
        /// is passed to the menu.
        /// </summary>
        private void OnToolsClearIndexClick(object sender, EventArgs e)
        {
            try
            {
                StorageNode evd = dockViewEventProcessor.LastSelectedNode as StorageNode;
                StorageContextMenu mCollection = new StorageContextMenu(evd);
                mCollection.ClearIndexing(sender, e);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
    }
}
