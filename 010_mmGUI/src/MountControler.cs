/*
 * Builds the disk-mount panel's data and commands: a table of mount points with their source,
 * sizes and description, and the context-menu and toolbar actions that act on it. A refresh builds
 * a new collection, fills it from the mount manager's system-disk and mounted-disk queries, and
 * copies it into the existing collection. Mount manager events then add or clear single entries
 * between refreshes. Each change ends by calling RefreshCollection subscribers with the live
 * collection. Shared state is the collection's own lock-protected table, plus a separate lock held
 * around the two queries.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using log4net;

using dorlafen.Controls;
using dorlafen.Controls.Common;
using dorlafen.Controls.Actions;
using dorlafen.Controls.Forms;
using dorlafen.Controls.Utils;
using System.Drawing;
using Elegant.Grid;
using mm.GUI.Actions;

using System.IO;
using Microsoft.Win32;
using System.Threading;

namespace mm.GUI
{
    /// <summary>
    /// Owns one DiskColection for the whole controller lifetime; refreshes copy new contents into
    /// it, so callers that kept a reference to it keep seeing current data.
    /// </summary>
    public class MountControler : IListMountPointsProvider
    {
        // ----------------------------------------------------------------
        // CCalculatorButtonAction action class
        // ----------------------------------------------------------------
        public class CCalculatorButtonAction : BaseGUIAction
        {
            /// <summary>
            /// Null means no calculator is open; EnableCalculator creates and closes the instance
            /// through this field.
            /// </summary>
            public Md5Calculator m_Md5Calculator;

            private MountManager m_manager;
            private IMainContainer m_mainContainer;
            private string m_appIcon;

            /// <summary>
            /// The manager, container and icon are kept only to construct an Md5Calculator lazily
            /// when the toggle is switched on.
            /// </summary>
            public CCalculatorButtonAction(MountManager manager, IMainContainer mainContainer, string appIcon)
                : base("Calculate MD5", "", "View")
            {
                m_manager = manager;
                m_mainContainer = mainContainer;
                m_appIcon = appIcon;
            }

            /// <summary>
            /// The checked state is the calculator's existence, so the menu check mark and the open
            /// window cannot disagree.
            /// </summary>
            public bool EnableCalculator
            {
                get 
                {
                    return (m_Md5Calculator == null) ? false : true;
                }

                set 
                {
                    // Switching on while a calculator already exists keeps that instance;
                    // switching off closes it before dropping the reference.
                    if (value == true)
                    {
                        if (m_Md5Calculator == null)
                            m_Md5Calculator = new Md5Calculator(m_manager, m_mainContainer, m_appIcon);
                    }
                    else 
                    {
                        if (m_Md5Calculator != null)
                        {
                            m_Md5Calculator.Close();
                            m_Md5Calculator = null;
                        }
                    }

                    // Raised on every set, including a set that changes nothing, so the bound menu
                    // item always re-reads IsChecked.
                    OnCheckedChanged();
                }
            }

            protected override bool IsChecked()
            {
                return EnableCalculator;
            }

            /// <summary>
            /// Each click flips the state: the first click opens the calculator and the next one
            /// closes it.
            /// </summary>
            public override void Do(Object obj)
            {
                EnableCalculator = !EnableCalculator;
            }
        }

        /// <summary>
        /// Reads and writes the current user's Explorer policy value that controls drive autorun,
        /// showing it as a checkable action.
        /// </summary>
        private class CAutoMountButtonAction : BaseGUIAction
        {
            // http://support.microsoft.com/?kbid=135982
            private const int _ENABLE_AUTORUN = 149;
            private const int _DISABLE_AUTORUN = 255;
            private const string _AUTORUN_PATH = "Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\Explorer";
            private const string _AUTORUN_VALUE = "NoDriveTypeAutoRun";

            public CAutoMountButtonAction() : base("Enable Autorun", "", "View") {}

            /// <summary>
            /// Only the exact value stored by the disable constant reads as off; any other stored
            /// number reads as on.
            /// </summary>
            public Boolean DisksAutoRunState
            {
                get
                {
                    try
                    {
                        var rkey = Registry.CurrentUser.CreateSubKey(_AUTORUN_PATH);
                        // CreateSubKey opens the key, or creates it if it is missing. If the value
                        // is absent, unboxing the null to int throws. That exception, or any other
                        // failure here, lands in the catch and reads as enabled.
                        int valueAutorun = (int) rkey.GetValue(_AUTORUN_VALUE);

                        if (valueAutorun == _DISABLE_AUTORUN)
                            return false;
                        else
                            return true;
                    }
                    catch
                    {
                        // windows has enable autorun by default
                        return true;
                    }
                }
                // Failures while writing are swallowed. OnCheckedChanged is then skipped, so the
                // check mark keeps its previous look.
                set
                {
                    try
                    {
                        var rkey = Registry.CurrentUser.CreateSubKey(_AUTORUN_PATH);

                        if (value == true)
                            rkey.SetValue(_AUTORUN_VALUE, _ENABLE_AUTORUN);
                        else
                            rkey.SetValue(_AUTORUN_VALUE, _DISABLE_AUTORUN);
                        
                        OnCheckedChanged();
                    }
                    catch
                    {
                    }
                }
            }

            protected override bool IsChecked()
            {
                return DisksAutoRunState;
            }

            public override void Do(Object obj)
            {
                DisksAutoRunState = !DisksAutoRunState;
            }
        }

        /// <summary>
        /// Maps keys to Disk rows. Keys are "A:" to "Z:" for lettered drives, plus a decimal disk
        /// id for each mounted disk that has no letter. Every access to the table goes through
        /// _syncRoot.
        /// </summary>
        public class DiskColection: IListMountPointsProvider 
        {
            /// <summary>
            /// One grid row. The Column attributes pick which fields become visible columns, with
            /// their header, width and optional sorter or style delegate.
            /// </summary>
            public class Disk : BaseListActions
            {
                public class CSourceTypeIconDelegate : IOnModifyCellStyle
                {
                    /// <summary>
                    /// Maps a source type to an icon key. Types with no case here, such as Free,
                    /// fall through to an empty key.
                    /// </summary>
                    private string GetIconName(SourceType type)
                    {
                        switch (type)
                        {
                            case SourceType.Unknown:
                                return "diskdriveunknown";
                            case SourceType.Storage:
                                return "mount_storage";
                            case SourceType.Remote:
                                return "mount_agent_disk";
                            case SourceType.Plugin:
                                return "mount_image";
                            case SourceType.Local:
                                return "diskdrivefixed";
                            case SourceType.Network:
                                return "diskdriveremote";
                            case SourceType.CDROM:
                                return "diskdrivecdrom";
                            case SourceType.RAM:
                                return "diskdriveramdisk";
                            case SourceType.Removable:
                                return "diskdriveremovable";
                        }

                        return "";
                    }

                    /// <summary>
                    /// Sets the Mount Point cell's left image from the row's source type. For
                    /// example, a CDROM row looks up "diskdrivecdrom".
                    /// </summary>
                    public void OnModifyCellStyle(object obj, ModifyCellStyleEventArgs e)
                    {
                        Disk disk = obj as Disk;
                        e.Style.LeftImageIndex = ControlManager.IconsKeeper.GetIndex(GetIconName(disk.sourceType));
                    }
                }

                /// <summary>
                /// Lookup key in the collection table. It equals the letter mount point, or the
                /// decimal disk id for an unmapped disk.
                /// </summary>
                public string key;

                [ColumnAttribute("Mount Point", 50, typeof(StringSorting), typeof(CSourceTypeIconDelegate))]
                public string mountPoint;
                
                [ColumnAttribute("Source Type", 100)]
                public SourceType sourceType = SourceType.Free;
                
                [ColumnAttribute("Physical Disk", 150)]
                public string relatedPhysical = "";

                [ColumnAttribute("Plug-in Name", 50)]
                public string nameOfPlugin = "";
                
                public bool canProvideLog;
                
                /// <summary>
                /// -1 marks the row as not mounted; UpdateMountCount counts every row whose id
                /// differs from -1.
                /// </summary>
                public int diskId = -1;

                public DiskType diksType = DiskType.None;

                [ColumnAttribute("Total Space", 100, typeof(IntSorting))]
                public string totalSize = "";

                [ColumnAttribute("Free Space", 100, typeof(IntSorting))]
                public string freeSpace = "";

                [ColumnAttribute("Used Space", 100, typeof(IntSorting))]
                public string usedSpace = "";

                [ColumnAttribute("Description", 200)]
                public string desc = "";

                /// <summary>
                /// The mount point starts equal to the key. Unmapped rows later overwrite it with a
                /// placeholder text, but keep the id as their key.
                /// </summary>
                public Disk(List<IGUIAction> actions, string key, IGUIAction doubleClick)
                {
                    this.key = key;
                    this.mountPoint = key;
                    DoubleClick = doubleClick;
                    ContextMenuActions.AddRange(actions);
                }
            }

            /// <summary>
            /// Callback used by Foreach. The same params array is passed to every call, so callers
            /// can use it to return a result.
            /// </summary>
            public delegate void DiskCollectionForeachDelegate(Disk disk, params object[] par);

            // actions
            private List<IGUIAction> _actions;
            private IGUIAction _doubleClick;

            // mount sources
            private MountManager _remoteSourceManager;
            private CanProvideLogDelegate _canProvideLog;

            // storage fields
            private int _mountedDiskCount;
            private Object _syncRoot = new Object();
            /// <summary>
            /// Mount point or disk-id key to Disk. It always starts with 26 lettered entries.
            /// </summary>
            private Hashtable list = new Hashtable();
            /// <summary>
            /// Disk ids (as strings) that currently have a row only under their id key, because
            /// they were reported without a drive letter.
            /// </summary>
            private Hashtable unknownPhysicalDisk = new Hashtable();

            /// <summary>
            /// Pre-creates one row for every letter, so that FoundSystemDisk and FoundMountedDrive
            /// can find any lettered drive by key.
            /// </summary>
            public DiskColection(List<IGUIAction> actions, IGUIAction doubleClick, CanProvideLogDelegate canProvideLog, MountManager remoteSourceManager)
            {
                _canProvideLog = canProvideLog;
                _remoteSourceManager = remoteSourceManager;

                _actions = actions;
                _doubleClick = doubleClick;

                // Builds keys "A:" through "Z:", 26 rows in all.
                for (char symbol = 'A'; symbol <= 'Z'; symbol++)
                {
                    string mountPoint = symbol.ToString() + ":";
                    list.Add(mountPoint, new Disk(actions, mountPoint, doubleClick));
                }
            }

            #region IListMountPointsProvider Members
            public Hashtable ListMountPoints
            {
                get { return list; }
            }
            #endregion

            // ----------------------------------------------------------------
            // DiskColection members 
            // ----------------------------------------------------------------
            public void AssignDiskCollection(DiskColection diskCollection)
            {
                // Takes over the other collection's table by reference, under this instance's
                // lock, so Foreach and the Found methods switch to the new data in a single step.
                lock (_syncRoot)
                {
                    // The table, the unmapped disk ids, the mounted count and the actions are
                    // taken over.
                    list = diskCollection.list;
                    unknownPhysicalDisk = diskCollection.unknownPhysicalDisk;
                    _mountedDiskCount = diskCollection._mountedDiskCount;

                    _actions = diskCollection._actions;
                    _doubleClick = diskCollection._doubleClick;
                }
            }

            /// <summary>
            /// Runs the callback for each row while holding the lock. Other threads cannot change
            /// the table during the walk, and the visit order follows the Hashtable, not the drive
            /// letter.
            /// </summary>
            public void Foreach(DiskCollectionForeachDelegate delegateForeach, params object[] par)
            {
                lock (_syncRoot)
                {
                    foreach (Disk disk in list.Values)
                    {
                        delegateForeach(disk, par);
                    }
                }
            }

            /// <summary>
            /// Records a drive reported by the system. An unknown mount point is logged and
            /// ignored, and it does not change the mounted count.
            /// </summary>
            public void FoundSystemDisk(String mountPoint, string relatedPhysical, SourceType type, long totalBytes, long freeBytes)
            {
                lock (_syncRoot)
                {
                    Disk disk = list[mountPoint] as Disk;
                    if (null == disk)
                    {
                        LogManager.GetLogger(this.GetType().Name).Error("Invalid system disk");
                        return;
                    }

                    // An empty physical name leaves any earlier value in place, but still marks
                    // the row Logical below.
                    if (relatedPhysical.Length > 0) 
                        disk.relatedPhysical = relatedPhysical;

                    disk.diksType = (relatedPhysical.Length == 0) ? DiskType.Logical : DiskType.Physical;
                    disk.sourceType = type;

                    // With no decimals, "N" gives grouped whole numbers. For example, total
                    // 1000000 and free 250000 become "1,000,000", "250,000" and used "750,000".
                    var format = new System.Globalization.NumberFormatInfo();
                    format.NumberDecimalDigits = 0;

                    // A zero total leaves all three size strings unchanged, empty on a fresh row.
                    if (totalBytes != 0)
                    {
                        disk.totalSize = totalBytes.ToString("N", format);
                        disk.freeSpace = freeBytes.ToString("N", format);
                        long usedBytes = totalBytes - freeBytes;
                        disk.usedSpace = usedBytes.ToString("N", format);
                    }
                }
            }

            /// <summary>
            /// Only Remote sources have their description rewritten by the mount manager; every
            /// other type keeps the raw text.
            /// </summary>
            private string PrepareDescription(SourceType sourceType, string desc)
            {
                if (sourceType == SourceType.Remote)
                    return _remoteSourceManager.PrepareDescription(desc);

                return desc;
            }

            /// <summary>
            /// Records a mounted disk. A drive reported without a letter gets its own row keyed by
            /// its disk id. When the same id later arrives with a letter, that id row is dropped.
            /// The mounted count is recounted at the end.
            /// </summary>
            public void FoundMountedDrive(String mountPoint, int diskId, 
                DiskType diksType, 
                SourceType sourceType,
                String relatedPhysical, 
                String desc,
                long totalBytes, 
                long freeBytes, string pluginInfo)
            {

                lock (_syncRoot)
                {
                    Disk disk = null;
                    // " :" is the mount point that marks a disk with no drive letter.
                    if (mountPoint == " :")
                    {
                        String key = diskId.ToString();

                        // Hashtable.Add throws if the id is already present, so reporting the same
                        // unmapped id twice without a removal in between raises an exception.
                        unknownPhysicalDisk.Add(key, diskId);
                        list.Add(key, new Disk(_actions, key, _doubleClick));

                        disk = list[key] as Disk;
                        disk.mountPoint = "<NOT MAPPED>";
                    }
                    else
                    {
                        // Once the disk has a letter, its temporary id row is removed, so it does
                        // not appear twice or count twice.
                        disk = list[mountPoint] as Disk;

                        String key = diskId.ToString();
                        if (unknownPhysicalDisk.Contains(key))
                        {
                            unknownPhysicalDisk.Remove(key);
                            list.Remove(key);
                        }
                    }

                    disk.diskId = diskId;
                    disk.diksType = diksType;
                    disk.sourceType = sourceType;
                    disk.desc = PrepareDescription(sourceType, desc);
                    // Asks the delegate given at construction whether this id can supply a log.
                    disk.canProvideLog = _canProvideLog(diskId);
                    disk.nameOfPlugin = pluginInfo;

                    if (relatedPhysical.Length > 0)
                        disk.relatedPhysical = relatedPhysical;

                    var format = new System.Globalization.NumberFormatInfo();
                    format.NumberDecimalDigits = 0;

                    if (totalBytes != 0)
                    {
                        disk.totalSize = totalBytes.ToString("N", format);
                        disk.freeSpace = freeBytes.ToString("N", format);
                        long usedBytes = totalBytes - freeBytes;
                        disk.usedSpace = usedBytes.ToString("N", format);
                    }

                    // Recounts from scratch so the count stays correct after rows have been added
                    // or removed.
                    UpdateMountCount();
                }
            }

            /// <summary>
            /// Caller must hold _syncRoot. Unmapped id rows count as mounted as well, because their
            /// id is not -1.
            /// </summary>
            private void UpdateMountCount()
            {
                _mountedDiskCount = 0;

                foreach (Disk disk in list.Values)
                {
                    if (disk.diskId != -1)
                        _mountedDiskCount++;
                }
            }

            public int MountedDiskCount 
            {
                get
                {
                    lock (_syncRoot)
                    {
                        return _mountedDiskCount;
                    }
                }
            }

            /// <summary>
            /// Clears a row's mount data but keeps the row, so the letter stays listed as free.
            /// Unknown keys are ignored.
            /// </summary>
            public void Remove(String mountpoint)
            {
                lock (_syncRoot)
                {
                    Disk disk = list[mountpoint] as Disk;
                    if (null == disk)
                        return;

                    // clear visual fields for mount storage and mount image 
                    disk.diskId = -1;
                    // Cleared rows become Logical, not None as on a fresh row.
                    disk.diksType = DiskType.Logical;
                    disk.sourceType = SourceType.Free;
                    disk.desc = "";
                    disk.relatedPhysical = "";
                    disk.canProvideLog = false;
                    disk.totalSize = "";
                    disk.freeSpace = "";
                    disk.usedSpace = "";
                    disk.nameOfPlugin = "";

                    UpdateMountCount();
                }
            }
        }

        // count of mounted disks always updates after 'RefreshCollection' invoke
        public delegate void DiskColectionDeleage(DiskColection col);
        /// <summary>
        /// Asks whether the disk with this id can provide a log.
        /// </summary>
        public delegate bool CanProvideLogDelegate(int diskId);

        private bool wasCanceled;

        private CreateForensicStorageAction _actionCreateForensicContainer = null;
        private DiskColection _diskCollection;
        /// <summary>
        /// Combined RefreshCollection subscribers, changed only through the CompareExchange loops
        /// below.
        /// </summary>
        private DiskColectionDeleage _refreshCollection = null;

        private MountImageStorageAction _mountStorageAction = null;
        private MountManager _mountManager;
        private String _appIcon;
        private IMainContainer _mainContainer;
        private Object sync = new Object();

        public CCalculatorButtonAction m_CalculatorButtonAction;

        private OpenViewActions viewAction;
        private String _productName;

        private static ILog log = null;

        /// <summary>
        /// Reads the live collection's count, which is last set by a refresh or a single add or
        /// remove.
        /// </summary>
        public int MountedDiskCount
        {
            get
            {
                return _diskCollection.MountedDiskCount;
            }
        }

        public Hashtable ListMountPoints
        {
            get
            {
                return _diskCollection.ListMountPoints;
            }
        }

        /// <summary>
        /// Setting this copies the flag to every storage action in both lists, so one cancel
        /// reaches every pending storage operation.
        /// </summary>
        public bool Canceled
        {
            get
            {
                return wasCanceled;
            }

            set
            {
                wasCanceled = value;
                foreach (IGUIAction action in _actions)
                {
                    if (action is BaseStorageAction)
                        (action as BaseStorageAction).Canceled = value;
                }

                foreach (IGUIAction action in _toolbarActions)
                {
                    if (action is BaseStorageAction)
                        (action as BaseStorageAction).Canceled = value;
                }
            }
        }

        private delegate void GetDiskCollectionDelegate(object sender, DiskColectionDeleage del);
        /// <summary>
        /// Off the UI thread, this re-queues itself with BeginInvoke and returns at once. On the UI
        /// thread, it runs UpdateDrivesInfo behind a wait form.
        /// </summary>
        private void GetDiskCollection(object sender, DiskColectionDeleage del)
        {
            if (_mainContainer.MainForm.InvokeRequired)
            {
                _mainContainer.MainForm.BeginInvoke(new GetDiskCollectionDelegate(GetDiskCollection), new object[] { sender, del });
                return;
            }

            WaitFormHelper.Wait(_mainContainer.MainForm,
                new DescriptionForm(_appIcon, "Reading Disk State..."),
                new ThreadFuncDelegate2<object, DiskColectionDeleage>(UpdateDrivesInfo), sender, del);
        }

        /// <summary>
        /// Fills a new collection from the mount manager, then copies it into _diskCollection
        /// inside finally. If a query throws, the partly filled result is still assigned and the
        /// callback still runs before the exception continues.
        /// </summary>
        private void UpdateDrivesInfo(object sender, DiskColectionDeleage del)
        {
            // Built from the current _actions, so rows made by a refresh carry the full
            // context-menu list.
            DiskColection diskCollection = new DiskColection(_actions, _doubleClick, new CanProvideLogDelegate(this._mountManager.CanProvideLog), _mountManager);

            try
            {
                // The sync lock keeps two refreshes from running the pair of queries at the same
                // time. System disks go first, so mounted-disk data written next overrides their
                // source type and sizes.
                lock (sync)
                {
                    _mountManager.QuerySystemDisk(diskCollection.FoundSystemDisk);
                    _mountManager.QueryMountedDisk(diskCollection.FoundMountedDrive);
                }
            }
            finally
            {
                _diskCollection.AssignDiskCollection(diskCollection);

                if (del != null)
                    del(_diskCollection);
            }
        }

        /// <summary>
        /// Handles a single disk mounted between refreshes. Errors go to the error observer instead
        /// of reaching the mount manager.
        /// </summary>
        private void _mountManager_AddDisk(string mountpoint, int devId, DiskType diskType, SourceType sourceType, 
            string relatedDisk, string description, long totalByres, long freeBytes, string pluginInfo)
        {
            try
            {
                _diskCollection.FoundMountedDrive(mountpoint, devId, diskType, sourceType, relatedDisk, description, totalByres, freeBytes, pluginInfo);
                DiskColectionRefreshDeleage(_diskCollection);
            }
            catch (Exception err)
            {
                ControlManager.ErrorObserver.OnError(err);
            }
        }

        /// <summary>
        /// Handles a single unmount by clearing that letter's row, then notifies subscribers.
        /// </summary>
        private void _mountManager_DeleteDisk(string mountpoint)
        {
            try
            {
                _diskCollection.Remove(mountpoint);
                DiskColectionRefreshDeleage(_diskCollection);
            }
            catch (Exception err)
            {
                ControlManager.ErrorObserver.OnError(err);
            }
        }

        /// <summary>
        /// Subscribers are notified with the refreshed collection once the queries finish. Errors
        /// thrown while starting the refresh go to the error observer.
        /// </summary>
        public void Refresh()
        {
            try
            {
                GetDiskCollection(this, DiskColectionRefreshDeleage);
            }
            catch (Exception err)
            {
                ControlManager.ErrorObserver.OnError(err);
            }
        }

        /// <summary>
        /// Lock-free subscribe and unsubscribe. If another thread changes the field between the
        /// read and the swap, CompareExchange returns the newer value and the loop retries with it.
        /// </summary>
        public event DiskColectionDeleage RefreshCollection
        {
            add
            {
                DiskColectionDeleage async, comparand;
                async = _refreshCollection;
                do
                {
                    comparand = async;
                    DiskColectionDeleage newAsync = (DiskColectionDeleage)System.Delegate.Combine(comparand, value);
                    async = System.Threading.Interlocked.CompareExchange<DiskColectionDeleage>(ref _refreshCollection, newAsync, comparand);
                } while (async != comparand);
            }
            remove
            {
                DiskColectionDeleage async, comparand;
                async = _refreshCollection;
                do
                {
                    comparand = async;
                    DiskColectionDeleage newAsync = (DiskColectionDeleage)System.Delegate.Remove(comparand, value);
                    async = System.Threading.Interlocked.CompareExchange<DiskColectionDeleage>(ref _refreshCollection, newAsync, comparand);
                } while (async != comparand);
            }
        }

        /// <summary>
        /// Checking the field and then calling it reads it twice, so a removal on another thread
        /// between the two reads can leave it null at the call.
        /// </summary>
        private void DiskColectionRefreshDeleage(DiskColection col)
        {
            if (_refreshCollection != null)
                _refreshCollection(col);
        }

        private bool CanProvideLog(int diskId)
        {
            return _mountManager.CanProvideLog(diskId);
        }

        public List<IGUIAction> Actions
        {
            get { return _actions; }
        }

        public List<IGUIAction> ToolBarActions
        {
            get { return _toolbarActions; }
        }

        /// <summary>
        /// Initialised before the constructor body runs, so the collection and the actions it
        /// creates get these same list instances.
        /// </summary>
        private List<IGUIAction> _actions = new List<IGUIAction>();
        private List<IGUIAction> _toolbarActions = new List<IGUIAction>();
        /// <summary>
        /// Always added to _actions. It reads and writes the registry directly, so its state does
        /// not depend on any constructor argument.
        /// </summary>
        public IGUIAction AutoMountButtonAction = new CAutoMountButtonAction();
        /// <summary>
        /// Double-click dispatcher shared by every row. The constructor registers the image-mount
        /// action, when enabled, and the explorer action on it.
        /// </summary>
        private ContainerAction _doubleClick = new ContainerAction();

        /// <summary>
        /// Bit flags tested against viewState. For example, 0x0005 enables Plugin and StorageCreate
        /// but not Remote.
        /// </summary>
        public static int StorageCreate = 0x0001;
        public static int Remote = 0x0002;
        public static int Plugin = 0x0004;

        /// <summary>
        /// Wires mount manager events, then fills the context-menu list and the toolbar list. The
        /// two lists differ: column, grid, calculator, autorun and refresh items are added to the
        /// menu list only.
        /// </summary>
        public MountControler(String appIcon, IMainContainer mainContainer, MountManager mountManager, 
            int viewState, bool autorunEnabled, bool fShowOpenView, 
            bool useF5, bool useCalculateMd5, string productName, bool isRunAsAdmin)
        {
            _mountManager = mountManager;
            _productName = productName;

            _appIcon = appIcon;
            _mainContainer = mainContainer;
            // Created while _actions is still empty; its rows are replaced by the Refresh at the
            // end of the constructor.
            _diskCollection = new DiskColection(_actions, _doubleClick, new CanProvideLogDelegate(this._mountManager.CanProvideLog), _mountManager);
            m_CalculatorButtonAction = new CCalculatorButtonAction(mountManager, mainContainer, appIcon);
            // A true value opens the MD5 calculator right away, through the toggle's setter.
            m_CalculatorButtonAction.EnableCalculator = useCalculateMd5;

            // Ties unsubscribing from the manager to the container's handle being destroyed.
            _mainContainer.HandleDestroyed += new EventHandler(MainContainer_Destroyed);

            _mountManager.AddDisk += new FoundMountedDriveDelegate(_mountManager_AddDisk);
            _mountManager.RefreshDisk += new InternalRefreshMountedDiskDelegate(Refresh);
            _mountManager.DeleteDisk += new InternalDeleteMountedDiskDelegate(_mountManager_DeleteDisk);
            _mountManager.CanUseWritableModeCheck += new CanUseWritableModeDelegate(_mountManager_CanUseWritableModeCheck);

            log = LogManager.GetLogger(typeof(MountControler).Name);

            viewAction = new OpenViewActions(this, _appIcon, _mainContainer, fShowOpenView, mountManager);

            _actions.Add(new OnColumnsAction(mainContainer, "columns"));
            _actions.Add(new ColumnGroupingAction(mainContainer));
            _actions.Add(new FitGridAction(mainContainer));
            _actions.Add(new SplitGUIAction(""));

            // The view action goes into both lists, each followed by its own separator.
            if (fShowOpenView)
            {
                _actions.Add(viewAction);
                _toolbarActions.Add(viewAction);
                _actions.Add(new SplitGUIAction(""));
                _toolbarActions.Add(new SplitGUIAction(""));
            }

            // The image-mount action is shared by both lists and registered for double-click.
            // ShowMountFile needs it and does nothing when this flag is off.
            if ((viewState & Plugin) != 0)
            {
                _mountStorageAction = new MountImageStorageAction(_appIcon, _mountManager,
                    _mainContainer, this);

                // Registered before the explorer action, so the dispatcher receives the two
                // actions in that order.
                _doubleClick.Register(_mountStorageAction);
                _actions.Add(_mountStorageAction);
                _toolbarActions.Add(_mountStorageAction);
            }

            if ((viewState & Remote) != 0)
            {
                _actions.Add(new MountRemoteStorageAction(_appIcon, _mountManager,
                    _mainContainer));
                _toolbarActions.Add(new MountRemoteStorageAction(_appIcon, _mountManager,
                    _mainContainer));
            }

            if ((viewState & StorageCreate) != 0)
            {
                _actionCreateForensicContainer = new CreateForensicStorageAction(_appIcon, _mountManager, _mainContainer, isRunAsAdmin);
                _actions.Add(_actionCreateForensicContainer);
                _toolbarActions.Add(_actionCreateForensicContainer);
            }


            _actions.Add(new SplitGUIAction(""));
            _actions.Add(new UnmountAction(_appIcon, _mountManager, _mainContainer));
            _actions.Add(new UnmountAllAction(_appIcon, _mountManager, _mainContainer, this));

            _toolbarActions.Add(new SplitGUIAction(""));
            _toolbarActions.Add(new UnmountAction(_appIcon, _mountManager, _mainContainer));
            _toolbarActions.Add(new UnmountAllAction(_appIcon, _mountManager, _mainContainer, this));

            // +++ Filesystem actions 
            _actions.Add(new SplitGUIAction("File"));
            _toolbarActions.Add(new SplitGUIAction("File"));

            if ((viewState & Plugin) != 0)
            {
                _actions.Add(new ReadForensicStorageAction(_appIcon, _mountManager, _mainContainer));
                _toolbarActions.Add(new ReadForensicStorageAction(_appIcon, _mountManager, _mainContainer));
            }

            ExplorerToAction actionExplorerTo = new ExplorerToAction(_appIcon, _mountManager, _mainContainer);
            _actions.Add(actionExplorerTo);
            _toolbarActions.Add(actionExplorerTo);
            _doubleClick.Register(actionExplorerTo);

            // +++ Various actions 
            _actions.Add(new SplitGUIAction(""));
            _actions.Add(m_CalculatorButtonAction);

            _actions.Add(AutoMountButtonAction);

            _actions.Add(new SplitGUIAction(""));
            // F5 becomes the refresh shortcut only when useF5 is set.
            _actions.Add(new RefreshAction(appIcon, this, _mainContainer, viewAction, (useF5 ? Keys.F5 : Keys.None)));

            // Runs last, after both lists are complete, so the first disk table gets the final
            // action set.
            Refresh();
        }

        /// <summary>
        /// Forwards subscriptions to the create-storage action. Without the StorageCreate flag,
        /// that action does not exist and subscriptions are silently dropped.
        /// </summary>
        public event ForensicStorageCreateDelegate ForensicStorageCreateEvent
        {
            add 
            {
                if (_actionCreateForensicContainer != null)
                    _actionCreateForensicContainer.ForensicStorageCreateEvent += value;
            }
            remove
            {
                if (_actionCreateForensicContainer != null)
                    _actionCreateForensicContainer.ForensicStorageCreateEvent -= value;
            }
        }

        /// <summary>
        /// Invoke blocks the calling thread until the UI answers, so the mount manager gets the
        /// user's choice as its return value.
        /// </summary>
        private bool _mountManager_CanUseWritableModeCheck(bool isWriteAccess)
        {
            if (_mainContainer.MainForm.InvokeRequired)
                return (bool)(_mainContainer.MainForm.Invoke(new CanUseWritableModeDelegate(_mountManager_CanUseWritableModeCheck), isWriteAccess));
           
            // prepare required information
            if (isWriteAccess)
                return (DialogResult.Yes == MessageBox.Show(_mainContainer.MainForm, 
                    string.Format(ControlManager.LanguageManager.GetMessage("AskMountStorageWritable"), _productName), 
                    ControlManager.LanguageManager.GetHeader("question"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button2));
            else
            {
                // Read-only locations only show a warning, and the result is always false.
                MessageBox.Show(_mainContainer.MainForm, 
                    ControlManager.LanguageManager.GetMessage("FSLocatedInWriteProtectedLocation"),
                    ControlManager.LanguageManager.GetHeader("warning"),
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning);

                return false;
            }
        }

        /// <summary>
        /// Removes the three mount manager handlers added in the constructor.
        /// </summary>
        private void MainContainer_Destroyed(object sender, EventArgs e)
        {
           _mainContainer.MainForm.FormClosing-=new FormClosingEventHandler(MainContainer_Destroyed);
           _mountManager.AddDisk -=new FoundMountedDriveDelegate(_mountManager_AddDisk);
           _mountManager.RefreshDisk -=new InternalRefreshMountedDiskDelegate(Refresh);
           _mountManager.DeleteDisk -=new InternalDeleteMountedDiskDelegate(_mountManager_DeleteDisk);
        }

        public void OpenView()
        {
            viewAction.Do(this);
        }

        /// <summary>
        /// Foreach callback that stores the first Free row it meets in par[0]; once a row is
        /// stored, later calls do nothing. The first row follows the table's enumeration order, not
        /// the drive letter.
        /// </summary>
        public void DiskCollectionDel(DiskColection.Disk disk, params object[] par)
        {
            DiskColection.Disk retval = (DiskColection.Disk)par[0];

            if (retval != null)
                return;

            if (disk.sourceType == SourceType.Free)
                par[0] = disk;
        }

        /// <summary>
        /// Mounts an image file at a free letter chosen by DiskCollectionDel. It does nothing when
        /// the path is null, no row is Free, or the image-mount action was not created.
        /// </summary>
        public void ShowMountFile(string pathOfImage)
        {
            if (pathOfImage == null)
                return;

            // A one-slot array carries the found row out of Foreach, because the callback cannot
            // return a value.
            object[] par = new object[] { null };
            _diskCollection.Foreach(DiskCollectionDel, par);
            DiskColection.Disk disk = par[0] as DiskColection.Disk;

            if (disk != null && _mountStorageAction != null)
                _mountStorageAction.Do(this, disk.mountPoint, pathOfImage);
        }
    }
}
