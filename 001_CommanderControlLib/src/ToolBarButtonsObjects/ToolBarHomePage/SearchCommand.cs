using System;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHomePage
{
    ///<summary> Represent the Advanced Search Command: the main window opens the search tab on the selected evidence. Enabled while the selection can be searched.</summary>
    public class SearchCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.AddvancedSearch";
        private static string btnImage = "Ribbon.HomePage.advancedSearch.png";

        ///<summary> Constructor </summary>
        public SearchCommand()
            : base(btnHeaderText, btnImage, false, false)
        {
            // The main window reports whether the selection can be searched.
            Common.ExplorerManager.SearchEnable += SearchEnable;
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnStartSearchClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void SearchEnable(bool enable)
        {
            Enabled = enable;
        }
    }
}
