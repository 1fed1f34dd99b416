/*
 * Runs case open, create and save-as work on a worker thread behind a modal waiting form, then
 * posts the result back to the UI thread. It also decides from the current tree selection whether
 * search, keyword search and indexing can start, reacts to low-disk alerts, and adds items to the
 * ribbon and backstage menu. Several pieces of state are shared: parentForm stays disabled while
 * work runs, and the waitingForm field holds the dialog being shown. The appClosed flag, guarded
 * by syncAppClosed, stops callbacks after shutdown. dockViewEventProcessor.LockOpenView is set
 * true in ChangeCase and cleared only in CaseChanged.
 */
namespace P2CGui.Constructor
{
	using CommanderControlLib.Forms;
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	using UtilsLib.Generic;
	using P2CModel.Model;
	using System.Diagnostics;
	using P2CModel;
	using P2CModel.Utils;
	using dorlafen.Interfaces.Gui;
	using P2CModel.NodesLogic;
	using P2CModel.Nodes.Storage;
	using P2CModel.Nodes;
	using CommanderControlLib.ToolBarButtonsObjects;
	using dorlafen.Interfaces.CaseDB;
	using P2CModel.Tasks;
	using DevExpress.XtraBars.Ribbon;
	using DevExpress.XtraBars;
	using CommanderControlLib;
	using CommanderControlLib.EventProcessors;
	using Common = P2CGui.Common;

