using System;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHeaderPage
{
    ///<summary> Represent the Refresh Command: the main window reloads the active tab's view.</summary>
    public class RefreshCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.Refresh";
        private static string btnImage = "Ribbon.HelpPage.TabRefresh.png";

        ///<summary> Constructor </summary>
        public RefreshCommand()
            : base(btnHeaderText, btnImage, false, false)
        {
            // The main window reports whether the active tab has something to reload.
            Common.ExplorerManager.EnableRefresh += EnableRefresh;
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnRefreshCommandClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void EnableRefresh(bool enable)
        {
            Enabled = enable;
        }
    }
}
