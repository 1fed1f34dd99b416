using System;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarExportPage
{
    ///<summary> Represent the Export Checked Files Command: the main window exports the checked items of the case. Enabled while the case holds checked exportable evidence, not in a trial.</summary>
    public class ExportCheckedFilesCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.ExportCheckedFiles";
        private static string btnImage = "Ribbon.ExportPage.exportCheckedFiles.png";

        ///<summary> Constructor </summary>
        public ExportCheckedFilesCommand()
            : base(btnHeaderText, btnImage, false, false)
        {
            // The main window reports whether the case holds checked evidence to export.
            Common.ExplorerManager.ExportCheckedEnable += ExportCheckedEnable;
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnExportCheckedClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void ExportCheckedEnable(bool enable)
        {
            Enabled = enable && !IsTrial;
        }
    }
}