	public partial class Constructor
	{
        #region
        #region BranchesRestored
        /// <summary>
        /// Takes the lock on branchRestorers so this removal is serialized with any other code that
        /// locks the same list.
        /// </summary>
        private void restorer_Finished(BranchesRestorer restorer)
		{
			try
			{
				lock (branchRestorers)
				{
					branchRestorers.Remove(restorer);
				}
			}
			catch (Exception ex)
			{
				ProcessException(ex);
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// Save-as is refused with a warning while an indexing or index-linking task runs.
		/// Otherwise ShowDialog blocks here until SaveAsRun closes the waiting form on its worker
		/// thread.
		/// </summary>
		private void SaveAs(string filepath)
		{
			string warning = null;
			if (Common.Model.TaskPool.CheckRunningIndexTasks())
			{
				warning = Common.ResourceManager.GetMessage("FailedIndexTaskRunning");
			}
			else if (Common.Model.TaskPool.CheckRunningIndexLinkingTask())
			{
				warning = Common.ResourceManager.GetMessage("FailedIndexLinkingTaskRunning");
			}
			if (warning != null)
			{
				MessageBox.Show(parentForm, warning, Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}

			parentForm.Enabled = false;
			waitingForm = new WaitingForm(new ParameterizedThreadStart(SaveAsRun), filepath);
            waitingForm.Message = Common.ResourceManager.GetHeader("WaitingForm.CaseCopy");
			waitingForm.ShowDialog(parentForm);
			waitingForm = null;
		}

		/// <summary>
		/// Runs on the thread that WaitingForm starts with filepath as its argument. The index
		/// folder path is read before SaveAs, so CopyIndexDir receives the folder as it was before
		/// the save.
		/// </summary>
		private void SaveAsRun(object ob)
		{
			string filepath = (string)ob;
			try
			{
				Case originCase = null;
				Common.Model.GetActiveCaseThrow(out originCase);
				string indexFolder = originCase.GetIndexFolderPath();

				if (!originCase.SaveAs(filepath))
				{
					// A null filepath tells SaveAsFinished that nothing was saved, so the
					// recent-case list is left alone.
					filepath = null;
				}
				else
				{
					CopyIndexDir(indexFolder);
				}
			}
			catch (System.Threading.ThreadAbortException) { }
			catch (Exception ex)
			{
				ProcessException(ex);
			}
			finally
			{
				// The appClosed check and BeginInvoke happen under the same lock, so no callback
				// is posted once closing has set the flag. BeginInvoke only queues SaveAsFinished
				// for the UI thread.
				lock (syncAppClosed)
				{
					if (!appClosed)
					{
						parentForm.BeginInvoke(new SaveAsDelegate(SaveAsFinished), new object[] { filepath });
					}
				}
				// Closing the dialog lets ShowDialog in SaveAs return and clear waitingForm.
				waitingForm.SafeClose();
			}
		}

		/// <summary>
		/// Runs on the UI thread. It re-enables the form and retitles the window from the active
		/// case's file name even when the save failed. For example, a path ending in case1.p2c
		/// gives a title of the application title followed by " - case1.p2c".
		/// </summary>
		private void SaveAsFinished(string filepath)
		{
			try
			{
				parentForm.Enabled = true;
				Case newCase = null;
				Common.Model.GetActiveCaseThrow(out newCase);
				parentForm.Text = CommanderControlLib.CommonProjectDefinitions.GetApplicationTitle + " - " + 
					System.IO.Path.GetFileName(newCase.Path);
				if (filepath != null)
				{
					Common.Config.AddRecentCase(filepath);
					Trace.WriteLine(String.Format(Common.ResourceManager.GetMessage("CaseSaved"), newCase.Info.CaseName));
				}
			}
			catch (Exception ex)
			{
				ProcessException(ex);
			}
		}
		#endregion

		#region New
		/// <summary>
		/// Blocks view opening and clears the selection before the switch; CaseChanged undoes both.
		/// Because ShowDialog blocks until the worker has set the flag and closed the form,
		/// suceeded holds its final value on return. It stays false if the dialog itself throws.
		/// </summary>
		private bool ChangeCase(string path, CaseInfo caseInfo, CaseDelegate caseChangeFinished)
		{
            lock (dockViewEventProcessor.LockOpenView)
            {
                dockViewEventProcessor.LockOpenView.Value = true;
            }
            dockViewEventProcessor.OnNodeSelected(null);
			parentForm.Enabled = false;
			// The ObjectRef box lets the worker thread write the result that this method returns.
			ObjectRef<bool> suceeded = new ObjectRef<bool>(false);
			ShowWaitingFormCaseChanging(path, caseInfo, caseChangeFinished, suceeded);

			return suceeded.Value;
		}

		private void ShowWaitingFormCaseChanging(string path, CaseInfo caseInfo, 
            CaseDelegate caseChangeFinished, ObjectRef<bool> suceeded)
		{
			try
			{
				// The array order here must match the casts at the top of ChangeCaseThreadRun.
				waitingForm = new WaitingForm(new ParameterizedThreadStart(ChangeCaseThreadRun),
					new object[] { path, caseInfo, caseChangeFinished, suceeded });
                waitingForm.Message = Common.ResourceManager.GetHeader("WaitingForm.CaseOpen");
				waitingForm.ShowDialog(parentForm);
				waitingForm = null;
			}
			catch (Exception ex)
			{
				ProcessException(ex);
			}
		}

		/// <summary>
		/// Runs on the waiting form's thread.
		/// </summary>
		private void ChangeCaseThreadRun(object ob)
		{
			object[] args = (object[])ob;
            string path = (string)args[0];
            CaseInfo caseInfo = (CaseInfo)args[1];
            CaseDelegate caseChangeFinished = (CaseDelegate)args[2];
            ObjectRef<bool> suceeded = (ObjectRef<bool>)args[3];

			Case originCase = null;
			// Free-space monitoring is tracked by drive letter, taken as the first character of
			// the case path.
			Common.Model.GetActiveCase(out originCase);
			if (originCase != null)
			{
				Common.Model.FreeSpaceMonitor.RemoveMonitoringDrive(originCase.Path[0]);
			}

			Case newCase = null;
			try
			{
				// The active case is cleared first, so a failure below leaves no active case.
				Common.Model.ActiveCase = null;
				// A null caseInfo means an existing case file is opened. Otherwise a new case is
				// created at path, and any file already there is deleted first.
				if (caseInfo == null)
				{
					newCase = new Case(path);
					Trace.WriteLine(String.Format("Case \"{0}\" opened", newCase.Info.CaseName));
					newCase.Save();
				}
				else
				{
					if (System.IO.File.Exists(path))
					{
						System.IO.File.Delete(path);
					}
                    newCase = Case.Create(path, caseInfo);
                    Trace.WriteLine(String.Format("New case created \"{0}\"\r\n{1}", path, newCase.Info.ToString().Replace("\t", "    ")));
				}

				Common.Model.ActiveCase = newCase;

				// Paths starting with a backslash, such as network paths, have no drive letter to
				// monitor.
				if ((newCase != null) && (newCase.Path[0] != '\\'))
				{
					Common.Model.FreeSpaceMonitor.AddMonitoringDrive(newCase.Path[0]);
				}

				Common.Config.AddRecentCase(path);
				suceeded.Value = true;
				// This re-fetches the active case, now newCase, into the reused variable and logs
				// mount options for each of its mount points.
				Common.Model.GetActiveCase(out originCase);
				foreach (MountPointNode mpNode in originCase.CaseNode.Nodes)
				{
					AddEvidenceMountOptionstoLog(mpNode);
				}
			}
			catch (System.Threading.ThreadAbortException) { }
			catch (CaseUpdateCancelException)
			{
				// A cancelled update counts as failure but is not reported as an error.
				suceeded.Value = false;
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				suceeded.Value = false;
			}
			finally
			{
				// The field is copied to a local because the UI thread sets waitingForm to null
				// once ShowDialog returns. Waiting for the close ensures the dialog is gone before
				// CaseChanged runs. newCase is still null here if opening failed before it was
				// assigned.
				WaitingForm closingForm = waitingForm;
				closingForm.SafeClose();
				closingForm.WaitForClose();
				lock (syncAppClosed)
				{
					if (!appClosed)
					{
						parentForm.BeginInvoke(new CaseChangedDelegate(CaseChanged), new object[] {
								newCase, caseChangeFinished});
					}
				}
			}
		}

		/// <summary>
		/// Builds the mount-option text using the given resource key prefix and writes it to the
		/// trace with tabs replaced by four spaces.
		/// </summary>
		private void AddEvidenceMountOptionstoLog(MountPointNode mpNode)
		{
			StringBuilder sb = new StringBuilder();
			P2CModel.LogLogic.MountPointLogger.LogMountedEvidences(mpNode, @"LoadedEvidence.Log.", sb);
			System.Diagnostics.Trace.WriteLine(sb.Replace("\t", "    ").ToString());
		}

		/// <summary>
		/// Runs on the UI thread. If the app closed meanwhile, it returns early and the view lock
		/// and disabled form stay as they are. The callback receives null when the case could not
		/// be opened.
		/// </summary>
		private void CaseChanged(Case newCase, CaseDelegate caseChangeFinished)
		{
			try
			{
				lock (syncAppClosed)
				{
					if (appClosed)
					{
						return;
					}
				}
                lock (dockViewEventProcessor.LockOpenView)
                {
                    dockViewEventProcessor.LockOpenView.Value = false;
                }
                parentForm.Enabled = true;
				if (caseChangeFinished != null)
				{
					caseChangeFinished(newCase);
				}
			}
			catch (Exception ex)
			{
				ProcessException(ex);
			}
		}
		#endregion

		#region SearchCheck
		/// <summary>
		/// Asks the selected node first. If it refuses, a CaseNode is checked through the first
		/// child of each mount point until one allows search, and a MountPointNode through its
		/// first child. With no single node but a group selection, multiSelect is set and each
		/// selected node is tried until one allows search. Nothing selected gives false.
		/// </summary>
		private bool SearchEnabledCheck(ObjectRef<bool> multiSelect)
		{
			ObjectRef<bool> searchEnabled = new ObjectRef<bool>(false);
			if (dockViewEventProcessor.LastSelectedNode != null)
			{
                dockViewEventProcessor.CanOpenSearch(dockViewEventProcessor.LastSelectedNode, searchEnabled);
				if (!searchEnabled.Value)
				{
					if (dockViewEventProcessor.LastSelectedNode is CaseNode)
					{
                        foreach (MountPointNode mpNode in dockViewEventProcessor.LastSelectedNode.Nodes)
						{
							if (mpNode.Nodes.Count > 0)
							{
                                dockViewEventProcessor.CanOpenSearch(mpNode.Nodes[0], searchEnabled);
                                if (searchEnabled.Value)
								{
									break;
								}
							}
						}
					}
                    else if (dockViewEventProcessor.LastSelectedNode is MountPointNode && dockViewEventProcessor.LastSelectedNode.Nodes.Count > 0)
					{
                        dockViewEventProcessor.CanOpenSearch(dockViewEventProcessor.LastSelectedNode.Nodes[0], searchEnabled);
					}
				}
			}
			else if (dockViewEventProcessor.LastSelectedNodeGroup != null)
			{
                INodeCollection nodeCollection = dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes;
				if (nodeCollection != null)
				{
					if (multiSelect != null)
					{
						multiSelect.Value = true;
					}
					foreach (INode node in nodeCollection)
					{
                        dockViewEventProcessor.CanOpenSearch(node, searchEnabled);
                        if (searchEnabled.Value)
						{
							break;
						}
					}
				}
			}
			return searchEnabled.Value;
		}

		/// <summary>
		/// Uses the same single-node rules as SearchEnabledCheck but for keyword search. A group
		/// selection is not examined and yields false.
		/// </summary>
		private bool KeywordSearchEnabledCheck(ObjectRef<bool> multiSelect)
		{
			ObjectRef<bool> searchEnabled = new ObjectRef<bool>(false);
			if (dockViewEventProcessor.LastSelectedNode != null)
			{
                dockViewEventProcessor.CanOpenKeywordSearch(dockViewEventProcessor.LastSelectedNode, searchEnabled);
				if (!searchEnabled.Value)
				{
					if (dockViewEventProcessor.LastSelectedNode is CaseNode)
					{
                        foreach (MountPointNode mpNode in dockViewEventProcessor.LastSelectedNode.Nodes)
						{
							if (mpNode.Nodes.Count > 0)
							{
                                dockViewEventProcessor.CanOpenKeywordSearch(mpNode.Nodes[0], searchEnabled);
								if (searchEnabled.Value)
								{
									break;
								}
							}
						}
					}
                    else if (dockViewEventProcessor.LastSelectedNode is MountPointNode && dockViewEventProcessor.LastSelectedNode.Nodes.Count > 0)
					{
                        dockViewEventProcessor.CanOpenKeywordSearch(dockViewEventProcessor.LastSelectedNode.Nodes[0], searchEnabled);
					}
				}
			}
			return searchEnabled.Value;
		}
		#endregion

		#region Indexing
		/// <summary>
		/// A selected mount point is resolved to its storage child; otherwise the selection itself
		/// must be a StorageNode. It returns true only for a storage node under a mount point that
		/// is not yet indexed and supports full-text search or indexing.
		/// </summary>
		private bool IndexingEnabledCheckWeak()
		{
			StorageNode storageNode = null;
            MountPointNode mpNode = dockViewEventProcessor.LastSelectedNode as MountPointNode;
            storageNode = (mpNode == null) ? dockViewEventProcessor.LastSelectedNode as StorageNode :
				GetStorageChild(mpNode);
			if (storageNode == null)
			{
				return false;
			}
			if (storageNode.MountPointNode == null)
			{
				return false;
			}
			return (!storageNode.ItemIndexed) && (storageNode.CanBeFullTextSearch || storageNode.CanBeIndexed);
		}

		/// <summary>
		/// Uses the same storage-node resolution, then tests in order: evidence saved, no
		/// index-linking task, and no overlap with a running indexing task. The first failure sets
		/// mes. The result is mes == null, so callers must pass null in. The two early false
		/// returns leave mes untouched.
		/// </summary>
		private bool IndexingEnabledCheck(ref string mes)
		{
			StorageNode storageNode = null;
            MountPointNode mpNode = dockViewEventProcessor.LastSelectedNode as MountPointNode;
            storageNode = (mpNode == null) ? dockViewEventProcessor.LastSelectedNode as StorageNode :
				GetStorageChild(mpNode);
			if (storageNode == null)
			{
				return false;
			}
			if (storageNode.MountPointNode == null)
			{
				return false;
			}
			if (!storageNode.MountPointNode.Saved)
			{
				Case activeCase = null;
				Common.Model.GetActiveCase(out activeCase);
				mes = String.Format(Common.ResourceManager.GetMessage("IndexingFailedCauseEvidenceNotSaved"),
					activeCase != null ? activeCase.CaseNode.Name : "Null Case");
			}
			else if (Common.Model.TaskPool.CheckRunningIndexLinkingTask())
			{
				mes = Common.ResourceManager.GetMessageExt("IndexingFailedCauseIndexLinkingTaskRunning");
			}
			else if (Common.Model.TaskPool.CheckIndexingIntersection(storageNode.URL, null))
			{
				mes = Common.ResourceManager.GetMessage("IndexingFailedCauseIntersectionWithRunningTask");
			}
			return mes == null;
		}
		#endregion

		/// <summary>
		/// The alert may arrive off the UI thread, so it is marshalled with the blocking Invoke
		/// before any message box is shown.
		/// </summary>
		private void OnLowDiskSpace(char driveLetter)
		{
			if (parentForm.InvokeRequired)
			{
                parentForm.Invoke(new FreeSpaceMonitor.LowDiskSpaceDelegate(Inv_OnLowDiskSpace), new object[] { driveLetter });
				return;
			}

			Inv_OnLowDiskSpace(driveLetter);
		}

		/// <summary>
		/// driveLetter is compared against upper-cased path letters, so only an upper-case letter
		/// can match. When it is the case drive and tasks are running, all tasks are paused first.
		/// If it is the case drive with no tasks running, the executable-drive branch can still
		/// show the log-space warning.
		/// </summary>
		private void Inv_OnLowDiskSpace(char driveLetter)
		{
			try
			{
				Case activeCase = null;
				Common.Model.GetActiveCase(out activeCase);
				
				string caption = "Low disk space";

                if (activeCase != null &&
					char.ToUpper(activeCase.Path[0]) == driveLetter &&
					Common.Model.TaskPool.RunningTasksCount != 0)
				{
					Common.Model.TaskPool.PauseAll();
                    MessageBox.Show(String.Format(Common.ResourceManager.GetMessage("LowSpaceForCase"),
                        driveLetter, Common.Model.FreeSpaceMonitor.MinFreeSpaceMb), caption, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
				}
				else if (char.ToUpper(Application.ExecutablePath[0]) == driveLetter)
				{
                    MessageBox.Show(String.Format(Common.ResourceManager.GetMessage("LowSpaceForLogs"),
                        driveLetter, Common.Model.FreeSpaceMonitor.MinFreeSpaceMb), caption, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
				}
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}
		#endregion

		private void AddButtonToApplicationMenu(BackstageViewButtonItem button, string caption, string imagePath, BackstageViewItemEventHandler clickFunction)
		{
			if (!string.IsNullOrEmpty(imagePath))
			{
				button.Glyph = Common.ImageKeeper.GetImage(imagePath);
			}
			var val = Common.ResourceManager.GetHeader(caption);
			// An empty lookup result falls back to the raw caption key.
			button.Caption = (val != "") ? val : caption;
			button.ItemClick += clickFunction;
			backstageControl.Items.Add(button);
		}

		/// <summary>
		/// Builds T through its constructor that takes the command, so T needs a public constructor
		/// accepting that argument. The item is linked into the given collection and also
		/// registered in the ribbon's Items.
		/// </summary>
		private void AddBtnToControl<T>(BaseCommand command, BarItemLinkCollection linker) where T : BarItem 
		{
			var bi = (T)Activator.CreateInstance(typeof(T), command);
			linker.Add(bi);
			ribbonControl.Items.Add(bi);
		}

		private void AddPageToControl(CommanderControlLib.ToolBarPageObjects.BasePage basePage, RibbonPageCategory pageCategory)
		{
			var toolBarPage = new CommanderControlLib.ToolBarPageObjects.ToolBarPage(basePage);
			ribbonControl.Pages.Add(toolBarPage); 

			// The category is optional; without one the page is added only to the ribbon.
			if(pageCategory != null)
            	pageCategory.Pages.Add(toolBarPage);
		}

		/// <summary>
		/// The first command becomes a drop-down parent in the group, and the rest become its
		/// sub-buttons, each also registered in the ribbon's Items. For example, three commands
		/// give one parent with two children. An empty list adds nothing.
		/// </summary>
		private void AddButtonsLinkToControl(List<CommanderControlLib.ToolBarButtonsObjects.BaseCommand> commands, RibbonPageGroup group)
		{
			if(commands.Count > 0)
            {
                RibbonSubButton parentBtn = new RibbonSubButton(commands[0]);

                ribbonControl.Items.Add(parentBtn);
                group.ItemLinks.Add(parentBtn);

                for (int i = 1; i < commands.Count; i++)
                {
                    RibbonButton subBtn = new RibbonButton(commands[i]);
                    ribbonControl.Items.Add(subBtn);
                    parentBtn.LinksPersistInfo.Add(new LinkPersistInfo(subBtn));
                }
            }

		}

		private void AddTabToControl(BaseTabCommand command, int indexInsert)
		{
		    // The tab is inserted at indexInsert in the backstage items, shifting later items
		    // down.
		    var bvbi = new RibbonBackstageTabItem(command);
			backstageControl.Items.Insert(indexInsert, bvbi);
		}
	}
}
