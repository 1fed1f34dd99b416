/*
 * Opens the folder of one selected mounted disk through the shell, while a wait form is shown.
 */
using System.Windows.Forms;
using dorlafen.Controls.Forms;

namespace mm.GUI.Actions
{
    class ExplorerToAction : mm.GUI.Actions.BaseStorageAction
    {
        public ExplorerToAction(string appIconName,
            IMountManager mountManager, IMainContainer mainContainer)
            : base("Explore To...", "folder", "View",
                mainContainer, mountManager, appIconName)
        {
        }

        protected override bool IsEnable()
        {
            if (!base.IsEnable()) return false;
            if (Length != 1) return false;
            // Free and Empty slots have nothing to browse. A mount point made of a space followed
            // by a colon also disables the action.
            if (this[0].sourceType == SourceType.Free || this[0].sourceType == SourceType.Empty) return false;
            return this[0].mountPoint != " :";
        }

        public override void Do(object obj)
        {
            // A backslash is appended so that "E:" becomes "E:\", the drive root, before the path
            // reaches Open through the wait helper.
            dorlafen.Controls.WaitFormHelper.Wait(_mainContainer.MainForm,
                new DescriptionForm(_appIconName, "Opening..."), Open, this[0].mountPoint + "\\");
        }

        private void Open(string path)
        {
            // Process.Start hands the path to the shell, which opens it as a folder window.
            System.Diagnostics.Process.Start(path);
        }
    }
}
