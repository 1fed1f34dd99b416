/*
 * Unmounts each selected disk in turn while a wait form is shown. If an unmount call fails with
 * any exception, the user is asked whether to force it. On Yes, the forced unmount runs for that
 * disk, and the remaining disks are processed either way.
 */
using System;
using System.Collections.Generic;
using dorlafen.Controls.Forms;

using System.Windows.Forms;
using dorlafen.Controls.Actions;
using dorlafen.Controls;

namespace mm.GUI.Actions
{
    public class UnmountAction : BaseUnMountStorageAction
    {
        IMountManager _mountManager;

        public UnmountAction(string appIconName, IMountManager mountManager, 
            IMainContainer mainContainer) : 
            base("Unmount", "unmountdisk", "File", mainContainer, mountManager, appIconName)
        {
            _mountManager = mountManager;
        }

        public override void Do(object obj)
        {
            // Takes a snapshot of the selection first. The indexer re-reads the container on each
            // call, so copying keeps the set of disks fixed while unmounting runs.
            List<MountControler.DiskColection.Disk> lst = new List<MountControler.DiskColection.Disk>();
            for (int i = 0; i < this.Length; i++)
            {
                lst.Add(this[i]);
            }
            foreach (MountControler.DiskColection.Disk disk in lst)
            {
                try
                {
                    // mountPoint[0] is the first character, so "E:" is shown as "Disk E unmounting
                    // is in progress".
                    dorlafen.Controls.WaitFormHelper.Wait(_mainContainer.MainForm, 
                        new dorlafen.Controls.Forms.DescriptionForm(_appIconName, "Disk " + disk.mountPoint[0] + 
                        " unmounting is in progress"),
                        _mountManager.Unmount, disk.mountPoint, disk.diskId);
                }
                catch (Exception)
                {
                    // Any exception is taken to mean the disk is in use. Answering No skips this
                    // disk.
                    if (MessageBox.Show(this._mainContainer.MainForm, "This local disk in currently in use. Are you sure you want to unmount it?",
                    "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // A failure in the forced unmount is not caught here and ends the loop.
                        dorlafen.Controls.WaitFormHelper.Wait(_mainContainer.MainForm,
                            new dorlafen.Controls.Forms.DescriptionForm(_appIconName, "Disk forced unmounting " + disk.mountPoint + " in progress"),
                            _mountManager.UnmountAnyway, disk.mountPoint, disk.diskId);
                    }
                }
            }
        }
    }
}
