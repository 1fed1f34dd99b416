using System;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarBookmarksPage
{
    ///<summary> Represent the Remove All (bookmarks) Command: the main window asks, then deletes every bookmark of the active case. Enabled while a case is open.</summary>
    public class DeleteAllBookmarksCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.RemoveAll";
        private static string btnImage = "Ribbon.BookmarksPage.removeAll.png";

        ///<summary> Constructor </summary>
        public DeleteAllBookmarksCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnDeleteAllBookmark(sender, e);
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
