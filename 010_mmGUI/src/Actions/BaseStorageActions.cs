/*
 * Base classes for actions that work on the disks selected in the main container.
 * BaseStorageAction reads the container's SelectedItem as an object array on every query, so
 * Length, the indexer and IsEnable always reflect the current selection, and subclasses narrow
 * IsEnable by chaining to it. The constructor subscribes to selection changes and to the mount
 * manager's add, delete and refresh events, and each of these only re-raises the enable state. The
 * handlers are removed when the main form closes, unless Canceled is set. The unmount base accepts
 * storage, plugin and remote disks, while the mount base accepts exactly one free slot.
 */
using System;
using dorlafen.Controls.Actions;
using dorlafen.Controls.Forms;
using System.Windows.Forms;
using dorlafen.Controls;

namespace mm.GUI.Actions
{
    public abstract class BaseStorageAction : BaseGUIAction
    {
        private delegate void EmptyDelegate();
        /// <summary>
        /// When true at FormClosing, the subscriptions are kept. The handler resets it to false
        /// afterwards, so one setting covers a single closing attempt.
        /// </summary>
        private bool wasCanceled = false;
        protected string _appIconName;
        protected IMainContainer _mainContainer;
        private IMountManager _mountManager;

        public BaseStorageAction(string name, string iconName, string groupName, 
            IMainContainer mainContainer, IMountManager mountManager, string appIconName) : 
            base(name, iconName, groupName)
        {
            this._appIconName              = appIconName;
            this._mainContainer            = mainContainer;
            this._mountManager             = mountManager;

            // FormClosing and FormClosed are hooked so that the subscriptions made here can be
            // removed when the main form goes away.
            _mainContainer.MainForm.FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            _mainContainer.MainForm.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
            _mainContainer.SelectedItemChanged += new SelectedItemChangedHandler(_mainContainer_SelectedItemChanged);
            // All three mount manager handlers only re-query the enable state, each through Invoke
            // on the main form.
            mountManager.AddDisk += new FoundMountedDriveDelegate(_mountManager_AddDisk);
            mountManager.DeleteDisk += new InternalDeleteMountedDiskDelegate(_mountManager_DeleteDisk);
            mountManager.RefreshDisk += new InternalRefreshMountedDiskDelegate(_mountManager_RefreshDisk);
        }

        public bool Canceled
        {
            get { return wasCanceled; }
            set { wasCanceled = value; }
        }

        protected override bool IsEnable()
        {
            // Enabled only when the selection is a non-empty object[] whose first element is a
            // Disk. Later elements are not checked here, which is left to the subclasses.
            Object[] iitems = _mainContainer.SelectedItem as Object[];
            if (iitems == null) return false;
            if (iitems.Length == 0) return false;
            return iitems[0] is MountControler.DiskColection.Disk;
        }

        /// <summary>
        /// Number of selected items, or 0 when the selection is not an object array.
        /// </summary>
        protected int Length
        {
            get 
            {
                Object[] iitems = _mainContainer.SelectedItem as Object[];
                if (iitems == null) return 0;
                return iitems.Length;
            }
        }

        /// <summary>
        /// Returns the Disk at index from the current selection. It returns null when the selection
        /// is not an object array or the item is not a Disk; for example, a selection {diskA, "x"}
        /// gives this[1] == null.
        /// </summary>
        protected MountControler.DiskColection.Disk this[int index]
        {
            get
            {
                Object[] iitems = _mainContainer.SelectedItem as Object[];
                if (iitems == null) return null;
                if (iitems.Length < index) return null;
                return iitems[index] as MountControler.DiskColection.Disk;
            }
        }

        protected void _mainContainer_SelectedItemChanged(Object SelectedItem)
        {
            OnEnableChanged();
        }

        /// <summary>
        /// Invoke runs OnEnableChanged on the thread that owns the main form, so listeners can
        /// update controls whichever thread raised the event.
        /// </summary>
        private void _mountManager_RefreshDisk()
        {
            _mainContainer.MainForm.Invoke(new EmptyDelegate(OnEnableChanged));
        }

