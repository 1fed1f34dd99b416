/*
 * Handles the Tools menu commands for export, bookmarks and open tabs, and decides whether the
 * active case holds given evidence and whether nodes can be exported. It also checks whether the
 * active case may be closed or replaced, and routes exceptions to the form's UI thread for
 * display. ProcessException can run on any thread: it logs the error and, unless the application
 * is closed, posts Inv_ProcessException to the UI thread, which picks a message by exception type.
 * A refresh has three steps: StartRefresh runs on the UI thread and saves each tab's URL, then a
 * worker thread clears the case tree, then EndRefresh runs back on the UI thread, rebuilds the
 * tree and reopens the saved URLs. The appClosed flag, guarded by syncAppClosed, stops posts to
 * the form once it has closed.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CommanderControlLib.Controls.Search;
using CommanderControlLib.EventProcessors;
using CommanderControlLib.Forms;
using CommanderControlLib.Managers;
using CommanderControlLib.Views;
using dorlafen.Controls;
using dorlafen.Interfaces.CaseDB;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraEditors;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.Nodes;
using P2CModel.Nodes.Bookmarks;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.DSCaseStorage;
using P2CModel.Nodes.Storage.FS;
using P2CModel.Nodes.Storage.SQLite;
using P2CModel.Nodes.Types;
using P2CModel.Tasks;
using P2CModel.Tasks.Helpers;
using P2CModel.NodesLogic;
using UtilsLib.Generic;


namespace P2CGui.Constructor
{
	public partial class Constructor
	{
		#region Обработчики меню "Инструменты"

		#region Экспорт

		/// <summary>
		/// Picks the export source by where the selection is. If the active tab is a search
		/// control, its selected result rows are exported. Otherwise a group selection in the
		/// navigation pane wins over a single selected node. A single bookmark that points at a
		/// search task exports that task's results instead of the bookmark node.
		/// </summary>
		private void OnToolsExportClick( object sender, EventArgs e )
		{
			try
			{
				// Получаем выбранные элементы
				if ( documentTabManager.ActiveDocument != null && documentTabManager.ActiveDocument.Control is ISearchControl )
				{
					// Запрос из вкладки с результатами
					ISearchControl searchControl = (ISearchControl)documentTabManager.ActiveDocument.Control;
					List<SearchResultData> searchResultDatas = new List<SearchResultData>();
					// Collects the data of each selected result row, in the order the control
					// returns them.
					foreach ( CommanderControlLib.Controls.Search.Nodes.SearchResultTreeNode searchResultTreeNode in searchControl.SelectedResultNodes )
					{
						searchResultDatas.Add( searchResultTreeNode.Data );
					}

					Common.ExplorerManager.OnExportSearchResults( searchResultDatas );
				}
				else
				{
					// Выбранный элемент в панели навигации
					if ( dockViewEventProcessor.LastSelectedNodeGroup != null )
					{
						Common.ExplorerManager.OnExportData( null, dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes );
					}
					else if ( dockViewEventProcessor.LastSelectedNode != null )
					{
						BookmarkNode bookmark = dockViewEventProcessor.LastSelectedNode as BookmarkNode;
						if ( bookmark != null )
						{
							// A bookmark URL matching searchUrlRegex refers to a search task, and
							// capture group 1 holds its numeric id. A value that does not fit an
							// int throws, and the outer catch reports it.
							Match match = searchUrlRegex.Match( bookmark.URL );
							if ( match.Success )
							{
								int id = Convert.ToInt32( match.Groups[ 1 ].ToString() );
								// Fetching every result can be slow, so it runs on a thread-pool
								// thread. Exceptions there never reach the outer catch, so they
								// are reported through ExplorerManager.OnProcessException inside
								// the delegate.
								WaitCallback run = delegate( object args )
								                   	{
								                   		try
								                   		{
								                   			Common.ExplorerManager.OnExportSearchResults( SearchHelper.GetAllResults( id ) );
								                   		}
								                   		catch ( Exception ex ) { Common.ExplorerManager.OnProcessException( ex ); }
								                   	};
								ThreadPool.QueueUserWorkItem( run );
								// Returning here stops the bookmark node itself from also going
								// through the plain export below.
								return;
							}
						}

						// Bookmarks that do not point at a search, and all other node types, use
						// the plain single-node export.
						Common.ExplorerManager.OnExportData( dockViewEventProcessor.LastSelectedNode );
					}
				}
			}
			catch ( Exception ex ) { ProcessException( ex ); }
		}

		#endregion

		#region Добавить закладку

		/// <summary>
		/// A single selected node wins over a group selection. An empty group creates nothing.
		/// </summary>
		private void OnAddBookmarkClick( object sender, EventArgs e )
		{
			try
			{
				if ( dockViewEventProcessor.LastSelectedNode != null )
				{
					BookmarkFactory.CreateBookmark( dockViewEventProcessor.LastSelectedNode );
				}
				else if ( dockViewEventProcessor.LastSelectedNodeGroup != null )
				{
					INodeCollection selectedNodes = dockViewEventProcessor.LastSelectedNodeGroup.SelectedNodes;

					if ( selectedNodes.Count > 0 )
					{
						BookmarkFactory.CreateMultipleBookmark( selectedNodes );
					}
				}
			}
			catch ( Exception ex ) { ProcessException( ex ); }
		}
		#endregion

		#region Редактировать закладку

		private void OnEditBookmarkClick( object sender, EventArgs e )
		{
			try
			{
				// Editing goes through the bookmark context menu built around the bookmark tree's
				// selected node, so this command and the context menu share one code path.
				CommanderControlLib.NodeControls.ContextMenus.BookmarkContextMenu menu = new CommanderControlLib.NodeControls.ContextMenus.BookmarkContextMenu( treeViewBookmarks.SelectedNode );
				
				menu.EditBookmark( sender, e );
			}
			catch ( Exception ex ) { ProcessException( ex ); }
		}
		#endregion


		#region Удалить закладку
		private void OnDeleteBookmarkClick( object sender, EventArgs e )
		{
			try
			{
                // Deleting also goes through the context menu, for the same reason as editing.
                CommanderControlLib.NodeControls.ContextMenus.BookmarkContextMenu menu = new CommanderControlLib.NodeControls.ContextMenus.BookmarkContextMenu( treeViewBookmarks.SelectedNode );
                menu.DeleteBookmark( sender, e );
			}
			catch ( Exception ex ) { ProcessException( ex ); }
		}

		#endregion

		#region Открытые вкладки

		private void OnOpenedTabsClick( object sender, EventArgs e )
		{
			try
			{
				WindowsForm windowsForm = new WindowsForm( documentTabManager );
				// A tab is activated only when the dialog closes with OK; the dialog supplies
				// which document to activate.
				if ( windowsForm.ShowDialog( parentForm ) == DialogResult.OK )
				{
					documentTabManager.ActivateDocument( windowsForm.GetActivateDocument() );
				}
			}
			catch ( Exception ex ) { ProcessException( ex ); }
		}

		#endregion

		#region Удаление всех закладок

		private void OnDeleteAllBookmarkClick( object sender, EventArgs e )
		{
			try
			{
				treeViewBookmarks.DeleteAllBookmarks( sender, e );
			}
			catch ( Exception ex ) { ProcessException( ex ); }
		}
		#endregion

		#endregion

		#region Создание отчета

		/// <summary>
		/// Asks the local agent for its plugin list and turns on the iPhone backup page of the
		/// report wizard only when a plugin named iphone_backup_plugin is reported. A null list
		/// leaves every setting at its default.
		/// </summary>
		private CommanderControlLib.Wizards.ReportWizardSettings GetReportWizardSettings()
		{
			List<PluginInfo> plugins = Model.MainModel.ConnectionManager.LocalConnection.AgentInfoProcessor.GetPluginsInfo();
			CommanderControlLib.Wizards.ReportWizardSettings settings = new CommanderControlLib.Wizards.ReportWizardSettings();
			if ( plugins != null )
			{
				foreach ( PluginInfo pi in plugins )
				{
					switch ( pi.Name )
					{
						case "iphone_backup_plugin":
							settings.IsVisibleIPhoneBackupMobilePage = true;
							break;
					}
				}
			}

			return settings;
		}

		#endregion

		private bool CaseHasIndexedFiles()
		{
			return Model.MainModel.CaseHasIndexedFiles();
		}

		/// <summary>
		/// Only checks whether NEMX evidence is present; the mount point's check state does not
		/// matter here.
		/// </summary>
		private bool CaseHasEmailEvidence()
		{
			return CaseHasSpecifiedEvidence( "NEMX", false );
		}

		#region CaseHasCheckedEvidence
		/// <summary>
		/// Returns true on the first exportable type found on a mount point that is not unchecked.
		/// Returns false if no type matches or if the type list is empty.
		/// </summary>
		private bool CaseHasCheckedEvidenceForExport()
		{
			foreach ( string exportableType in CommanderControlLib.EventProcessors.ExportEventProcessor.ExportableTypes )
			{
				if ( CaseHasSpecifiedEvidence( exportableType, true ) )
					return true;
			}

			return false;
		}

		private bool CaseHasCheckedFirefoxEvidence()
		{
			return CaseHasSpecifiedEvidence( "FirefoxCache", true );
		}

		/// <summary>
		/// Looks only at the active case's top-level nodes. For each mount point it tests just the
		/// first child for the type. If testCheckedState is false, presence is enough. If it is
		/// true, the mount point must also be in any state other than Unchecked. With no active
		/// case or no case node, the result is false.
		/// </summary>
		private bool CaseHasSpecifiedEvidence( string evType, bool testCheckedState )
		{
			Case _case = null;
			Common.Model.GetActiveCase( out _case );
			if ( _case != null && _case.CaseNode != null )
			{
				// The child collection is locked while it is enumerated, so other code that locks
				// the same collection cannot change it during the loop.
				lock ( _case.CaseNode.Nodes )
				foreach ( INode node in _case.CaseNode.Nodes )
				{
					MountPointNode mountPointNode = node as MountPointNode;

					if ( mountPointNode != null && mountPointNode.Nodes.Count > 0 && NodeTypeAttribute.ContainsNodeType( mountPointNode.Nodes[ 0 ], evType ) )
					{
						if ( !testCheckedState || mountPointNode.CheckState != NodeCheckState.Unchecked )
							return true;
					}
				}
			}

			return false;
		}
		#endregion

		/// <summary>
		/// Off the UI thread the check runs right away on the calling thread. On the UI thread it
		/// is started through the delegate's BeginInvoke on a pool thread. In both cases the
		/// possibly slow query stays off the UI thread.
		/// </summary>
		private void CheckCaseHasIndexedFiles( HasIndexedFilesResultDelegate del )
		{
			if ( parentForm.InvokeRequired )
				CheckCaseHasIndexedFilesRun( del );
			else
				new CheckCaseHasIndexedFilesRunDelegate( CheckCaseHasIndexedFilesRun ).BeginInvoke( del, null, null );
		}

		private void CheckCaseHasIndexedFilesRun( HasIndexedFilesResultDelegate del )
		{
			bool result = false;

			try
			{
				result = CaseHasIndexedFiles();
			}
			catch ( Exception ex )
			{ ProcessException( ex ); }
			finally
			{
				// The callback is posted only if the form has a window handle, because BeginInvoke
				// needs one. If the query threw, the callback receives false.
				if ( parentForm.IsHandleCreated )
				{
					parentForm.BeginInvoke( del, result );
				}
			}
		}

		/// <summary>
		/// The check may show a message box and save the case, so it is marshalled to the UI thread
		/// with the blocking Invoke. The result comes back through the ObjectRef wrapper, and an
		/// exception leaves its Value unchanged.
		/// </summary>
		private void CheckCaseProduct(ObjectRef<bool> result)
		{
			if ( parentForm.InvokeRequired )
			{
				parentForm.Invoke(new CheckCasePermissionsDelegate(Inv_CheckCaseProduct), result);
			}
			else
			{
				Inv_CheckCaseProduct(result);
			}
		}

		void Inv_CheckCaseProduct(ObjectRef<bool> result)
		{
			try
			{
				result.Value = CheckCaseProduct();
			}
			catch (Exception ex)
			{
				ProcessException(ex);
			}
		}

		/// <summary>
		/// Returns true when there is no active case, when the case product is "P2C", or when the
		/// user accepts saving a copy. Returns false if the user cancels the warning.
		/// </summary>
		bool CheckCaseProduct()
		{
			Case _case = null;
			Common.Model.GetActiveCase( out _case );

			if ( _case != null && _case.Info.Product != "P2C" )
			{
				// Slashes are normalised only to find the last separator, and Replace keeps the
				// length, so the index is valid in the original path. For example,
				// "C:/cases/a.xyz" gives caseName "a.xyz" and saveName "a", and the offered path
				// becomes "C:/cases/a.p2c".
				string caseName = _case.Path.Substring( _case.Path.Replace( '/', '\\' ).LastIndexOf( '\\' ) + 1 );
				string saveName = caseName.Substring( 0, caseName.LastIndexOf( '.' ) );
				DialogResult dlg = MessageBox.Show(
					parentForm,
					string.Format( Common.ResourceManager.GetMessage( "DifferentCaseProductWarning" ), caseName, saveName + ".p2c" ),
					Common.ResourceManager.GetHeader( "Warning" ),
					MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation );

				if ( dlg == DialogResult.OK )
				{
					string path = _case.Path.Substring( 0, _case.Path.LastIndexOf( '.' ) );
					path += ".p2c";

					SaveAs(path);

					return true;
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// If the file is missing, shows a warning and returns false. Otherwise restores a
		/// minimised window, brings it forward and asks whether the current case may be closed.
		/// ChangeCase is called, and true returned, only when closing is allowed.
		/// </summary>
		private bool OpenCase( string path, CaseDelegate del )
		{
			if ( !File.Exists( path ) )
			{
				MessageBox.Show( parentForm, Common.ResourceManager.GetMessage( "CaseFileNotFound" ), Common.ResourceManager.GetHeader( "Warning" ), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
			}
			else
			{
				if ( parentForm.WindowState == FormWindowState.Minimized )
				{
					parentForm.WindowState = FormWindowState.Normal;
				}
				parentForm.Activate();

				if ( CloseActiveCaseForNewCaseCheck() )
				{
					ChangeCase( path, null, del );
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Проверка закрытия формы с точки зрения наличия задач и сохраненного набора данных
		/// </summary>
		private bool IsCanClose()
		{
			if ( !CloseActiveCaseCheck() )
				return false;
			
			return true;
		}

		/// <summary>
		/// Returns false if the user refuses to close while tasks are running, if the
		/// unsaved-changes dialog is cancelled or saving is blocked, or if an exception occurs.
		/// With no active case, or an unchanged one, it returns true.
		/// </summary>
		private bool CloseActiveCaseCheck()
		{
			try
			{
				Case _case = null;
				Common.Model.GetActiveCase( out _case );

				if ( _case != null )
				{
					if (!taskList.CheckClosing())
					{
						if ( MessageBox.Show( parentForm, string.Format( Model.MainModel.ResourceManager.GetMessage( "RunningTasksWarning" ), Common.ResourceManager.GetHeaderExt( "P2Commander.Title" ) ), Model.MainModel.ResourceManager.GetHeader( "Warning" ), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == DialogResult.No )
							return false;
					}

					if ( _case.Changed )
						return CloseActivateCase();
				}
			}
			catch ( Exception ex )
			{
				Inv_ProcessException( ex );
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same logic as CloseActiveCaseCheck, but the running-tasks prompt uses the message text
		/// for opening a new case.
		/// </summary>
		private bool CloseActiveCaseForNewCaseCheck()
		{
			try
			{
				Case _case = null;
				Common.Model.GetActiveCase( out _case );

				if ( _case != null )
				{
					if (!taskList.CheckClosing())
					{
						if ( MessageBox.Show( parentForm, 
							string.Format( Model.MainModel.ResourceManager.GetMessage( "RunningTasksWarningForNewCase" ), 
							Common.ResourceManager.GetHeaderExt( "P2Commander.Title" ) ), 
							Model.MainModel.ResourceManager.GetHeader( "Warning" ), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == DialogResult.No )
							return false;
					}

					if ( _case.Changed )
						return CloseActivateCase();
				}
			}
			catch ( Exception ex )
			{
				Inv_ProcessException( ex );
				return false;
			}

			return true;
		}

		/// <summary>
		/// Yes saves the case and returns true, No discards the changes and returns true, and
		/// Cancel returns false.
		/// </summary>
		private bool CloseActivateCase()
		{
			Case _case = null;
			Common.Model.GetActiveCaseThrow( out _case );

			DialogResult dlg = MessageBox.Show( parentForm, string.Format( Common.ResourceManager.GetMessage( "CaseChagedWarning" ), _case.CaseNode.Name ), Common.ResourceManager.GetHeader( "Warning" ), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation );

			if ( dlg == DialogResult.Yes )
			{
				// Network paths starting with a double slash or backslash skip the free-space
				// check. For a local path such as "D:\cases\x", the first character "D" names the
				// drive to check. Saving is refused when that drive has less free space than
				// MinCaseSize.
				if ( !_case.Path.StartsWith( "\\" ) && !_case.Path.StartsWith( "//" ) )
				{
					DriveInfo info = new DriveInfo( _case.Path[ 0 ].ToString() );
					if ( Common.Config.MinCaseSize > info.TotalFreeSpace )
					{
						MessageBox.Show( Common.ResourceManager.GetMessage( "LowSpaceSavingCase2" ), Common.ResourceManager.GetHeader( "Warning" ), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
						return false;
					}
				}

				_case.Save();
				return true;
			}
			if ( dlg == DialogResult.No )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A search bookmark is exportable only while its task exists and is neither being removed
		/// nor removed. Any other bookmark is exportable when its data type is known. A
		/// non-bookmark node returns false.
		/// </summary>
		private bool IsBookmarkExportable( INode node )
		{
			BookmarkNode bookmark = node as BookmarkNode;
			if ( bookmark != null )
			{
				Match match = searchUrlRegex.Match( bookmark.URL );
				if ( match.Success )
				{
					int id = Convert.ToInt32( match.Groups[ 1 ].ToString() );
					ITask task = Common.Model.TaskPool.FindTaskByID( id );
					return task != null && task.TaskState != TaskState.Removing && task.TaskState != TaskState.Removed;
				}
				else
				{ return bookmark != null && bookmark.Datatype != Bookmark.BookmarkDataType.Unknown; }
			}
			return false;
		}

		/// <summary>
		/// The tests run in order and the first match decides the result. Index, FS and
		/// SQLiteStorage nodes count only when they sit directly under a storage or report-results
		/// node, or are a report-results node. The last test accepts acquirable types whose parent
		/// exists and is not a mount point.
		/// </summary>
		private bool IsExportable( INode node )
		{
			if ( node is StorageFileNode )
			{
				return ( (StorageFileNode)node ).IsExportable;
			}

			if ( node is FSCommonRootNode )
			{
				return true;
			}

			if ( node is IHasAttachments )
			{
				return ( (IHasAttachments)node ).HasAttachments;
			}

			if ( node is DSCaseDeviceRootNode )
			{
				return true;
			}

			if ( NodeTypeAttribute.ContainsNodeType( node, "NEMX" ) )
			{
				return true;
			}

			if ( NodeTypeAttribute.ContainsNodeTypes( node, new string[] { "Index", "FS", "SQLiteStorage" } ) )
			{
				if ( node.Parent is StorageNode || node.Parent is ReportResultsNode || node is ReportResultsNode)
				{
					return true;
				}
				return false;
			}

			if ( IsBookmarkExportable( node ) )
			{
				return true;
			}

			return node.Parent != null && !( node.Parent is MountPointNode ) && NodeTypeAttribute.ContainsNodeTypes( node, acquirableTypes );
		}

		/// <summary>
		/// This selection-aware variant treats a grid root or SQLite part table as exportable if
		/// any selected node has attachments. It leaves out the FS-root, device-root and attachment
		/// shortcuts, and its Index/FS test does not include SQLiteStorage.
		/// </summary>
		private bool IsExportable( INode node, INodeCollection selectedNodes)
		{
			if ( node is StorageFileNode )
			{
				return ( (StorageFileNode)node ).IsExportable;
			}
			if ( node is DSCaseGridRootNode || node is SQLite_PartTableNode )
			{
				foreach ( INode n in selectedNodes )
				{
					IHasAttachments storageNode = n as IHasAttachments;
					if ( storageNode != null && storageNode.HasAttachments )
						return true;
				}
				return false;
			}
			if ( NodeTypeAttribute.ContainsNodeType( node, "NEMX" ) )
			{
				return true;
			}

			if ( NodeTypeAttribute.ContainsNodeTypes( node, new string[] { "Index", "FS" } ) )
			{
				if ( node.Parent is StorageNode || node.Parent is ReportResultsNode || node is ReportResultsNode )
				{
					return true;
				}
				return false;
			}

			if ( IsBookmarkExportable( node ) )
			{
				return true;
			}

			return node.Parent != null && !( node.Parent is MountPointNode ) && NodeTypeAttribute.ContainsNodeTypes( node, acquirableTypes );
		}

		/// <summary>
		/// Logs the error first. For an out-of-memory error, direct or inner, it forces a full
		/// collection, waits for finalizers, then collects again so finalized objects are freed.
		/// OpenFailedException and ThreadAbortException are only logged. Errors raised while
		/// logging or posting are swallowed, so reporting never throws back into the caller.
		/// </summary>
		private void ProcessException( Exception ex )
		{
			try
			{
				Trace.WriteLine( ex );
			}
			catch ( Exception )
			{
			}

			if ( ex is OutOfMemoryException || ex.InnerException is OutOfMemoryException )
			{
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();
			}
			try
			{
				// appClosed is read under the same lock that the refresh code uses before posting
				// to the form, so no message is posted after close.
				lock ( syncAppClosed )
				{
					if ( appClosed )
						return;
				}

				if ( !( ex is OpenFailedException ) && !( ex is ThreadAbortException ) )
					parentForm.BeginInvoke( new ProcessExceptionDelegate( Inv_ProcessException ), ex );
			}
			catch ( Exception )
			{
			}
		}

		/// <summary>
		/// Looks up a localised text under the key "FbException.&lt;code&gt;". When GetMessage
		/// returns the key itself, there is no text, so the exception message is shown instead. One
		/// error code is only traced, with no dialog.
		/// </summary>
		private void ProcessFirebirdException( DbException ex )
		{
			string resCode = "FbException." + ex.ErrorCode;
			string msg = Common.ResourceManager.GetMessage( resCode );

			if ( resCode == msg )
				msg = ex.Message;

			if ( ex.ErrorCode == 335544485 )
			{
				Trace.WriteLine( ex );
				return;
			}

			MessageBox.Show( parentForm, msg, Common.ResourceManager.GetHeader( "Warning" ), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
		}


		/// <summary>
		/// The exception message serves as the resource key. When the error comes from
		/// fb_forensic_storage_plugin, a localised note about the corrupted container is appended.
		/// </summary>
		private void ProcessDataSourceCorruptedException( DataSourceCorruptedException ex )
		{
			string resCode = ex.Message;
			string msg = Common.ResourceManager.GetMessage( resCode );

			bool isForensicContainerCorrupted = ex.PluginId != null &&
			                                    ex.PluginId == "fb_forensic_storage_plugin";

			if ( resCode == msg )
				msg = ex.Message;

			if ( isForensicContainerCorrupted )
			{
				resCode = "Exception.ForensicContainerDataCorrupted";
				msg += " " + Common.ResourceManager.GetMessage( resCode );
			}

			MessageBox.Show( parentForm, msg, Common.ResourceManager.GetHeader( "Warning" ), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
		}

		/// <summary>
		/// Runs on the UI thread. A message box pumps messages, so another exception may arrive
		/// while one is displayed. The entered flag makes such nested calls only trace, and the
		/// finally block clears the flag again.
		/// </summary>
		private void Inv_ProcessException( Exception ex )
		{
			if ( entered_Inv_ProcessException )
			{
				Trace.WriteLine( ex );
				return;
			}

			try
			{
				entered_Inv_ProcessException = true;

				IMountPointExceptionSource sourceEx = ex as IMountPointExceptionSource;
				IMountPointExceptionSource innerSourceEx = ex.InnerException as IMountPointExceptionSource;

				var origEx = ex.GetOriginalException();
				if ( origEx is ThreadAbortException )
					return;

				// A missing agent sets forceClose before closing the main form. The remaining
				// cases show a dialog or reload a mount point.
				if ( ex is AgentIsMissingException )
				{
					forceClose = true;
					parentForm.Close();
				}
				else if ( ex is DbException )
				{
					ProcessFirebirdException( (DbException)ex );
				}
				else if ( ex is DataSourceCorruptedException )
				{
					ProcessDataSourceCorruptedException( (DataSourceCorruptedException)ex );
				}
				else if ( sourceEx != null )
				{
					OnProcessMountPointException( sourceEx );
				}
				else if ( innerSourceEx != null )
				{
					OnProcessMountPointException( innerSourceEx );
				}
				else
				{
					// Any other exception has its message used as a resource key for the displayed
					// text.
					string msg = Common.ResourceManager.GetMessage( ex.Message );

					MessageBox.Show( parentForm, msg, Common.ResourceManager.GetHeader( "Warning" ), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				}
			}
			catch ( Exception ex2 )
			{
				Trace.WriteLine( new Exception( "Error in ProcessException", ex2 ) );
			}
			finally
			{
				entered_Inv_ProcessException = false;
			}
		}

		/// <summary>
		/// Each source is identified by GetHashCode2 and reloaded only once. Later exceptions from
		/// a source already in deadMountPointNodes are ignored, and nothing here removes entries.
		/// </summary>
		private void OnProcessMountPointException( IMountPointExceptionSource ex )
		{
			int hash = ex.Source.GetHashCode2();
			if ( !deadMountPointNodes.Contains( hash ) )
			{
				deadMountPointNodes.Add( hash );
				Model.MainModel.OnReloadEvidence( ex.Source );
			}
		}

		#region Refresh

		/// <summary>
		/// The default start runs RefreshThreadRun on a new dedicated thread.
		/// </summary>
		private void StartRefresh( ThreadStart inRefresh, ThreadStart afterRefresh )
		{
			StartRefresh( ( o ) =>
			              	{
			              		new Thread( RefreshThreadRun ).Start( o );
			              	}, inRefresh, afterRefresh );
		}

		/// <summary>
		/// Runs on the UI thread. It walks a copy of the tab list, so changes to the tab collection
		/// during the loop do not affect it. For each document container it saves the active node's
		/// URL, or else the URL being navigated to, then closes the view. It clears the node
		/// selection and passes a three-element array whose order must match the unpacking in
		/// RefreshThreadRun.
		/// </summary>
		private void StartRefresh( ParameterizedThreadStart doStart, ThreadStart inRefresh, ThreadStart afterRefresh )
		{
			List<KeyValuePair<string, DocumentContainer>> URLs = new List<KeyValuePair<string, DocumentContainer>>();
			foreach ( BaseDocument doc in new List<BaseDocument>( documentTabManager.Documents ) )
			{
				DocumentContainer dc = doc.Control as DocumentContainer;

				if ( dc != null )
				{
					if ( dc.View != null && dc.View.ActiveNode != null && dc.View.ActiveNode.URL != null )
					{
						URLs.Add( new KeyValuePair<string, DocumentContainer>( dc.View.ActiveNode.URL, dc ) );
					}
					else if ( dc.NavigatingURL != null )
					{
						URLs.Add( new KeyValuePair<string, DocumentContainer>( dc.NavigatingURL, dc ) );
					}
					dc.CloseView();
				}
			}

			dockViewEventProcessor.OnNodeSelected( null );

			doStart( new object[] { URLs, inRefresh, afterRefresh } );
		}

		/// <summary>
		/// Worker step: clears the case tree, then runs inRefresh. The finally block posts
		/// EndRefresh even after a failure unless the application has closed, in which case the
		/// arguments not yet unpacked are still null.
		/// </summary>
		private void RefreshThreadRun( object obj )
		{
			List<KeyValuePair<string, DocumentContainer>> URLs = null;
			ThreadStart afterRefresh = null;
			try
			{
				Case _case = null;
				Common.Model.GetActiveCaseThrow( out _case );

				object[] args = (object[])obj;

				URLs = (List<KeyValuePair<string, DocumentContainer>>)args[ 0 ];
				ThreadStart inRefresh = (ThreadStart)args[ 1 ];
				afterRefresh = (ThreadStart)args[ 2 ];
				_case.CaseNode.Clear();

				if ( inRefresh != null )
					inRefresh();
			}
			catch ( ThreadAbortException ) { }
			catch ( Exception ex ) { Common.ExplorerManager.OnProcessException( ex ); }
			finally
			{
				lock ( syncAppClosed )
					if ( !appClosed )
						parentForm.BeginInvoke( new URLRefreshDelegate( EndRefresh ), URLs, afterRefresh );
			}
		}

		/// <summary>
		/// Returns at once if the application has closed. Otherwise runs afterRefresh, then, with
		/// an active case, restores the branched tabs, refills the explorer from the case node
		/// while the tree is locked, and reopens the saved URLs.
		/// </summary>
		private void EndRefresh( List<KeyValuePair<string, DocumentContainer>> URLs, ThreadStart afterRefresh )
		{
			try
			{
				ThreadStart updateView = null;

				lock ( syncAppClosed )
					if ( appClosed )
						return;
				
				if ( afterRefresh != null )
					afterRefresh();

				Case activeCase = null;
				Model.MainModel.GetActiveCase( out activeCase );
			
				if ( activeCase != null )
				{
					RestoreBranchedURLs( activeCase );
					treeViewExplorer.LockProcessing( updateView ?? (updateView = () => treeViewExplorer.RefillRootNode(activeCase.CaseNode)) );
					OpenInExistingTabs( URLs );
				}
			}
			catch ( Exception ex ) { Common.ExplorerManager.OnProcessException( ex ); }
		}

		/// <summary>
		/// A tab closed since the refresh started is skipped, so its URL is dropped.
		/// </summary>
		private void OpenInExistingTabs( List<KeyValuePair<string, DocumentContainer>> URLs )
		{
			foreach ( KeyValuePair<string, DocumentContainer> kv in URLs )
			{
				if ( !kv.Value.Closed )
				{
					kv.Value.SafeOpenURL( kv.Key );
				}
			}
		}

		/// <summary>
		/// The new tab is shown and allowed to finish initialising before the URL is opened in it.
		/// </summary>
		private void OpenURL( string URL )
		{
			DocumentContainer newDoc = new DocumentContainer( documentTabManager );
			documentTabManager.ShowDocument( newDoc );
			newDoc.WaitToInitialize();
			newDoc.SafeOpenURL( URL );
		}

		/// <summary>
		/// Открытие вкладок с поддеревьями
		/// </summary>
		private void RestoreBranchedURLs( Case _case )
		{
			try
			{
				// Restorers from any earlier run are dropped before new ones are created.
				lock ( branchRestorers )
					branchRestorers.Clear();

				if ( _case != null )
				{
					// Each entry with ParentId 0 is a root, and its direct children follow it in
					// one list. For example, ids 1(parent 0), 2(parent 1), 3(parent 1) and
					// 4(parent 0) give the lists [1,2,3] and [4]. Only direct children are
					// matched, so a child of 2 would not be included.
					foreach ( BranchedURL parent in _case.BranchedURLs )
					{
						if ( parent.ParentId == 0 )
						{
							List<BranchedURL> urls = new List<BranchedURL>();
							urls.Add( parent );

							foreach ( BranchedURL child in _case.BranchedURLs )
							{
								if ( child.ParentId == parent.Id )
								{
									urls.Add( child );
								}
							}

							BranchesRestorer restorer = new BranchesRestorer( urls );

							lock ( branchRestorers )
								branchRestorers.Add( restorer );

							restorer.Finished += restorer_Finished;
							restorer.DoRun();
						}
					}
				}
			}
			catch ( Exception ex ) { Common.ExplorerManager.OnProcessException( ex ); }
		}
		#endregion
	}
}
