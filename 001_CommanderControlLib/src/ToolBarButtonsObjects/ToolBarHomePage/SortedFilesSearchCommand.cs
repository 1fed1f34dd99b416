using System;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHomePage
{
    ///<summary> Represent the Sorted Files Search Command: the main window opens (or activates) the index report tab. Enabled while a case is open.</summary>
    public class SortedFilesSearchCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.SortedFilesSearch";
        private static string btnImage = "Ribbon.HomePage.sortedFilesSearch.png";

        ///<summary> Constructor </summary>
        public SortedFilesSearchCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnSortedFilesSearch(sender, e);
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
