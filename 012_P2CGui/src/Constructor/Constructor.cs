/*
 * Sets up the application's main ribbon window and wires it to the model, the explorer manager and
 * a set of event processors. The constructor stores the parent form, creates the dongle processor
 * and the first event processors (context parameters, model, export and index). It also creates
 * the document tab manager that the model processor needs. Build then fills the form with the
 * ribbon, navigation bar, docked controls, mount-storage controller and the two stream view
 * managers. InitFinished passes those controls to a dock view processor, which it hooks straight
 * away. Hook subscribes this class to model and explorer events and hooks every processor then in
 * the list, the tree views, the task list and the ribbon commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.Utils;
using TarpanViewManager;
using P2CModel;
using P2CModel.Model;
using P2CModel.Tasks;
using P2CModel.Tasks.Storage;
using P2CModel.NodesLogic;
using P2CModel.Tasks.Helpers;
using P2CModel.Resources;
using Common = P2CGui.Common;
using UtilsLib.Utills;
using P2CTypes;
using CommanderControlLib;
using CommanderControlLib.Managers;
using CommanderControlLib.Controls;
using CommanderControlLib.Controls.Registry;
using CommanderControlLib.EventProcessors;
using CommanderControlLib.CmdProcessing;
using CommanderControlLib.DevExpressForms.WelcomeFormWizard;
using CommanderControlLib.Forms;



namespace P2CGui.Constructor
{
	/// <summary>
	/// Builds GUI according floating panels
	/// </summary>
	public partial class Constructor
	{
		#region WIN API BINDINGS

		/// <summary>
		/// http://msdn.microsoft.com/en-us/library/ms633515(v=vs.85).aspx
		/// </summary>
		private const uint GW_ENABLEDPOPUP = 6;

		/// <summary>
		/// http://msdn.microsoft.com/en-us/library/windows/desktop/ms632617(v=vs.85).aspx
		/// </summary>
		private const uint WM_CLOSE = 0x0010;

		/// <summary>
		/// Imports the user32 GetWindow function; with GW_ENABLEDPOPUP it returns the enabled popup
		/// window owned by the given window, or a zero handle if there is none.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindow")]
		static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);
		/// <summary>
		/// Imports the user32 SendMessage function, which delivers a message synchronously; sending
		/// WM_CLOSE asks the target window to close.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

		#endregion

		#region PRIVATE DATA

		/// <summary>
		/// Starts true, so the first reconnection error counts as one to show.
		/// </summary>
		private bool showReconnectError = true;

		private BaseDocument lastDocument = null;
		private bool lockActiveDocumentChanged = false;
		private RibbonForm parentForm;
		private bool forceClose = false;
		private bool isTrial = false;
		private bool realClose = false;
		private bool entered_Inv_ProcessException = false;

		/// <summary>
		/// Full path of the dock layout config file, placed in the log folder rather than beside
		/// the executable.
		/// </summary>
		private string configFile = NameChecker.PathCombine(ProjectsDefinition.LogFolder, "p2c_dock.config");
		/// <summary>
		/// Holds one delegate per key combination, because dictionary keys are unique.
		/// </summary>
		private Dictionary<Keys, HotKeyCommandDelegate> hotKeysMap = new Dictionary<Keys, HotKeyCommandDelegate>();
		/// <summary>
		/// Every processor here is hooked by the loop in Hook. The constructor adds four, Build
		/// adds the mount-storage controller, and InitFinished adds the dock view processor.
		/// </summary>
		private List<IEventProcessor> eventProcessors = new List<IEventProcessor>();
		private DockViewEventProcessor dockViewEventProcessor;
		private ContextParamsProcessor contextParamsProcessor;
		private CommandParser commandParser = null;
		private DongleProcessor dongleProcessor;
		private P2CModel.NativeWrappers.DongleFailDelegate dongleFailCallback;
		private P2CModel.NativeWrappers.DongleForceCloseDelegate dongleForceCloseCallback;
		private P2CModel.NativeWrappers.DongleForceCloseDelegate dongleFoundCallback;
		private MountStorageControler mountStorageControler = null;
		private bool appClosed = false;
		private Thread pipeProcessingThread = null;
		private WaitingForm waitingForm = null;
		/// <summary>
		/// Lock object for work that reads or writes appClosed across threads.
		/// </summary>
		private object syncAppClosed = new object();
		/// <summary>
		/// Created unsignaled, so any thread that waits on it blocks until it is set.
		/// </summary>
		private ManualResetEvent waitForInitialization = new ManualResetEvent(false);
		/// <summary>
		/// Also created unsignaled; a wait on it blocks until it is set.
		/// </summary>
		private ManualResetEvent activeCaseChanged = new ManualResetEvent(false);
		private object synPipeProcessing = new object();
		/// <summary>
		/// Starts true because no pipe thread is running before one is started.
		/// </summary>
		private bool pipeThreadFinished = true;
		private string pipeInputArguments = null;
		private bool hasTalleviodatabase = false;
		private object synHelp = new object();
		private ViewManager viewManager;
		private ViewManager viewManagerFileSlack;
		private WelcomeForm welcomeForm = null;

		#region Common Ribbon pages

		private RibbonPageGroup groupDebug;

		#endregion

		#region Ribbon pages

		private RibbonPageGroup groupHomeBookmarks;
		private RibbonPageGroup groupHomeFolders;
		private RibbonPageGroup groupHomeReports;
		private RibbonPageGroup groupHomeSearch;
		private RibbonPageGroup groupHomeClipboard;

		private RibbonPageGroup groupEvidence;
		private RibbonPageGroup groupSorting;
		private RibbonPageGroup groupSettings;
		private RibbonPageGroup groupMailstorages;
		private RibbonPageGroup groupRegistry;
		private RibbonPageGroup groupFiles;
		private RibbonPageGroup groupCommnonExport;
		private RibbonPageGroup groupExportNativeFormat;
		private RibbonPageGroup groupMailstorageExport;

		private RibbonPageGroup groupLogs;
		private RibbonPageGroup groupAdditionalTools;
		private RibbonPageGroup groupLayoutManagement;
		private RibbonPageGroup groupDisplayedData;
		private RibbonPageGroup groupFileViewers;
		private RibbonPageGroup groupAdvancedViewers;
		private RibbonPageGroup groupViewTabs;
		private RibbonPageGroup groupAdditionalNavigation;

		private RibbonPageGroup groupHashDatabases;
		private RibbonPageGroup groupNISTDatabase;
		private RibbonPageGroup groupSelectedDatabase;
		private RibbonPageGroup groupHashes;
		private RibbonPageGroup groupHashGroups;
		private RibbonPageGroup groupLinking;

		private RibbonPageGroup groupBookmarks;
		private RibbonPageGroup groupFolders;
		private RibbonPageGroup groupBatchActions;
		private RibbonPageGroup groupFoundData;
		private RibbonPageGroup groupSearchExport;
		private RibbonPageGroup groupSearchResults;
		#endregion

		#region Explorers
		/// <summary>
		/// The explorer tree view is passed to the dock view processor twice in InitFinished: once
		/// in the tree view list and once on its own.
		/// </summary>
		private ExplorerTreeViewControl treeViewExplorer = new ExplorerTreeViewControl();
		private HashesTreeViewControl treeViewHashes = new HashesTreeViewControl();
		private BookmarksTreeViewControl treeViewBookmarks = new BookmarksTreeViewControl();
		private LogControl commonLog = new LogControl();
		private PropertiesControl properties = new PropertiesControl();
		private TaskListControl taskList = new TaskListControl();

		private HexViewerControl hexViewer = new HexViewerControl();
		private TextViewerControl textViewer = new TextViewerControl();
		private ExtractedTextViewerControl extractedTextViewer = new ExtractedTextViewerControl();
		private HexViewerFileSlackControl hexViewerFileSlack = new HexViewerFileSlackControl();
		private TextViewerFileSlackControl textViewerFileSlack = new TextViewerFileSlackControl();
		private TextInfoControl textInfoControl = new TextInfoControl();
		private TallevioPropertiesControl tallevioControl = new TallevioPropertiesControl();
		private FileViewerControl fileViewer = new FileViewerControl();
		private StreamsViewControl streamsView = new StreamsViewControl();
		private RegSecurityViewer regSecurityView = new RegSecurityViewer();
		private RegValueViewer regValueViewer = new RegValueViewer();
		private ThumbnailsControl thumbnails = new ThumbnailsControl();
		private EmailContentControl emailContent = new EmailContentControl();
		private AttachContentControl attachControl = new AttachContentControl();
		private ChatRTFControl chatRtf = new ChatRTFControl();

		/// <summary>
		/// File types explorer
		/// </summary>
		private TypesTreeViewControl treeViewTypes = new TypesTreeViewControl();
		#endregion

		#region Custom controls
		/// <summary>
		/// Branch restorers
		/// </summary>
		List<BranchesRestorer> branchRestorers = new List<BranchesRestorer>();
		#endregion

		/// <summary>
		/// The ribbon control, backstage view and navigation bar are created here but are placed on
		/// the form only when Build runs.
		/// </summary>
		private RibbonControl ribbonControl = new RibbonControl();
		private BarAndDockingController barAndDockingController = new BarAndDockingController();
		private DefaultToolTipController defaultToolTipController = new DefaultToolTipController();
		private RibbonPageCategory pageNavigationCategory = new RibbonPageCategory();
		private RibbonPageCategory pageMetadataCategory = new RibbonPageCategory();
		private BackstageViewControl backstageControl = new BackstageViewControl();

		private NavBarControl navBarControl = new NavBarControl();
		private SplitterControl splitterNavBarWithLayout = new SplitterControl();
		private XtraUserControl baseUserControl = new XtraUserControl();
		private DockPanelManager dockPanelManager = null;
		private DocumentTabManager documentTabManager = null;

		/// <summary>
		/// Holds integer node identifiers, not node objects.
		/// </summary>
		private List<int> deadMountPointNodes = new List<int>(); //list of mount point nodes that were not found
		#endregion


		/// <summary>
		/// Only creates objects and collects processors; nothing is hooked or shown until Build,
		/// InitFinished and Hook run.
		/// </summary>
		public Constructor(RibbonForm parentForm, TraceListener fileTraceListener)
		{
			this.parentForm = parentForm;
			// appClosed is passed by ref, which lasts only for this constructor call. A ref
			// parameter cannot be kept in a field, so later changes to appClosed are not seen
			// through it.
			dongleProcessor = new DongleProcessor(this.parentForm, ref appClosed);

			// True only when the license registration status equals TRIAL; any other status,
			// including a registered one, leaves it false.
			isTrial = P2CModel.NativeWrappers.LicenseInfo.RegistrationStatus == P2CModel.NativeWrappers.RegistrationStatus.TRIAL ? true : false;

			// The context parameters processor is kept in its own field as well as the list, so it
			// stays reachable directly.
			contextParamsProcessor = new ContextParamsProcessor(this.parentForm);
			eventProcessors.Add(contextParamsProcessor);

			// The document tab manager must be created before the next line, because the model
			// processor takes it as an argument.
			this.documentTabManager = new DocumentTabManager(this.baseUserControl);
			// Gives the model processor this class's ProcessException handler and the file trace
			// listener, so it can report exceptions back here.
			eventProcessors.Add(new ModelProcessor(this.parentForm, this.documentTabManager, ProcessException, fileTraceListener));

			eventProcessors.Add(new ExportEventProcessor(this.parentForm));
			eventProcessors.Add(new IndexEventProcessor(this.parentForm));
		}

		/// <summary>
		/// Passes viewManager and viewManagerFileSlack, which are null until Build assigns them, so
		/// Build must run first for the dock view processor to receive real managers.
		/// </summary>
		private void InitFinished()
		{
			this.dockViewEventProcessor = new DockViewEventProcessor(
				this.parentForm, this.documentTabManager,
				new List<BaseTreeViewControl>
				{
					this.treeViewExplorer,
					this.treeViewTypes,
					this.treeViewHashes,
					this.treeViewBookmarks
				},
				this.dockPanelManager,
				this.navBarControl,
				this.treeViewExplorer,
				this.properties,
				this.hexViewer,
				this.textViewer,
				this.extractedTextViewer,
				this.hexViewerFileSlack,
				this.textViewerFileSlack,
				this.textInfoControl,
				this.fileViewer,
				this.streamsView,
				this.regSecurityView,
				this.regValueViewer,
				this.thumbnails,
				this.emailContent,
				this.attachControl,
				this.chatRtf,
				this.viewManager,
				this.viewManagerFileSlack,
				new P2CModel.Tasks.Storage.SearchCreator());

			// Added to the processor list and also hooked directly on the next line, so it is
			// subscribed even if Hook has already run its loop.
			eventProcessors.Add(this.dockViewEventProcessor);
			this.dockViewEventProcessor.Hook();

			// for everyone usage
			this.commonLog.SetCommonCategory();
		}

		#region BUILD AND INIT GUI
		/// <summary>
		/// Build GUI controls
		/// </summary>
		public void Build()
		{
			// Sets the icon and title before layout is suspended; neither change depends on the
			// suspended layout.
			this.parentForm.Icon = Common.ImageKeeper.GetIcon("p2c");
			this.parentForm.Text = CommonProjectDefinitions.GetApplicationTitle;
			// Suspends layout so that adding the ribbon, backstage, navigation bar and docked
			// controls does not trigger a layout pass after each addition.
			this.parentForm.SuspendLayout();

			this.parentForm.Controls.Add(ribbonControl);
			this.parentForm.Controls.Add(this.backstageControl);

			this.parentForm.IsMdiContainer = true;

			// The named skin takes effect only because the next line turns off the default look
			// and feel.
			this.parentForm.LookAndFeel.SkinName = "P2C_Ribbon";
			this.parentForm.LookAndFeel.UseDefaultLookAndFeel = false;

			this.parentForm.BackColor = Common.Config.DefaultBackgroundColor;

			this.BuildRibbonMenu();
			this.parentForm.Controls.Add(this.navBarControl);

			this.BuildGuiControls();

			// Created after BuildGuiControls, and subscribed so that forensic storage creation is
			// handled here.
			this.mountStorageControler = new MountStorageControler(this.parentForm, this.documentTabManager);
			if (this.mountStorageControler != null)
				mountStorageControler.ForensicStorageCreateEvent += ExplorerManager_ForensicStorageCreate;

			// Resumes without an immediate layout; the following PerformLayout then runs a single
			// pass over all the added controls.
			this.parentForm.ResumeLayout(false);
			this.parentForm.PerformLayout();

			// Sets a minimum size of 870 by 600, which still limits the outer size when the client
			// size is set below.
			this.parentForm.MinimumSize = new System.Drawing.Size(870, 600);

			// Clamps each saved dimension to at least 100. For example, a saved size of 50 by 700
			// becomes 100 by 700 before it is applied as the client size.
			System.Drawing.Size s = Common.Config.MainFormSize;
			if (s.Width < 100)
				s.Width = 100;
			if (s.Height < 100)
				s.Height = 100;
			this.parentForm.ClientSize = s;

			// Pairs the main text and hex stream views under one manager, and gives both viewers
			// that same manager so they share it.
			viewManager = new ViewManager(this.textViewer.StreamTextView, this.hexViewer.StreamHexView);
			this.textViewer.SetViewManager(viewManager);
			this.hexViewer.SetViewManager(viewManager);
			// Flags both file-slack views as slack views before their own manager is built around
			// them, keeping them separate from the main pair.
			this.textViewerFileSlack.StreamTextView.IsSlack = true;
			this.hexViewerFileSlack.StreamHexView.IsSlack = true;
			viewManagerFileSlack = new ViewManager(this.textViewerFileSlack.StreamTextView, this.hexViewerFileSlack.StreamHexView);
			this.textViewerFileSlack.SetViewManager(viewManagerFileSlack);
			this.hexViewerFileSlack.SetViewManager(viewManagerFileSlack);
            

			// eventProcessors
			this.eventProcessors.Add(this.mountStorageControler);

			P2CGui.Common.TestActiveXLibraries();
			CommanderControlLib.Common.SetCommonFormOptions(this.parentForm);
		}

		#region Event hook
		/// <summary>
		/// Must run after dockPanelManager has been assigned, because it subscribes to that
		/// manager's events near the end. documentTabManager is always set by the constructor.
		/// </summary>
		private void Hook()
		{
			Common.ExplorerManager.ProcessException += ProcessException;
			Common.ExplorerManager.NavigateToOtherCase += ExplorerManager_NavigateToOtherCase;

			Common.ExplorerManager.UpdateNavigateButtons += ExplorerManager_UpdateNavigateButtons;
			Common.ExplorerManager.TaskSelected += ExplorerManager_TaskSelected;
			Common.ExplorerManager.PipeProcessArguments += ExplorerManager_ProcessPipeArguments;
			Common.ExplorerManager.OpenIndexReport += ExplorerManager_OpenIndexReport;
			Common.ExplorerManager.CloseIndexReport += ExplorerManager_CloseIndexReport;
			Common.ExplorerManager.AddNewEvidence += ExplorerManager_AddNewEvidence;
			Common.ExplorerManager.ForensicContainerCreate += ExplorerManager_ForensicContainerCreate;

			Common.ExplorerManager.AddNewCase += ExplorerManager_AddNewCase;
			// Saving a case under a new name is routed to the case product check handler, not to a
			// dedicated save handler.
			Common.ExplorerManager.SaveCaseAs += CheckCaseProduct;
			Common.ExplorerManager.PrintMessages += OnPrintClick;

			Common.ExplorerManager.CreateListing += ExplorerManager_CreateListing;
			Common.ExplorerManager.CreateListingAttach += ExplorerManager_CreateListingAttach;

			Common.ExplorerManager.CloseApplication += ExplorerManager_CloseApplication;
			Common.ExplorerManager.SetPassiveMode += ExplorerManager_SetPassiveMode;

			Common.Model.TaskPool.TaskAdded += TaskPool_TaskAdded;
			Common.Model.TaskPool.TaskDeleted += TaskPool_TaskDeleted;

			Common.Model.ActiveCaseClosing += Model_ActiveCaseClosing;
			Common.Model.ActiveCaseChanged += Model_ActiveCaseChanged;
			Common.Model.CaseDataChanged += Model_CaseDataChanged;
			Common.Model.HashesDatabaseChanged += Model_HashesDatabaseChanged;
			Common.Model.CloseCaseDueToException += Model_CloseCaseDueToException;

			Common.Model.MountPointCheckChanged += Model_MountPointCheckChanged;
			Common.Model.ReloadEvidence += Model_ReloadEvidence;

			Common.Model.CaseUpdating += Model_CaseUpdating;

			Common.ExplorerManager.GenerateReportEvent += ExplorerManager_GenerateReport;
			Common.ExplorerManager.ViewerCheckedStateChanged += ExplorerManager_ViewerCheckedStateChanged;
			Common.ExplorerManager.ViewerChatRTFCheckedStateChanged += ExplorerManager_ViewerChatRTFCheckedStateChanged;

			// Uses an explicit delegate construction for this one subscription; the result is the
			// same as a method group subscription.
			Common.ExplorerManager.DeleteAllBookmarkEvent += new DeleteAllBookmarkEventDelegate(this.ExplorerManager_DeleteAllBookmark);

			Common.ExplorerManager.RestoreLayout += ExplorerManager_RestoreLayout;
			Common.ExplorerManager.RefreshCommandClick += ExplorerManager_RefreshCommandClick;
			Common.ExplorerManager.ForwardCommandClick += ExplorerManager_ForwardCommandClick;
			Common.ExplorerManager.ApplicationMenuCommandClick += ExplorerManager_ApplicationMenuCommandClick;
			Common.ExplorerManager.OpenCaseByPath += ExplorerManager_OpenCaseByPath;
			Common.ExplorerManager.BackCommandClick += ExplorerManager_BackCommandClick;

			Common.ExplorerManager.AddNewTabCommand += ExplorerManager_AddNewTabCommand;
			Common.ExplorerManager.OpenedTabsCommand += ExplorerManager_OpenedTabsCommand;
			Common.ExplorerManager.CloseAllTabsCommand += ExplorerManager_CloseAllTabsCommand;
			Common.ExplorerManager.RefreshAllCommandClick += ExplorerManager_RefreshAllCommandClick;
			Common.ExplorerManager.SortedFilesSearchEvent += ExplorerManager_SortedFilesSearch;

			Common.ExplorerManager.HashesActionClick += ExplorerManager_HashesActionClick;

			Common.ExplorerManager.ReadNextFailed += ExplorerManager_ReadNextFailed;

			// Hot Keys
			Common.ExplorerManager.RegisterHotKey += ExplorerManager_RegisterHotKey;
			Common.ExplorerManager.HotKeyPressed += ExplorerManager_HotKeyPressed;

			// Log
			Common.Model.GuiLog.Log += new P2CModel.NativeWrappers.LogWrapper.LogDelegate(guiLog_Log);

			// ReconnectionError
			Common.Model.ReconnectionError += new P2CModel.NativeWrappers.ReconnectionErrorDelegate(Model_ReconnectionError);

			// UseLocalConnection
			Common.Model.UseLocalConnection += new P2CModel.NativeWrappers.UseLocalConnectionDelegate(Model_UseLocalConnection);

			Common.Model.ReplaceDefaultDatabase += Model_ReplaceDefaultDatabase;
			Common.Model.PipeConnectionDisconnected += Model_PipeConnectionDisconnected;

			// monitor current drive and disable "ADD" controls if there is not enough memory
			Common.Model.FreeSpaceMonitor.LowDiskSpace += OnLowDiskSpace;
			// Uses the first character of the executable path, which is the drive letter for a
			// path such as C:\Tools\app.exe. That drive is the one watched for low free space.
			Common.Model.FreeSpaceMonitor.AddMonitoringDrive(Application.ExecutablePath[0]);

			// Hooks only the processors that are in the list at this moment, so anything added
			// later must be hooked on its own.
			foreach (IEventProcessor ep in this.eventProcessors)
				ep.Hook();

			// active document changed of documentManager
			documentTabManager.ActiveDocumentChanged += OnActiveDocumentChanged;

			// active document changed of DockManager
			dockPanelManager.ActivePanelChanged += OnActiveContentChanged;
			dockPanelManager.PanelVisibleChanged += DockPanelManager_PanelVisibleChanged;

			// Hooks the four tree views and the task list one by one, because these controls are
			// not in the processor list.
			treeViewExplorer.Hook();
			treeViewTypes.Hook();
			treeViewHashes.Hook();
			treeViewBookmarks.Hook();
			taskList.Hook();

			// Ribbon commands are hooked last, after all model, explorer and processor
			// subscriptions are in place.
			HookRibbonCommands();
			CommanderControlLib.Common.ToolBarMenuCommands.Hook();
		}
		#endregion

		#endregion
	}
}
