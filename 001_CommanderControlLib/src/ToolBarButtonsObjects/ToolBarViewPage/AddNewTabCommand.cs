using System;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarViewPage
{
    ///<summary> Represent the Add New Tab Command: the main window opens an empty document tab. Enabled while a case is open.</summary>
    public class AddNewTabCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.AddNewTab";
        private static string btnImage = "Ribbon.ViewPage.addNewTab.png";

        ///<summary> Constructor </summary>
        public AddNewTabCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnAddNewTabCommand(sender, e);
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
