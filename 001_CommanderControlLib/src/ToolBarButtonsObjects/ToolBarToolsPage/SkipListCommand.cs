using System;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarToolsPage
{
    ///<summary> Represent the View Skip List Command: the main window lists the items each evidence of the case skipped. Enabled while a case is open.</summary>
    public class SkipListCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.ViewSkipList";
        private static string btnImage = "Ribbon.ToolsPage.viewSkipList.png";

        ///<summary> Constructor </summary>
        public SkipListCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnSkipListClick(sender, e);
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
