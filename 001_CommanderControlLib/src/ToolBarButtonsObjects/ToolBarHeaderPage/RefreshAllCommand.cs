using System;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHeaderPage
{
    ///<summary> Represent the Refresh All Command: the main window re-reads the active case (or the mounted disk view). Enabled while a case is open.</summary>
    public class RefreshAllCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.RefreshAll";
        private static string btnImage = "Ribbon.HelpPage.TabRefreshAll.png";

        ///<summary> Constructor </summary>
        public RefreshAllCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnRefreshAllCommandClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        protected override void OnActiveCaseChanged(Case _case)
        {
            Enabled = _case != null;
        }
    }
}
