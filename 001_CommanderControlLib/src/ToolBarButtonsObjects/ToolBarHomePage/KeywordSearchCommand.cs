using System;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHomePage
{
    ///<summary> Represent the Keyword Search Command: the main window opens the keyword search tab on the selected evidence. Enabled while the selection lies in an indexed storage.</summary>
    public class KeywordSearchCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.KeywordSearch";
        private static string btnImage = "Ribbon.HomePage.keywordSearch.png";

        ///<summary> Constructor </summary>
        public KeywordSearchCommand()
            : base(btnHeaderText, btnImage, false, false)
        {
            // The main window reports whether the selection can be searched by keyword.
            Common.ExplorerManager.KeywordSearchEnable += KeywordSearchEnable;
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnStartKeywordSearchClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void KeywordSearchEnable(bool enable)
        {
            Enabled = enable;
        }
    }
}
