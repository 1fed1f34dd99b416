/*
 * Mount-style action that raises ForensicStorageCreateEvent with the mount point of the selected
 * slot. It is enabled when the mount driver is present, the process runs as admin, and exactly one
 * free slot is selected. Creating the storage is left to the event's subscriber.
 */
using dorlafen.Controls.Utils;
using dorlafen.Controls.Actions;
using dorlafen.Controls.Forms;


namespace mm.GUI.Actions
{
    public class CreateForensicStorageAction : BaseMountStorageAction
    {
        bool _isRunAsAdmin = true;

        public event ForensicStorageCreateDelegate ForensicStorageCreateEvent;

        public CreateForensicStorageAction(
            string appIconName, 
            IForensicStorageManager forensicStorageManager, 
            IMainContainer mainContainer, bool isRunAsAdmin
            ) : 
            base("Create Forensic Storage...", 
                "create_storage", 
                "File", 
                mainContainer, 
                forensicStorageManager, 
                appIconName)
        {
            this._appIconName = appIconName;
            this._forensicStorageManager = forensicStorageManager;
            this._mainContainer = mainContainer;
            this._mainContainer.SelectedItemChanged += new SelectedItemChangedHandler(_mainContainer_SelectedItemChanged);
            this._isRunAsAdmin = isRunAsAdmin;
        }

        protected override bool IsEnable()
        {
            // The driver and admin checks come first; if either fails, the selection is never
            // examined.
            if ((!_forensicStorageManager.MountDriverIsPresent) || (!_isRunAsAdmin)) return false;
            return base.IsEnable();
        }

        public override void Do(object obj)
        {
            // Nothing happens without a subscriber. Reading this[0] relies on IsEnable having
            // required exactly one selected Disk.
            if (ForensicStorageCreateEvent != null) ForensicStorageCreateEvent(this[0].mountPoint);
        }

        private IForensicStorageManager _forensicStorageManager;
    }
}