        private void _mountManager_DeleteDisk(string mountpoint)
        {
            _mainContainer.MainForm.Invoke(new EmptyDelegate(OnEnableChanged));
        }

        private void _mountManager_AddDisk(string mountPoint, int diskId, DiskType diskType, SourceType sourceType, string relatedPhysical, string desc, long totalBytes, long freeBytes, string pluginInfo)
        {
            _mainContainer.MainForm.Invoke(new EmptyDelegate(OnEnableChanged));
        }

        /// <summary>
        /// Unsubscribes from form closing, mount manager and selection events unless Canceled is
        /// set. Removing with new delegate instances works because delegates compare equal by
        /// target and method. FormClosed stays hooked so that its own handler removes it.
        /// </summary>
        void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Canceled)
            {
                _mainContainer.MainForm.FormClosing -= new FormClosingEventHandler(MainForm_FormClosing);
                _mountManager.AddDisk -= new FoundMountedDriveDelegate(_mountManager_AddDisk);
                _mountManager.DeleteDisk -= new InternalDeleteMountedDiskDelegate(_mountManager_DeleteDisk);
                _mountManager.RefreshDisk -= new InternalRefreshMountedDiskDelegate(_mountManager_RefreshDisk);
                _mainContainer.SelectedItemChanged -= new SelectedItemChangedHandler(_mainContainer_SelectedItemChanged);
            }
            Canceled = false;
        }

        /// <summary>
        /// Removes the last remaining subscription to the main form.
        /// </summary>
        void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _mainContainer.MainForm.FormClosed -= new FormClosedEventHandler(MainForm_FormClosed);
        }
    }

    /// <summary>
    /// Actions for unmounting the local disk
    /// </summary>
    public abstract class BaseUnMountStorageAction : BaseStorageAction
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="name">Action Name</param>
        /// <param name="iconName">Icon</param>
        /// <param name="groupName">Action's group</param>
        /// <param name="mainContainer"><see cref="IMainContainer"/></param>
        /// <param name="mountManager"><see cref="IMountManager"/></param>
        /// <param name="appIconName">Icon for action</param>
        public BaseUnMountStorageAction(
                string name, 
                string iconName, 
                string groupName, 
                IMainContainer mainContainer, 
                IMountManager mountManager, 
                string appIconName) : 
            base(name, iconName, groupName, mainContainer, mountManager, appIconName)
        {
        }
        /// <summary>
        /// Every selected item, not only the first, must be Storage, Plugin or Remote; a single
        /// disk of any other type disables the action.
        /// </summary>
        protected override bool IsEnable()
        {
            if (!base.IsEnable()) return false;
            for (int i = 0; i < this.Length; i++)
            {
                if (this[i].sourceType != SourceType.Storage &&
                    this[i].sourceType != SourceType.Plugin &&
                    this[i].sourceType != SourceType.Remote) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Actions for mounting the local disk
    /// </summary>
    public abstract class BaseMountStorageAction : BaseStorageAction
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="name">Action Name</param>
        /// <param name="iconName">Icon</param>
        /// <param name="groupName">Action's group</param>
        /// <param name="mainContainer"><see cref="IMainContainer"/></param>
        /// <param name="mountManager"><see cref="IMountManager"/></param>
        /// <param name="appIconName">Icon for action</param>
        public BaseMountStorageAction(
                string name, 
                string iconName, 
                string groupName, 
                IMainContainer mainContainer, 
                IMountManager mountManager, 
                string appIconName) : 
            base(name, iconName, groupName, mainContainer, mountManager, appIconName)
        {
        }

        /// <summary>
        /// Mounting needs exactly one selected Disk whose source type is Free, so a multi-selection
        /// disables it.
        /// </summary>
        protected override bool IsEnable()
        {
            if (!base.IsEnable()) return false;
            if (Length != 1) return false;
            return this[0].sourceType == SourceType.Free;
        }
    }
}
