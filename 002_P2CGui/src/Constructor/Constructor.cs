/*
 * Builds and wires the main ribbon window of the application as one part of the Constructor
 * partial class. The constructor stores the form, creates the dongle processor and the first event
 * processors, and reads the trial status. Build then lays out the ribbon, backstage, navigation
 * bar and GUI controls, sizes the form, and creates two view managers: one pairs the text and hex
 * viewers, the other pairs their file-slack copies. InitFinished passes all of these controls and
 * view managers into a DockViewEventProcessor, so it needs Build to have run first. Hook
 * subscribes the class's handlers to ExplorerManager and Model events, then hooks every processor
 * in eventProcessors, the tree views and the task list.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics;
using System.Drawing;
 
using dorlafen.Controls;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using P2CGui;
using P2CGui.P2CGui;
using P2CModel;
using System.Windows.Forms;
using CommanderControlLib;
using CommanderControlLib.Controls;
using CommanderControlLib.Controls.Interfaces;
using CommanderControlLib.CopyRestoreBranches;
using CommanderControlLib.DevExpressForms.WelcomeFormWizard;
using CommanderControlLib.Documents;
using CommanderControlLib.EventProcessors;
using CommanderControlLib.Managers;
using CommanderControlLib.Managers.NavigationManager;
using CommanderControlLib.Menu;
using ElegantGrid;
using P2CModel.LinkedBrowsing;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Parsers;
using P2CModel.Tasks;
using P2CModel.Tasks.Index;
using P2CModel.Tasks.Storage;
using P2CModel.Tasks.Viewers;
using P2CTypes;
using P2CTypes.Controls;
using P2CTypes.Templater;
using P2CTypes.Utils;
using P2cSkins;
using dorlafen.Interfaces;
using dorlafen.Interfaces.Gui;
using UtilsLib.Utills;

namespace P2CGui.Constructor
{
    using System.Runtime.InteropServices;
    using System.Threading;

    using ElegantGrid.Controls.Main;

    using P2CModel.Model;
    using P2CModel.Utils;

    using UtilsLib;

    public partial class Constructor
    {
        // ReSharper disable AccessToModifiedClosure
        [DllImport("User32")]
        private static extern IntPtr GetWindow(IntPtr hWnd, UInt32 uCmd);
        /// <summary>
        /// Win32 GetWindow command value that requests the enabled popup window owned by the given
        /// window.
        /// </summary>
        const uint GW_ENABLEDPOPUP = 0x0006;
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
        /// <summary>
        /// Win32 message value that asks a window to close; it is meant to be sent through the
        /// SendMessage import above.
        /// </summary>
        const uint WM_CLOSE = 0x0010;
        private DevExpress.XtraBars.Docking2010.Views.BaseDocument lastDocument;
        /// <summary>
        /// Flag that lets code suppress the handling of active-document changes while it is set.
        /// </summary>
        private bool lockActiveDocumentChanged;
        private RibbonForm parentForm;
        private bool forceClose;
        private bool isTrial;
        private DockViewEventProcessor dockViewEventProcessor;
        private List<IEventProcessor> eventProcessors = new List<IEventProcessor>();
        private ContextParamsProcessor contextParamsProcessor;
        /// <summary>
        /// Lock object kept apart from appClosed so that threads can coordinate around the
        /// application-closed state.
        /// </summary>
        private object syncAppClosed = new object();
        /// <summary>
        /// Evaluated as an instance field initializer, before the constructor body runs, so the
        /// path is fixed from the log folder for the life of the object.
        /// </summary>
        private string configFile = NameChecker.PathCombine(ProjectsDefinition.LogFolder, @"emx_dock.config");

        private CommanderControlLib.CmdProcessing.CommandParser commandParser;

        /// <summary>
        /// Starts as true, so reconnection errors are reported until this flag is cleared.
        /// </summary>
        private bool showReconnectError = true;

        /// This class implements the license management for Emx
        private DongleProcessor dongleProcessor;
        /// <summary>
        /// The dongle callbacks are stored in fields, so the delegate objects stay referenced for
        /// as long as this Constructor instance lives.
        /// </summary>
        private P2CModel.NativeWrappers.DongleFailDelegate dongleFailCallback;
        private P2CModel.NativeWrappers.DongleForceCloseDelegate dongleForceCloseCallback;
        private P2CModel.NativeWrappers.DongleForceCloseDelegate dongleFoundCallback;

        /// This wait handle is used when the system must wait for initialization
        /// to be complete.
        private ManualResetEvent waitForInitialization = new ManualResetEvent(false);
        /// <summary>
        /// Passed by ref into the DongleProcessor constructor; C# cannot store a ref in a class
        /// field, so that constructor can read or write this field only during the call.
        /// </summary>
        private bool appClosed;

        /// This wait handle is used when trying to change active case and processing
        /// of active case is not complete.
        private ManualResetEvent activeCaseChanged = new ManualResetEvent(false);
        /// <summary>
        /// Thread handle for pipe processing; synPipeProcessing, pipeThreadFinished and
        /// pipeInputArguments below make up its shared state.
        /// </summary>
        private Thread pipeProcessingThread;
        private bool realClose;
        private bool entered_Inv_ProcessException;
        private object synPipeProcessing = new object();
        /// <summary>
        /// Starts as true, meaning no pipe thread is running when the object is created.
        /// </summary>
        private bool pipeThreadFinished = true;
        private string pipeInputArguments;

        /// Object for synchronization when item is showed from help.
        private object synHelp = new object();

        /// Used to show statusbar when a task is running.
        private CommanderControlLib.Forms.WaitingForm waitingForm;

        private bool hasTalleviodatabase;

        /// <summary>
        /// Each viewer and tree control is created by a field initializer, so all of them exist
        /// before Build and InitFinished use them.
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

        /// <summary>
        /// Separate hex and text viewer instances for file slack, so slack content is kept apart
        /// from the main file view.
        /// </summary>
        private HexViewerFileSlackControl hexViewerFileSlack = new HexViewerFileSlackControl();
        private TextViewerFileSlackControl textViewerFileSlack = new TextViewerFileSlackControl();
        
        private TextInfoControl textInfoControl = new TextInfoControl();
        private TallevioPropertiesControl tallevioControl = new TallevioPropertiesControl();
        private FileViewerControl fileViewer = new FileViewerControl();
        private StreamsViewControl streamsView = new StreamsViewControl();
        private CommanderControlLib.Controls.Registry.RegSecurityViewer regSecurityView = new CommanderControlLib.Controls.Registry.RegSecurityViewer();       

        private CommanderControlLib.Controls.Registry.RegValueViewer regValueViewer = new CommanderControlLib.Controls.Registry.RegValueViewer();
        private ThumbnailsControl thumbnails = new ThumbnailsControl();

        private EmailContentControl emailContent = new EmailContentControl();
        private AttachContentControl attachControl = new AttachContentControl();
        private ChatRTFControl chatRtf = new ChatRTFControl();
        
        private TypesTreeViewControl treeViewTypes = new TypesTreeViewControl();
        /// <summary>
        /// Empty until restorers are added elsewhere in the class.
        /// </summary>
        private List<BranchesRestorer> branchRestorers = new List<BranchesRestorer>();

        /// <summary>
        /// Null until Build runs; Build creates it around the text and hex stream views.
        /// </summary>
        private TarpanViewManager.ViewManager viewManager;
        /// <summary>
        /// Null until Build runs; this is the file-slack counterpart of viewManager, built over the
        /// slack viewers.
        /// </summary>
        private TarpanViewManager.ViewManager viewManagerFileSlack;       

        private WelcomeForm welcomeForm;

        #region Ribbon page group - definition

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
        private RibbonPageGroup groupDebug;
        #endregion               

        private RibbonControl ribbonControl = new RibbonControl();
        private BarAndDockingController barAndDockingController = new BarAndDockingController();

        private CommanderControlLib.Managers.DockPanelManager dockPanelManager;

        private CommanderControlLib.Managers.DocumentTabManager documentTabManager;        
        private DevExpress.Utils.DefaultToolTipController defaultToolTipController = new DevExpress.Utils.DefaultToolTipController();

        private RibbonPageCategory pageNavigationCategory = new RibbonPageCategory();
        private RibbonPageCategory pageMetadataCategory = new RibbonPageCategory();

        private BackstageViewControl backstageControl = new BackstageViewControl();
        private NavBarControl navBarControl = new NavBarControl();
        private SplitterControl splitterNavBarWithLayout = new SplitterControl();
        private XtraUserControl baseUserControl = new XtraUserControl();

        /// <summary>
        /// Maps one key combination to one handler; the Dictionary holds a single delegate per Keys
        /// value.
        /// </summary>
        private Dictionary<Keys, HotKeyCommandDelegate> hotKeysMap = new Dictionary<Keys, HotKeyCommandDelegate>();
        private List<int> deadMountPointNodes = new List<int>();

        /// <summary>
        /// Reads the registration status once here, so isTrial does not change for the lifetime of
        /// this object.
        /// </summary>
        public Constructor(RibbonForm parentForm, TraceListener fileTraceListener)
        {
            this.parentForm = parentForm;

            this.dongleProcessor = new DongleProcessor(this.parentForm, ref this.appClosed);
            this.isTrial = LicenseInfo.RegistrationStatus == RegistrationStatus.Trial;

            // Kept in its own field as well as in the list, so the class can reach this processor
            // directly.
            this.contextParamsProcessor = new ContextParamsProcessor(this.parentForm);
            // List order is context params, model, export and index processors; the dock view
            // processor is appended later by InitFinished.
            this.eventProcessors.Add(this.contextParamsProcessor);

            // Created before the ModelProcessor on the next line because that processor takes the
            // tab manager as an argument.
            this.documentTabManager = new DocumentTabManager(this.baseUserControl);            
            // The ModelProcessor receives this.ProcessException as a callback and the file trace
            // listener from the caller.
            this.eventProcessors.Add(new ModelProcessor(this.parentForm, this.documentTabManager, this.ProcessException, fileTraceListener));
            this.eventProcessors.Add(new ExportEventProcessor(this.parentForm));
            this.eventProcessors.Add(new IndexEventProcessor(this.parentForm));
        }

        /// <summary>
        /// Reads dockPanelManager, viewManager and viewManagerFileSlack at the moment it is called,
        /// so the processor receives whatever those fields hold then; call it after Build,
        /// otherwise both view managers are still null.
        /// </summary>
        private void InitFinished()
        {
            // The first argument after the tab manager lists the four tree views, explorer, types,
            // hashes and bookmarks, and the explorer tree is also passed again on its own further
            // down.
            this.dockViewEventProcessor = new DockViewEventProcessor(
                this.parentForm,
                this.documentTabManager,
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

            // The processor is added to eventProcessors and hooked at once, so it is active even
            // though the constructor's processors are hooked later in Hook.
            this.eventProcessors.Add(this.dockViewEventProcessor);
            this.dockViewEventProcessor.Hook();

            // Places the shared log control into its common category once initialization is done.
            this.commonLog.SetCommonCategory();            
        }

        /// <summary>
        /// Layout is suspended while the ribbon, backstage, nav bar and GUI controls are added,
        /// then ResumeLayout(false) and PerformLayout lay the form out in one pass instead of once
        /// per added control.
        /// </summary>
        public void Build()
        {
            this.parentForm.Icon = Common.ImageKeeper.GetIcon("emx_app_icon");   
            this.parentForm.Text = CommonProjectDefinitions.GetApplicationTitle;
            this.parentForm.SuspendLayout();            
            this.parentForm.Controls.Add(this.ribbonControl);
            this.parentForm.Controls.Add(this.backstageControl);
            // The form is made an MDI container before any child content is built.
            this.parentForm.IsMdiContainer = true;
            this.parentForm.LookAndFeel.SkinName = "P2C_Ribbon";
            // Turning off the default look and feel makes the P2C_Ribbon skin set on the line
            // above apply to this form instead of the global default.
            this.parentForm.LookAndFeel.UseDefaultLookAndFeel = false;
            this.parentForm.BackColor = Common.Config.DefaultBackgroundColor;
            // The ribbon menu is built before the nav bar is added and before BuildGuiControls
            // runs.
            this.BuildRibbonMenu();
            this.parentForm.Controls.Add(this.navBarControl);

            this.BuildGuiControls();
            this.parentForm.ResumeLayout(false);
            this.parentForm.PerformLayout();

            // WinForms keeps the form's outer size at or above 870×600, so a smaller stored size
            // is raised to this minimum.
            this.parentForm.MinimumSize = new Size(870, 600);
            var parentFormSize = Common.Config.MainFormSize;
            // Each dimension of the stored size is raised to at least 100 on its own; for example,
            // a stored 50×700 becomes 100×700.
            if (parentFormSize.Width < 100)
            {
                parentFormSize.Width = 100;
            }

            if (parentFormSize.Height < 100)
            {
                parentFormSize.Height = 100;
            }

            // Sets the client area, not the outer frame, so the saved size describes the inner
            // content area.
            this.parentForm.ClientSize = parentFormSize;       

            // One ViewManager is shared by the text and hex stream views, and both viewers get the
            // same instance on the next two lines.
            this.viewManager = new TarpanViewManager.ViewManager(this.textViewer.StreamTextView, this.hexViewer.StreamHexView);
            
            this.textViewer.SetViewManager(this.viewManager);            
            this.hexViewer.SetViewManager(this.viewManager);

            // The slack stream views are marked with IsSlack before their ViewManager is created
            // and attached.
            this.textViewerFileSlack.StreamTextView.IsSlack = true;
            this.hexViewerFileSlack.StreamHexView.IsSlack = true;

            // The slack pair gets its own ViewManager, so its state is kept apart from the main
            // text and hex pair.
            this.viewManagerFileSlack = new TarpanViewManager.ViewManager(this.textViewerFileSlack.StreamTextView, this.hexViewerFileSlack.StreamHexView);

            this.textViewerFileSlack.SetViewManager(this.viewManagerFileSlack);
            this.hexViewerFileSlack.SetViewManager(this.viewManagerFileSlack);
    
            Common.TestActiveXLibraries();

            CommanderControlLib.Common.SetCommonFormOptions(this.parentForm);
        }
                
        /// <summary>
        /// Uses += throughout, so calling Hook a second time would subscribe every handler twice;
        /// it also needs dockPanelManager to be set, since its ActivePanelChanged event is
        /// subscribed below.
        /// </summary>
        private void Hook()
        {         
            // register common model events            
            Common.ExplorerManager.ProcessException += this.ProcessException;
            Common.ExplorerManager.NavigateToOtherCase += this.ExplorerManager_NavigateToOtherCase;
            Common.ExplorerManager.UpdateNavigateButtons += this.ExplorerManager_UpdateNavigateButtons;
            Common.ExplorerManager.TaskSelected += this.ExplorerManager_TaskSelected;
            Common.ExplorerManager.PipeProcessArguments += this.ExplorerManager_ProcessPipeArguments;
            Common.ExplorerManager.OpenIndexReport += this.ExplorerManager_OpenIndexReport;
            Common.ExplorerManager.CloseIndexReport += this.ExplorerManager_CloseIndexReport;
            Common.ExplorerManager.AddNewEvidence += this.ExplorerManager_AddNewEvidence;
            Common.ExplorerManager.AddNewCase += this.ExplorerManager_AddNewCase;
            // Saving a case under a new name is routed to CheckCaseProduct rather than to a
            // handler named after the event.
            Common.ExplorerManager.SaveCaseAs += this.CheckCaseProduct;
            Common.ExplorerManager.PrintMessages += this.OnPrintClick;
            Common.ExplorerManager.CreateListing += this.ExplorerManager_CreateListing;
            Common.ExplorerManager.CreateListingAttach += this.ExplorerManager_CreateListingAttach;
            Common.ExplorerManager.CloseApplication += this.ExplorerManager_CloseApplication;
            Common.ExplorerManager.SetPassiveMode += this.ExplorerManager_SetPassiveMode;

            // Task pool events keep the GUI in step as tasks are added and deleted.
            Common.Model.TaskPool.TaskAdded += this.TaskPool_TaskAdded;
            Common.Model.TaskPool.TaskDeleted += this.TaskPool_TaskDeleted;

            Common.Model.ActiveCaseClosing += this.Model_ActiveCaseClosing;
            Common.Model.ActiveCaseChanged += this.Model_ActiveCaseChanged;
            Common.Model.CaseDataChanged += this.Model_CaseDataChanged;
            Common.Model.HashesDatabaseChanged += this.Model_HashesDatabaseChanged;
            Common.Model.CloseCaseDueToException += this.Model_CloseCaseDueToException;
            Common.Model.MountPointCheckChanged += this.Model_MountPointCheckChanged;
            Common.Model.ReloadEvidence += this.Model_ReloadEvidence;
            Common.Model.CaseUpdating += this.Model_CaseUpdating;

            Common.ExplorerManager.GenerateReportEvent += this.ExplorerManager_GenerateReport;
            Common.ExplorerManager.ViewerCheckedStateChanged += this.ExplorerManager_ViewerCheckedStateChanged;
            Common.ExplorerManager.ViewerChatRTFCheckedStateChanged += this.ExplorerManager_ViewerChatRTFCheckedStateChanged;
            Common.ExplorerManager.DeleteAllBookmarkEvent += this.ExplorerManager_DeleteAllBookmark;

            // layout processing
            Common.ExplorerManager.RestoreLayout += this.ExplorerManager_RestoreLayout;

            Common.ExplorerManager.RefreshCommandClick += this.ExplorerManager_RefreshCommandClick;
            Common.ExplorerManager.ForwardCommandClick += this.ExplorerManager_ForwardCommandClick;
            Common.ExplorerManager.ApplicationMenuCommandClick += this.ExplorerManager_ApplicationMenuCommandClick;
            Common.ExplorerManager.OpenCaseByPath += this.ExplorerManager_OpenCaseByPath;
            Common.ExplorerManager.BackCommandClick += this.ExplorerManager_BackCommandClick;
            Common.ExplorerManager.AddNewTabCommand += this.ExplorerManager_AddNewTabCommand;
            Common.ExplorerManager.OpenedTabsCommand += this.ExplorerManager_OpenedTabsCommand;
            Common.ExplorerManager.CloseAllTabsCommand += this.ExplorerManager_CloseAllTabsCommand;
            Common.ExplorerManager.RefreshAllCommandClick += this.ExplorerManager_RefreshAllCommandClick;
            Common.ExplorerManager.SortedFilesSearchEvent += this.ExplorerManager_SortedFilesSearch;
            Common.ExplorerManager.HashesActionClick += this.ExplorerManager_HashesActionClick;
            Common.ExplorerManager.ReadNextFailed += this.ExplorerManager_ReadNextFailed;

            // hot key processing
            Common.ExplorerManager.RegisterHotKey += this.ExplorerManager_RegisterHotKey;
            Common.ExplorerManager.HotKeyPressed += this.ExplorerManager_HotKeyPressed;

            // Messages from the model's GUI log are routed to guiLog_Log.
            Common.Model.GuiLog.Log += this.guiLog_Log;
            Common.Model.ReconnectionError += this.Model_ReconnectionError;
            Common.Model.UseLocalConnection += this.Model_UseLocalConnection;
            Common.Model.ReplaceDefaultDatabase += this.Model_ReplaceDefaultDatabase;
            Common.Model.PipeConnectionDisconnected += this.Model_PipeConnectionDisconnected;
            Common.Model.FreeSpaceMonitor.LowDiskSpace += this.OnLowDiskSpace;
            // Application.ExecutablePath[0] is the first character of the executable path, so for
            // a path such as C:\Tools\app.exe the drive letter 'C' is monitored for low free
            // space.
            Common.Model.FreeSpaceMonitor.AddMonitoringDrive(Application.ExecutablePath[0]);

            // Hooks each processor in the list at this moment, in the order it was added; any
            // processor appended after this loop has to be hooked separately.
            foreach (var eventProcessor in this.eventProcessors)
            {
                eventProcessor.Hook();
            }
           
            // Active document and active panel changes are subscribed after the event processors
            // are hooked.
            this.documentTabManager.ActiveDocumentChanged += this.OnActiveDocumentChanged;
            this.dockPanelManager.ActivePanelChanged += this.OnActiveContentChanged;

            // Tree views and the task list hook their own events, which is why each is hooked
            // separately here.
            this.treeViewExplorer.Hook();
            this.treeViewTypes.Hook();
            this.treeViewHashes.Hook();
            this.treeViewBookmarks.Hook();

            this.taskList.Hook();

            // The shared toolbar menu commands are hooked last, after all of this window's own
            // subscriptions.
            CommanderControlLib.Common.ToolBarMenuCommands.Hook();
        }                
    }
}
