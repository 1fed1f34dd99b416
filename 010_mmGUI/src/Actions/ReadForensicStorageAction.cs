/*
 * Shows the log of a forensic storage. It is enabled for exactly one selected disk whose source
 * type is Storage, and running it opens a modal log form for that disk's mount point.
 */
using dorlafen.Controls.Actions;
using dorlafen.Controls.Forms;

namespace mm.GUI.Actions
{
    class ReadForensicStorageAction : BaseStorageAction
    {
        protected override bool IsEnable()
        {
            if (!base.IsEnable()) return false;
            if (Length != 1) return false;
            // Unlike BaseMountStorageAction, this needs a disk that already holds storage, not a
            // free slot.
            return this[0].sourceType == SourceType.Storage;
        }

        public ReadForensicStorageAction(
            string appIconName, 
            IForensicStorageManager forensicStorageManager, 
            IMainContainer mainContainer) : base("Read Log...", "read_log", "View", 
                mainContainer, forensicStorageManager, appIconName)
        {
            _forensicStorageManager = forensicStorageManager;
        }

        private IForensicStorageManager _forensicStorageManager;

        public override void Do(object obj)
        {
            // Shown modally with the main form as owner.
            StorageLogForm storageLogForm = new StorageLogForm(this[0].mountPoint, 
                this._forensicStorageManager, this._appIconName);
            storageLogForm.ShowDialog(this._mainContainer.MainForm);
        }

    }
}
