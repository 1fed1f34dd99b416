using System;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarViewPage
{
    ///<summary> Represent the Close All Tabs Command: the main window closes every document tab.</summary>
    public class CloseAllTabsCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.CloseAllTabs";
        private static string btnImage = "Ribbon.ViewPage.closeAllTabs.png";

        ///<summary> Constructor </summary>
        public CloseAllTabsCommand()
            : base(btnHeaderText, btnImage, false, false)
        {
            // The main window reports whether any tab is open.
            Common.ExplorerManager.ViewTabsEnable += ViewTabsEnable;
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnCloseAllTabsCommand(sender, e);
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
