/*
 * Forces the unmount of all disks after a Yes/No warning whose default button is No. The enable
 * rules match UnmountAllAction: at least one mounted disk and a selection whose first item is a
 * Disk.
 */
using dorlafen.Controls.Forms;

using System.Windows.Forms;
using dorlafen.Controls.Actions;
using dorlafen.Controls;


namespace mm.GUI.Actions
{
    public class UnmountAllActionForce : BaseStorageAction
    {
        IMountManager _mountManager;
        MountControler _controler;

        protected override bool IsEnable()
        {
            if (_controler.MountedDiskCount == 0) return false;
            return base.IsEnable();
        }

        public UnmountAllActionForce(
            string appIconName, 
            IMountManager mountManager, 
            IMainContainer mainContainer, MountControler controler) : 
            base("Unmount All Forced", "unmountdisk_all", "File", mainContainer, mountManager, appIconName)
        {
            this._mountManager = mountManager;
            this._controler = controler;
        }

        public override void Do(object obj)
        {

            // Button2 makes No the default button, so pressing Enter cancels the operation.
            if (DialogResult.No == MessageBox.Show(_mainContainer.MainForm, "Volume may be used. Force unmount?",
                "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
                return;
            // Unlike UnmountAllAction, there is no exception handling around this call.
            dorlafen.Controls.WaitFormHelper.Wait(_mainContainer.MainForm,
                new dorlafen.Controls.Forms.DescriptionForm(_appIconName, "All disk forced unmounting in progress"),
                _mountManager.UnmountAlAnyway);
        }
    }
}
