/*
 * Forces the unmount of all selected disks without asking. Each disk in a snapshot of the
 * selection is passed to UnmountAnyway behind its own wait form. The enable rules come from the
 * unmount base.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using dorlafen.Controls.Actions;
using dorlafen.Controls.Forms;
using dorlafen.Controls;


namespace mm.GUI.Actions
{
    public class UnmountActionForce : BaseUnMountStorageAction
    {
        IMountManager _mountManager;

        public UnmountActionForce(string appIconName, IMountManager mountManager, IMainContainer mainContainer)
            : base("Unmount Forced", "unmountdisk", "File", mainContainer, mountManager, appIconName)
        {
            _mountManager = mountManager;
        }

        public override void Do(object obj)
        {
            // The copy is taken first because the indexer reads the live selection on each call.
            List<MountControler.DiskColection.Disk> lst = new List<MountControler.DiskColection.Disk>();
            for (int i = 0; i < this.Length; i++)
            {
                lst.Add(this[i]);
            }
            foreach (MountControler.DiskColection.Disk disk in lst)
            {
                // There is no try/catch, so a failure on one disk stops the ones after it.
                dorlafen.Controls.WaitFormHelper.Wait(_mainContainer.MainForm,
                    new DescriptionForm(_appIconName, "Disk forced unmounting " + disk.mountPoint + " in progress"),
                    _mountManager.UnmountAnyway, disk.mountPoint, disk.diskId);
            }
        }
    }
}
