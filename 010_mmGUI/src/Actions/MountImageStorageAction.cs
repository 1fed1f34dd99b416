using dorlafen.Controls.Actions;
using dorlafen.Controls.Forms;

namespace mm.GUI.Actions
{
    /// <summary>
    /// Opens the storage mount dialog for a single free disk slot.
    /// </summary>
    class MountImageStorageAction : BaseMountStorageAction
    {
        private MountManager _pluginMountManager;
        private MountControler _mountControler;

        protected override bool IsEnable()
        {
            if (!_pluginMountManager.MountDriverIsPresent) return false;
            // A RegisterType of 0 disables image mounting.
            if (_pluginMountManager.RegisterType == 0) return false;
            return base.IsEnable();
        }

        public MountImageStorageAction(string appIconName,
            MountManager pluginMountManager, IMainContainer mainContainer,
            MountControler mountControler)
            : base("Mount Storage...", "mount_image", "File",
                mainContainer, pluginMountManager, appIconName)
        {
            _mountControler = mountControler;
            _appIconName = appIconName;
            _pluginMountManager = pluginMountManager;
            _mainContainer = mainContainer;
            // This adds a second selection handler on top of the base one; it is never removed
            // when the form closes.
            _mainContainer.SelectedItemChanged += new SelectedItemChangedHandler(_mainContainer_SelectedItemChangedEx);
        }

        void _mainContainer_SelectedItemChangedEx(object SelectedItem)
        {
            OnEnableChanged();
        }

        /// <summary>
        /// Overload for callers that already know the target mount point and, optionally, a shell
        /// image path.
        /// </summary>
        public void Do(object obj, string diskMountPoint, string pathOfShellImage)
        {
            StrorageMountForm storageMountForm = new StrorageMountForm(diskMountPoint, this._pluginMountManager,
                _appIconName, _mountControler, pathOfShellImage);
           
            // NOTE: It is assumed that the current thread is STA model.
            // It's like this. We create a Form and calls form's ShowDialog in STA thread(green room thread) that we call "original thread".
            // Before the call of ShowDialog we create a form - the form is associated with the original thread. Some time later we call
            // ShowDialog and a new message loop was created to allow application to process messages - this is the second reason to add the
            // lock operator here.
            lock (_pluginMountManager.SyncObject)
            {
                // The manager's SyncObject stays locked for as long as the modal dialog is open.
                storageMountForm.ShowDialog(this._mainContainer.MainForm);
            }
        }

        public override void Do(object obj)
        {
            // Guards against an empty selection, which Do(object) can be called with even when the
            // action is disabled.
            if (Length == 0) return;
            Do(obj, this[0].mountPoint, null);
        }
    }
}
