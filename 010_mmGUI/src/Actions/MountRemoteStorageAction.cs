/*
 * Mount action for remote sources. It is enabled only when the driver is present, the registration
 * is Full, a source is available and one free slot is selected. Running it shows the disc mount
 * dialog for that slot, and the manager's HasSourceChanged event re-raises the enable state.
 */
using dorlafen.Controls.Forms;

namespace mm.GUI.Actions
{
    /// <summary>
    /// Mounting action for remote storage
    /// </summary>
    class MountRemoteStorageAction : BaseMountStorageAction
    {
        private IRemoteMountManager _remoteMountManager;

        protected override bool IsEnable()
        {
            if (!_remoteMountManager.MountDriverIsPresent) return false;
            // Any registration other than Full disables the action.
            if (_remoteMountManager.RegisterType != RegisterType.Full) return false;
            if (!_remoteMountManager.HasSource) return false;
            return base.IsEnable();
        }

        public MountRemoteStorageAction(string appIconName, IRemoteMountManager remoteMountManager, 
            IMainContainer mainContainer) :
            base("Mount Disk...", "mount_agent_disk", 
            "File", mainContainer, remoteMountManager, appIconName)
        {
            _remoteMountManager = remoteMountManager;
            // Needed because HasSource can change without any selection or disk event to trigger a
            // re-check.
            _remoteMountManager.HasSourceChanged += 
                new System.EventHandler(_remoteMountManager_HasSourceChanged);

        }

        void _remoteMountManager_HasSourceChanged(object sender, System.EventArgs e)
        {
            this.OnEnableChanged();
        }

        public override void Do(object obj)
        {
            // Shown modally with the main form as owner; the call returns when the dialog closes.
            DiscMountForm discMountForm = new DiscMountForm(this[0].mountPoint, _remoteMountManager, _appIconName);
            discMountForm.ShowDialog(this._mainContainer.MainForm);
        }
    }
}
