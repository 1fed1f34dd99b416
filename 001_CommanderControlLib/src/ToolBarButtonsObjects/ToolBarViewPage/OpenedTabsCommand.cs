using System;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarViewPage
{
    ///<summary> Represent the Opened Tabs Command: the main window lists the open tabs and activates the one picked.</summary>
    public class OpenedTabsCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.OpenedTabs";
        private static string btnImage = "Ribbon.ViewPage.openedTabs.png";

        ///<summary> Constructor </summary>
        public OpenedTabsCommand()
            : base(btnHeaderText, btnImage, false, false)
        {
            // The main window reports whether any tab is open.
            Common.ExplorerManager.ViewTabsEnable += ViewTabsEnable;
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnOpenedTabsCommand(sender, e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void ViewTabsEnable(bool enable)
        {
            Enabled = enable;
        }
    }
}
