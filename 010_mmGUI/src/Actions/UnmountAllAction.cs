/*
 * Unmounts all disks through the mount manager, not just the selected ones. It is enabled only
 * when the controller counts at least one mounted disk and the base selection rule holds. If the
 * normal UnmountAll fails in any way, the user is prompted, and on Yes the forced variant runs.
 */
using System;
using dorlafen.Controls.Forms;

using System.Windows.Forms;
using dorlafen.Controls.Actions;
using dorlafen.Controls;

namespace mm.GUI.Actions
{
    public class UnmountAllAction : BaseStorageAction
    {
        IMountManager _mountManager;
        MountControler _controler;

        public UnmountAllAction(string appIconName, IMountManager mountManager, 
            IMainContainer mainContainer, MountControler controler) : 
            base("Unmount All", "unmountdisk_all", "File", mainContainer, mountManager, appIconName)
        {
            this._controler = controler;
            this._mountManager = mountManager;
        }

        protected override bool IsEnable()
        {
            // The disk count is checked first, so the selection is not inspected when nothing is
            // mounted.
            if (_controler.MountedDiskCount == 0) return false;
            return base.IsEnable();
        }

        public override void Do(object obj)
        {
            try
            {
                // Runs UnmountAll through the wait helper, with a description form.
                dorlafen.Controls.WaitFormHelper.Wait(_mainContainer.MainForm,
                    new dorlafen.Controls.Forms.DescriptionForm(_appIconName, "Disks unmounting is in progress"),
                    _mountManager.UnmountAll);
            }
            catch (Exception)
            {
                // Any exception is taken to mean some disk is in use. Answering No leaves things
                // as the failed attempt left them.
                if (MessageBox.Show(this._mainContainer.MainForm, "One or more local disks are currently in use. Do you really want to unmount all disks?",
                "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    dorlafen.Controls.WaitFormHelper.Wait(_mainContainer.MainForm,
                        new dorlafen.Controls.Forms.DescriptionForm(_appIconName, "All disk forced unmounting in progress"),
                        _mountManager.UnmountAlAnyway);
                }
            }
        }
    }
}
