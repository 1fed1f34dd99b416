/*
 * Connects the main form to model and explorer-manager events, and turns named-pipe command lines
 * and case-link URLs into opening cases. Most handlers follow one pattern: a public-facing method
 * checks `parentForm.InvokeRequired` and marshals to an `Inv_` twin that does the work on the UI
 * thread and reports failures through `ProcessException` or `ExplorerManager.OnProcessException`.
 * Pipe input is handed over through `pipeInputArguments` under `synPipeProcessing` to at most one
 * background thread. That thread keeps working while new input arrives and stops when none is
 * left. It works in step with the UI thread through `waitForInitialization` and
 * `activeCaseChanged`, and every path on the UI side must set `activeCaseChanged`. `Unhook`
 * detaches all event subscriptions so the form no longer reacts once it is torn down.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Threading;
// components
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;

using CommanderControlLib.Views;
using CommanderControlLib.CmdProcessing;
using CommanderControlLib.Controls;
using CommanderControlLib.Forms;
using CommanderControlLib.Managers;
using CommanderControlLib.EventProcessors;
using UtilsLib.Generic;
using CommanderControlLib;
using P2CModel; 
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.Tasks;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using P2CModel.CounterLogic;
using P2CModel.Utils;
#endregion

using P2CGui;

namespace P2CGui.Constructor
{
	public partial class Constructor
	{
		/// <summary>
		/// Reverses the event wiring done elsewhere in the class. Removal works with freshly built
		/// delegates because delegate equality compares target and method, not the instance. Any
		/// handler left attached would keep this object reachable from the shared `Common` model
		/// and manager and keep firing into it.
		/// </summary>
		private void Unhook()
		{
			hotKeysMap.Clear();
			Common.ToolBarMenuCommands.Unhook();
			UnhookRibbonCommands();
			treeViewExplorer.Unhook();
			treeViewTypes.Unhook();
			treeViewHashes.Unhook();
			treeViewBookmarks.Unhook();
			taskList.Unhook();
			documentTabManager.ActiveDocumentChanged -= new DocumentEventHandler(OnActiveDocumentChanged);
			dockPanelManager.ActivePanelChanged -= new ActivePanelChangedEventHandler(OnActiveContentChanged);
			dockPanelManager.PanelVisibleChanged -= DockPanelManager_PanelVisibleChanged;
			// Each registered event processor detaches its own subscriptions.
			foreach(IEventProcessor ep in eventProcessors)
			{
				ep.Unhook();
			}
			Common.ExplorerManager.ProcessException -= new ProcessExceptionDelegate(ProcessException);
			Common.ExplorerManager.NavigateToOtherCase -= new NavigateToOtherCaseDelegate(ExplorerManager_NavigateToOtherCase);
			Common.ExplorerManager.UpdateNavigateButtons -= new UpdateNavigateButtonsDelegate(ExplorerManager_UpdateNavigateButtons);
			Common.ExplorerManager.TaskSelected -= new TaskDelegate(ExplorerManager_TaskSelected);
			Common.ExplorerManager.PipeProcessArguments -= new ProcessPipeArgumentsDelegate(ExplorerManager_ProcessPipeArguments);
			Common.ExplorerManager.OpenIndexReport -= new OpenIndexReportDelegate(ExplorerManager_OpenIndexReport);
			Common.ExplorerManager.CloseIndexReport -= new CloseIndexReportDelegate(ExplorerManager_CloseIndexReport);
			Common.ExplorerManager.AddNewEvidence -= new AddNewEvidenceDelegate(ExplorerManager_AddNewEvidence);
			Common.ExplorerManager.ForensicContainerCreate -= new ForensicContainerCreateDelegate(ExplorerManager_ForensicContainerCreate);
			Common.ExplorerManager.AddNewCase -= new AddNewCaseDelegate(ExplorerManager_AddNewCase);
			Common.ExplorerManager.SaveCaseAs -= new CheckCasePermissionsDelegate(CheckCaseProduct);
			Common.ExplorerManager.PrintMessages -= new DefaultEventDelegate(OnPrintClick);
			Common.ExplorerManager.CreateListing -= new DefaultEventDelegate(ExplorerManager_CreateListing);
			Common.ExplorerManager.CreateListingAttach -= new DefaultEventDelegate(ExplorerManager_CreateListingAttach);
			Common.ExplorerManager.CloseApplication -= new CloseApplicationDelegate(ExplorerManager_CloseApplication);
			Common.ExplorerManager.SetPassiveMode -= new SetPassiveModeDelegate(ExplorerManager_SetPassiveMode);
			Common.Model.TaskPool.TaskAdded -= new P2CModel.Tasks.TaskPool.TaskAddedDelegate(TaskPool_TaskAdded);
			Common.Model.TaskPool.TaskDeleted -= new P2CModel.Tasks.TaskPool.TaskDeletedDelegate(TaskPool_TaskDeleted);
			Common.Model.ActiveCaseClosing -= new CaseDelegate(Model_ActiveCaseClosing);
			Common.Model.ActiveCaseChanged -= new CaseDelegate(Model_ActiveCaseChanged);
			Common.Model.CaseDataChanged -= new CaseDelegate(Model_CaseDataChanged);
			Common.Model.HashesDatabaseChanged -= new P2CModel.Model.HashesDatabaseChangedDelegate(Model_HashesDatabaseChanged);
			Common.Model.CloseCaseDueToException -= new P2CModel.Model.ProcessExceptionDelegate(Model_CloseCaseDueToException);
			Common.Model.MountPointCheckChanged -= new P2CModel.Model.MountPointCheckChangedDelegate(Model_MountPointCheckChanged);
			Common.Model.ReloadEvidence -= new P2CModel.Model.UpdateEvidenceSourceDelegate(Model_ReloadEvidence);
			Common.Model.CaseUpdating -= new P2CModel.Model.CaseUpdatingDelegate(Model_CaseUpdating);
			Common.ExplorerManager.GenerateReportEvent -= new GenerateReportDelegate(ExplorerManager_GenerateReport);
			Common.ExplorerManager.ViewerCheckedStateChanged -= new ViewerCheckedStateChangedDelegate(ExplorerManager_ViewerCheckedStateChanged);
			Common.ExplorerManager.ViewerChatRTFCheckedStateChanged -= new ViewerChatRTFCheckedStateChangedDelegate(ExplorerManager_ViewerChatRTFCheckedStateChanged);
			Common.ExplorerManager.DeleteAllBookmarkEvent -= new DeleteAllBookmarkEventDelegate(ExplorerManager_DeleteAllBookmark);
			Common.ExplorerManager.RestoreLayout -= new RestoreLayoutDelegate(ExplorerManager_RestoreLayout);
			Common.ExplorerManager.RefreshCommandClick -= new RefreshDelegate(ExplorerManager_RefreshCommandClick);
			Common.ExplorerManager.RefreshAllCommandClick -= new RefreshDelegate(ExplorerManager_RefreshAllCommandClick);
			Common.ExplorerManager.ForwardCommandClick -= new EventHandler(ExplorerManager_ForwardCommandClick);
			Common.ExplorerManager.ApplicationMenuCommandClick -= new ApplicationMenuCommandClickDelegate(ExplorerManager_ApplicationMenuCommandClick);
			Common.ExplorerManager.OpenCaseByPath -= new OpenCaseByPathDelegate(ExplorerManager_OpenCaseByPath);
			Common.ExplorerManager.BackCommandClick -= new EventHandler(ExplorerManager_BackCommandClick);
			Common.ExplorerManager.AddNewTabCommand -= new TabCommandDelegate(ExplorerManager_AddNewTabCommand);
			Common.ExplorerManager.OpenedTabsCommand -= new TabCommandDelegate(ExplorerManager_OpenedTabsCommand);
			Common.ExplorerManager.CloseAllTabsCommand -= new TabCommandDelegate(ExplorerManager_CloseAllTabsCommand);
			Common.ExplorerManager.SortedFilesSearchEvent -= new SortedFilesSearchDelegate(ExplorerManager_SortedFilesSearch);
			Common.ExplorerManager.HashesActionClick -= new HashesActionClickDelegate(ExplorerManager_HashesActionClick);
			Common.ExplorerManager.ReadNextFailed -= new BaseContainerNode.ReadNextFailedDelegate(ExplorerManager_ReadNextFailed);
			Common.ExplorerManager.RegisterHotKey -= new RegisterHotKeyDelegate(ExplorerManager_RegisterHotKey);
			Common.ExplorerManager.HotKeyPressed -= new HotKeyPressedDelegate(ExplorerManager_HotKeyPressed);
			Common.Model.GuiLog.Log       -= new P2CModel.NativeWrappers.LogWrapper.LogDelegate(guiLog_Log);
			Common.Model.ReconnectionError   -= new ReconnectionErrorDelegate(Model_ReconnectionError);
			Common.Model.UseLocalConnection  -= new UseLocalConnectionDelegate(Model_UseLocalConnection);
			Common.Model.ReplaceDefaultDatabase -= new P2CModel.Model.ReplaceDefaultDatabaseDelegate(Model_ReplaceDefaultDatabase);
			Common.Model.PipeConnectionDisconnected -= new ConnectionDelegate(Model_PipeConnectionDisconnected);
			Common.Model.FreeSpaceMonitor.LowDiskSpace -= new P2CModel.Utils.FreeSpaceMonitor.LowDiskSpaceDelegate(OnLowDiskSpace);
			// The drive is identified by the first character of the executable path, so it must
			// match the key used when monitoring was added.
			Common.Model.FreeSpaceMonitor.RemoveMonitoringDrive(Application.ExecutablePath[0]);
		}
		/// <summary>
		/// Uses the synchronous `Invoke` so that the user's answer is already stored in
		/// `cancelUpdate` when control returns to the model that raised the event.
		/// </summary>
		private void Model_CaseUpdating(ObjectRef<bool> cancelUpdate)
		{
			if (parentForm.InvokeRequired)
			{
				parentForm.Invoke(new CaseUpdatingDelegate(Inv_Model_CaseUpdating), new object[]{cancelUpdate});
				return;
			}
			Inv_Model_CaseUpdating(cancelUpdate);
		}
		private void Inv_Model_CaseUpdating(ObjectRef<bool> cancelUpdate)
		{
			// Any answer other than Yes, including closing the box, cancels the update.
			cancelUpdate.Value=MessageBox.Show(parentForm, Common.ResourceManager.GetMessage("CaseUpdateWarning"), 
				Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes;
		}

		/// <summary>
		/// Blocks the raising thread until the reload has finished on the UI thread.
		/// </summary>
		private void Model_ReloadEvidence(MountPointNode node)
		{
			if (parentForm.InvokeRequired)
			{
				parentForm.Invoke(new UpdateEvidenceSourceDelegate(Inv_ExplorerManager_ReloadEvidence), new object[]{node});
				return;
			}
			Inv_ExplorerManager_ReloadEvidence(node);
		}
		/// <summary>
		/// Reloads one evidence source and reports the outcome without letting exceptions escape. A
		/// result of zero mount objects counts as a failure. Cancellations are only written to
		/// debug output. `OpenFailedException` is rethrown so the outer catch reports it unchanged.
		/// Any other error is wrapped in a localized message naming the source.
		/// </summary>
		private void Inv_ExplorerManager_ReloadEvidence(MountPointNode node)
		{
			try
			{
				MountPointNode mountPoint = node;
				try
				{
					// Listeners are notified with the mount point's URL before the reload starts.
					Common.ExplorerManager.OnReloadEvidence(mountPoint.URL);
					int mountObjectsCount=mountPoint.ReLoad();
					if (mountObjectsCount == 0)
					{
						Common.ExplorerManager.OnProcessException(new Exception(
							String.Format(Common.Model.ResourceManager.GetMessage("Exception.MountFailedZeroResult"), mountPoint.Source)));
					}
				}
				catch (ThreadAbortException)
				{
					System.Diagnostics.Debug.WriteLine(mountPoint.Source + ": Abborted by user");
				}
				catch (P2CModel.NativeWrappers.InterruptedException)
				{
					System.Diagnostics.Debug.WriteLine(mountPoint.Source + ": Uncomplete initialization");
				}
				catch(OpenFailedException)
				{
					throw;
				}
				catch(Exception exc)
				{
					Debug.WriteLine(exc.ToString());
					string message=exc.Message;
					// When a native exception carries the generic method-call-failed key, a
					// friendlier localized evidence-open message replaces its text. The original
					// exception stays attached as the inner exception.
					if (exc is StdNativeException)
					{
						if ((exc as StdNativeException).OriginalMessage=="Exception.MethodCallFailed")
							message=Common.ResourceManager.GetMessage("EvidenceOpenFailed");
					}
					Common.ExplorerManager.OnProcessException(new Exception(
						String.Format(Common.Model.ResourceManager.GetMessage("Exception.EvidenceSourceUnaccessible"), mountPoint.Source, message), exc));
				}
				finally
				{
					// Runs on success, cancellation and failure alike, so the node refreshes and
					// any waiting form closes even when loading failed.
					mountPoint.OnUpdate();
					if (waitingForm !=  null) 
					{
						waitingForm.SafeClose(); 
					}
				}
			}
			catch(Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}

		}
		/// <summary>
		/// Unlike the other handlers, this posts the update with `BeginInvoke`, so the raising
		/// thread does not wait for the GUI refresh.
		/// </summary>
		private void Model_MountPointCheckChanged()
		{
			try
			{
				if (parentForm.InvokeRequired)
				{
					parentForm.BeginInvoke(new MountPointCheckChangedDelegate(Inv_Model_MountPointCheckChanged));
				}
				else
				{
					Inv_Model_MountPointCheckChanged();
				}
			}
			catch(Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}
		private void Inv_Model_MountPointCheckChanged()
		{
			try
			{
				Common.ExplorerManager.OnMountPointCheckChangedGUI();
			}
			catch(Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}

		/// <summary>
		/// Returns the first direct child of the mount point that implements `ICounterManager`, or
		/// null when the mount point is null or no child qualifies. Grandchildren are not searched.
		/// </summary>
		private ICounterManager GetCounterChild(MountPointNode mountPoint)
		{
			if (mountPoint == null) return null;

			ICounterManager counterManager = null;
			foreach(INode node in mountPoint.Nodes)
			{
				counterManager = node as ICounterManager;
				if (counterManager != null)
				{
					return counterManager;
				}
			}

			return null;
		}
		/// <summary>
		/// Receives a command line from the pipe and stores it as the single pending input. Input
		/// that is still waiting is replaced, so only the latest line is processed. A worker thread
		/// is started only when the previous one has marked itself finished. Both the flag and the
		/// pending input are checked and changed under `synPipeProcessing`, so input arriving while
		/// the worker exits is never lost.
		/// </summary>
		private void ExplorerManager_ProcessPipeArguments(string commandLine)
		{
			bool appClosedLockTaken=false;
			try
			{
				Monitor.Enter(syncAppClosed, ref appClosedLockTaken);
				// Once the application is closing, new pipe input is ignored.
				if (appClosed) return;
			}
			finally
			{
				if (appClosedLockTaken) Monitor.Exit(syncAppClosed);
			}
			bool pipeLockTaken=false;
			try
			{
				Monitor.Enter(synPipeProcessing, ref pipeLockTaken);
				this.pipeInputArguments=commandLine;
				if (this.pipeThreadFinished)
				{
					this.pipeProcessingThread = new Thread(new ThreadStart(PipeProcessingThreadRun));
					this.pipeThreadFinished=false;
					this.pipeProcessingThread.Start();
				}
			}
			finally
			{
				if (pipeLockTaken) Monitor.Exit(synPipeProcessing);
			}
		}
		/// <summary>
		/// Worker loop. Each pass waits one second, then takes and clears the pending input under
		/// the lock. Several lines arriving within that second therefore collapse into the last
		/// one. If no input is pending, it sets `pipeThreadFinished` and ends while still holding
		/// the lock.
		/// </summary>
		private void PipeProcessingThreadRun()
		{
			try
			{
				while (true)
				{
					Thread.Sleep(1000);
					string pipeInputArguments1=null;
					bool pipeLockTaken=false;
					try
					{
						Monitor.Enter(this.synPipeProcessing, ref pipeLockTaken);
						pipeInputArguments1=pipeInputArguments;
						if (pipeInputArguments1==null)
						{
							pipeThreadFinished=true;
							return;
						}
						pipeInputArguments=null;
					}
					finally
					{
						if (pipeLockTaken) Monitor.Exit(this.synPipeProcessing);
					}

					bool appClosedLockTaken=false;
					try
					{
						Monitor.Enter(syncAppClosed, ref appClosedLockTaken);
						if (appClosed) return;
					}
					finally
					{
						if (appClosedLockTaken) Monitor.Exit(syncAppClosed);
					}
					// A true result means an active case exists and the user declined to close it,
					// so this input is dropped. The loop then goes on to look for newer input.
					if (!ShowPipeWarningMessage())
					{
						
						commandParser=new CommandParser(pipeInputArguments1);
						// Blocks until initialization is signalled, for example by the open-case
						// callback in `Inv_ExplorerManager_ProcessPipeArguments`.
						waitForInitialization.WaitOne();
						// The event is reset before handing work to the UI thread, so the wait
						// below returns only after that work or its callback sets it. This keeps
						// the worker from taking the next command while a case is still being
						// opened.
						activeCaseChanged.Reset();
						if (parentForm.InvokeRequired)
						{
							parentForm.Invoke(new InvProcessPipeArgumentsDelegate(Inv_ExplorerManager_ProcessPipeArguments));
						}
						else
						{
							Inv_ExplorerManager_ProcessPipeArguments();
						}
						activeCaseChanged.WaitOne();
					}
				}
			}
			catch(ThreadAbortException)
			{
				System.Diagnostics.Debug.WriteLine("Pipe processing aborted");
			}
			catch(Exception exc)
			{
				ProcessException(exc);
			}
		}

		/// <summary>
		/// Asks on the UI thread and returns the answer through an `ObjectRef`, because the worker
		/// thread cannot show the message box itself. Without an active case nothing is shown and
		/// the result is false.
		/// </summary>
		private bool ShowPipeWarningMessage()
		{
			ObjectRef<bool> doContinue=new ObjectRef<bool>(false);
			if (parentForm.InvokeRequired)
			{
				parentForm.Invoke(new ShowPipeWarningMessageDelegate(Inv_ShowPipeWarningMessage), new object[]{doContinue});
			}
			else
			{
				Inv_ShowPipeWarningMessage(doContinue);
			}
			return doContinue.Value;
		}
		private void Inv_ShowPipeWarningMessage(ObjectRef<bool> doContinue)
		{
			try
			{
				Case activeCase=null;
				Common.Model.GetActiveCase(out activeCase);
				if (activeCase != null)
				{
					if (MessageBox.Show(parentForm, Common.ResourceManager.GetMessage("CaseWillBeClosed"), 
						Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
					{
						doContinue.Value=true;
					}
				}
			}
			catch(Exception exc)
			{
				ProcessException(exc);
			}
		}
		/// <summary>
		/// Applies a parsed pipe command on the UI thread. While it runs, `LockOpenView` is held
		/// true and the `finally` block resets it even on failure. Every branch, including the
		/// catch, ends by setting `activeCaseChanged` or leaving that to a case callback, so the
		/// pipe worker is released.
		/// </summary>
		private void Inv_ExplorerManager_ProcessPipeArguments()
		{
			try
			{
				bool lockTaken=false;
				try
				{
					Monitor.Enter(dockViewEventProcessor.LockOpenView, ref lockTaken);
					dockViewEventProcessor.LockOpenView.Value=true; 
				}
				finally
				{
					if (lockTaken) Monitor.Exit(dockViewEventProcessor.LockOpenView);
				}

				if (parentForm.WindowState == FormWindowState.Minimized)
				{
					parentForm.WindowState = FormWindowState.Normal;
				}
				parentForm.Activate();
				// Other windows must close first. If the user refuses, nothing is opened and the
				// worker is released straight away.
				if (CloseForms() )
				{
					bool caseRecieved=false;
					if (commandParser.CasePath != "")
					{
						string casePath=commandParser.CasePath;
						// The callback releases both waits and starts automatic processing only
						// when the command also lists evidence to open.
						caseRecieved=OpenCase(casePath, new CaseDelegate(
							delegate(Case newCase)
							{
								waitForInitialization.Set();
								activeCaseChanged.Set();
								if (commandParser.ToOpen.Count > 0)
								{
									StartAutoWork();
								}
							}
							));
					}
					// Falls back to a new case when OpenCase reports failure and there is evidence
					// to open. If neither applies, the waiting thread is simply released.
					if (!caseRecieved)
					{
						if (commandParser.ToOpen.Count > 0)
						{
							// With no case opened but evidence listed, a new case is created. The
							// worker is released only from the callback, once that case exists.
							DoNewCase(new CaseDelegate(
								delegate(Case newCase)
								{
									activeCaseChanged.Set();
									StartAutoWork();
								}
								));
						}
						else
						{
							activeCaseChanged.Set();
						}
					}
				}
				else
				{
					activeCaseChanged.Set();
				}
			}
			catch(Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
				activeCaseChanged.Set();
			}
			finally
			{
				bool lockTaken=false;
				try
				{
					Monitor.Enter(dockViewEventProcessor.LockOpenView, ref lockTaken);
					dockViewEventProcessor.LockOpenView.Value=false; 
				}
				finally
				{
					if (lockTaken) Monitor.Exit(dockViewEventProcessor.LockOpenView);
				}

			}
		}
		/// <summary>
		/// Sends `WM_CLOSE` to the window `GetWindow` returns for the form's handle. It does
		/// nothing when the handle is zero or is the form itself. Returns whether a message was
		/// sent.
		/// </summary>
		private bool CloseModalChild(Form form)
		{
			IntPtr childHandle=GetWindow(form.Handle, 6);
			if (childHandle != IntPtr.Zero && childHandle != form.Handle)
			{
				SendMessage(childHandle, WM_CLOSE, 0, 0);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Closes every open form other than the main one. Before closing the first of them, it
		/// asks the user once for confirmation. Returns false only when the user declines. An
		/// exception is reported and still yields true.
		/// </summary>
		private bool CloseForms()
		{
			bool showConfirmation=false;
			try
			{
				// Iterates a copy, because closing a form removes it from `Application.OpenForms`
				// during the loop.
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
				{
					if (form != parentForm)
					{
						if (!showConfirmation)
						{
							showConfirmation=true;
							if (MessageBox.Show(parentForm, Common.ResourceManager.GetMessage("CaseNavigationWarning"), 
								Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
							{
								return false;
							}
						}
						// A nested modal window is closed first. The form then gets a Cancel
						// result and, if it supports it, is told to close regardless of its own
						// checks.
						CloseModalChild(form);
						form.DialogResult=DialogResult.Cancel;
						ICloseAnyWayForm closeForm=form as ICloseAnyWayForm;
						if (closeForm != null) closeForm.SetCloseAnyWayForm();
						form.Close();
					}
				}
				// A window found from the main form's handle may not be listed in `OpenForms`,
				// such as a message box. It is closed here and needs the same one-time
				// confirmation.
				IntPtr childHandle=GetWindow(parentForm.Handle, 6);
				if (childHandle != IntPtr.Zero && childHandle != parentForm.Handle)
				{
					if (!showConfirmation)
					{
						showConfirmation=true;
						if (MessageBox.Show(parentForm, Common.ResourceManager.GetMessage("CaseNavigationWarning"), 
							Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
						{
							return false;
						}
					}
					SendMessage(childHandle, WM_CLOSE, 0, 0);
				}
			}
			catch(Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
			return true;
		}

		private void ExplorerManager_NavigateToOtherCase(string url,
			ObjectRef<bool> processed)
		{
			if (parentForm.InvokeRequired)
			{
				parentForm.Invoke(new NavigateToOtherCaseDelegate(Inv_ExplorerManager_NavigateToOtherCase), new object[]{url, processed});
				return;
			}
			Inv_ExplorerManager_NavigateToOtherCase(url, processed);
		}
		/// <summary>
		/// Handles a link to another case. After the first six characters of the URL, the text up
		/// to the first "/" is taken as a case name. For example, a suffix of "Case1/x" gives
		/// "case1". That name is matched, ignoring case, against the file names of recent cases
		/// plus ".p2c", so `...\Case1.p2c` matches. `processed` becomes true only when a case is
		/// actually chosen and navigation starts.
		/// </summary>
		private void Inv_ExplorerManager_NavigateToOtherCase(string url,
			ObjectRef<bool> processed)
		{
			try
			{
				Case activeCase=null;
				// The `...Throw` variant is used here; any failure it raises ends in the catch
				// below and leaves `processed` false.
				Common.Model.GetActiveCaseThrow(out activeCase);
				string[] recentCases = Common.Config.RecentCases;
				if (url.StartsWith(P2CModel.ProjectsDefinition.p2c_prefics) && recentCases != null)
				{
					string casePathSuffix=url.Substring(6);
					string casePath=casePathSuffix;
					int separatorIndex=casePathSuffix.IndexOf("/");
					if (separatorIndex != -1)
					{
						casePath=casePathSuffix.Substring(0, separatorIndex).ToLower();
					}
					if (casePath != "")
					{
						List<string> possibleCases=new List<string>();
						foreach (string recentCase in recentCases)
						{
							int lastDivideIndex=recentCase.LastIndexOf("\\");
							if (lastDivideIndex != -1 && lastDivideIndex < recentCase.Length-1
								&& recentCase.Substring(lastDivideIndex+1).ToLower() == casePath.ToLower()+".p2c")
							{
								possibleCases.Add(recentCase);
							}
						}
						if (possibleCases.Count > 0)
						{
							string casePathToOpen=possibleCases[0];
							// Several recent cases may share a file name in different folders. The
							// user then picks one, and cancelling abandons the navigation.
							if (possibleCases.Count > 1)
							{
								CasesToOpenSelectForm chooseCaseForm=new CasesToOpenSelectForm(possibleCases);
								if (chooseCaseForm.ShowDialog(parentForm) != DialogResult.OK)
								{
									return;
								}
								casePathToOpen=chooseCaseForm.SelectedCasePath;
							}
							if (activeCase != null)
							{
								if (MessageBox.Show(parentForm, Common.ResourceManager.GetMessage("CaseNavigationWarning"), 
									Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
								{
									return;
								}
								if (!CloseActiveCaseForNewCaseCheck())
								{
									return;
								}
							}
							processed.Value=true;
							// Opening the case runs asynchronously through the delegate's
							// `BeginInvoke`, so the UI thread is not blocked while the case loads.
							new CaseNavigationDelegate(CaseNavigation).BeginInvoke(casePathToOpen, url, null, null);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}
		/// <summary>
		/// Runs off the UI thread. It clears the active case, loads the new one and waits until
		/// `activeCaseChanged` is set before opening the URL on the UI thread. The case is saved
		/// after that request is posted.
		/// </summary>
		private void CaseNavigation(string casePathToOpen, string url)
		{
			try
			{
				Common.Model.ActiveCase=null;
				Case newCase=new Case(casePathToOpen);
				Trace.WriteLine(
					String.Format(Common.ResourceManager.GetMessage("CaseOpened"), newCase.Info.CaseName));
				// Reset comes before the assignment so that a signal raised as a result of setting
				// `ActiveCase` cannot be missed by the wait below.
				activeCaseChanged.Reset();
				Common.Model.ActiveCase=newCase; //need to be waited
				Common.Config.AddRecentCase(casePathToOpen);
				activeCaseChanged.WaitOne();
				parentForm.BeginInvoke(new CaseNavigationDelegate(Inv_CaseNavigationFinished), new object[]{casePathToOpen, url});
				newCase.Save();
			}
			catch(Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}
		/// <summary>
		/// Opens the target URL in a new document tab. `WaitToInitialize` comes before
		/// `SafeOpenURL`, so the URL is not opened in a document that is not yet initialized.
		/// </summary>
		private void Inv_CaseNavigationFinished(string casePathToOpen, string url)
		{
			try
			{
				DocumentContainer document=new DocumentContainer(documentTabManager);
				documentTabManager.ShowDocument(document);
				document.WaitToInitialize();
				document.SafeOpenURL(url);
			}
			catch(Exception exc)
			{
				Common.ExplorerManager.OnProcessException(exc);
			}
		}
		private void ExplorerManager_UpdateNavigateButtons(DocumentContainer doc)
		{
			if (parentForm.InvokeRequired)
			{
				parentForm.Invoke(new UpdateNavigateButtonsDelegate(Inv_ExplorerManager_UpdateNavigateButtons), new object[]{doc});
				return;
			}
			Inv_ExplorerManager_UpdateNavigateButtons(doc);
		}
		private void Inv_ExplorerManager_UpdateNavigateButtons(DocumentContainer doc)
		{
			try
			{
				// The false argument is passed unchanged to `UpdateDocumentContainer`, which
				// refreshes the navigation buttons for this document.
				UpdateDocumentContainer(doc, false);
			}
			catch(Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		private void ExplorerManager_TaskSelected(ITask task)
		{
			if (parentForm.InvokeRequired)
			{
				parentForm.Invoke(new TaskDelegate(Inv_ExplorerManager_TaskSelected), new object[]{task});
				return;
			}
			Inv_ExplorerManager_TaskSelected(task);
		}
		private void Inv_ExplorerManager_TaskSelected(ITask task)
		{
			// Shows the search control for the task, reusing an existing one when present.
			dockViewEventProcessor.CreateOrActivateExistingSearchControl(task);
		}

		private bool ExplorerManager_AddNewCase()
		{
			if (parentForm.InvokeRequired)
			{
				// `Invoke` returns the `Inv_` method's bool boxed as an object, hence the cast.
				return (bool)parentForm.Invoke(new AddNewCaseDelegate(Inv_ExplorerManager_AddNewCase));
			}
			return Inv_ExplorerManager_AddNewCase();
		}
		/// <summary>
		/// Creates a new case through `DoNewCase`. Evidence is added only in the callback, and only
		/// when a case was actually produced. The return value is `DoNewCase`'s result, or false if
		/// it threw.
		/// </summary>
		private bool Inv_ExplorerManager_AddNewCase()
		{
			bool res=false;
			try
			{
				CaseDelegate addCaseHandler=new CaseDelegate(
					delegate(Case _case)
					{
						if (_case != null) 
						{
							DoAddNewCase(_case);
						}
					}
					);
				res=DoNewCase(addCaseHandler);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
			}
			return res;
		}
		private bool ExplorerManager_AddNewEvidence()
		{
			if (parentForm.InvokeRequired)
			{
				return (bool)parentForm.Invoke(new AddNewEvidenceDelegate(Inv_ExplorerManager_AddNewEvidence));
			}
			return Inv_ExplorerManager_AddNewEvidence();
		}
		/// <summary>
		/// Adds evidence to the active case. If no case is open, a default case is created first
		/// and evidence is added in its callback. Returns false when `CheckCaseProduct` fails or an
		/// exception is caught.
		/// </summary>
		private bool Inv_ExplorerManager_AddNewEvidence()
		{
			bool res=false;
			try
			{
				if (!CheckCaseProduct())
				{
					return false;
				}

				Case activeCase=null;
				Common.Model.GetActiveCase(out activeCase);
				if (activeCase == null)
				{
					CaseDelegate addCaseHandler=new CaseDelegate(
						delegate(Case _case)
						{
							if (_case != null) 
							{
								res=DoAddNewCase(_case);
							}
						}
						);
					res=DoNewDefaultCase(addCaseHandler);
				}
				else
				{
					res=DoAddNewCase(activeCase);
				}
				
			}
			catch (Exception ex)
			{
				ProcessException(ex);
			}
			return res;
		}

		private void ExplorerManager_ForensicContainerCreate()
		{
			if (parentForm.InvokeRequired)
			{
				parentForm.Invoke(new ForensicContainerCreateDelegate(Inv_ExplorerManager_ForensicContainerCreate));
				return;
			}
			Inv_ExplorerManager_ForensicContainerCreate();
		}
		private void Inv_ExplorerManager_ForensicContainerCreate()
		{
			try
			{
				// A null mount point is passed, unlike
				// `Inv_ExplorerManager_ForensicStorageCreate`, which passes the one it received.
				CreateForensicStorageForm createForensicStorageForm = new CreateForensicStorageForm(
					null, mountStorageControler.MountManagerLoader);
				createForensicStorageForm.ShowDialog(parentForm);
			}
			catch(Exception exc)
			{
				ProcessException(exc);
			}
		}
		private void ExplorerManager_ForensicStorageCreate(string mountPoint)
		{
			if (parentForm.InvokeRequired)
			{
				parentForm.Invoke(new ForensicStorageCreateDelegate(Inv_ExplorerManager_ForensicStorageCreate), new object[]{mountPoint});
				return;
			}
			Inv_ExplorerManager_ForensicStorageCreate(mountPoint);
		}
		private void Inv_ExplorerManager_ForensicStorageCreate(string mountPoint)
		{
			try
			{
				CreateForensicStorageForm createForensicStorageForm = new CreateForensicStorageForm(mountPoint,
					mountStorageControler.MountManagerLoader);
				createForensicStorageForm.ShowDialog(parentForm);
			}
			catch(Exception exc)
			{
				ProcessException(exc);
			}
		}





		/// <summary>
		/// Shows the evidence dialog modally and returns true only when it closes with OK.
		/// </summary>
		private bool DoAddNewCase(Case _case)
		{
			bool res =false;
			NewEvidenceForm newCaseForm = new NewEvidenceForm();
			newCaseForm.ShowDialog(parentForm);
			res=(newCaseForm.DialogResult == DialogResult.OK);
			return res;
		}
		/// <summary>
		/// Marshals to the UI thread with a synchronous `Invoke`, like the other handlers here.
		/// </summary>
		private void ExplorerManager_OpenIndexReport()
		{
			if (parentForm.InvokeRequired)
			{
				parentForm.Invoke(new OpenIndexReportDelegate(Inv_ExplorerManager_OpenIndexReport));
				return;
			}
			Inv_ExplorerManager_OpenIndexReport();
		}
	} // of Constructor
} // of namespace P2CGui
