using System;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarViewPage
{
    ///<summary> Represent the Restore Layout Command: the main window restores the default panel layout and reopens its tabs.</summary>
    public class RestoreLayoutCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.RestoreLayout";
        private static string btnImage = "Ribbon.ViewPage.restoreLayout.png";

        ///<summary> Constructor </summary>
        public RestoreLayoutCommand()
            : base(btnHeaderText, btnImage, true, false)
        { }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnRestoreLayout(sender, e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// The layout does not depend on a case, so closing one leaves the button enabled.
        /// </summary>
        protected override void OnActiveCaseClosing(Case activeCase)
        { }
    }
}
