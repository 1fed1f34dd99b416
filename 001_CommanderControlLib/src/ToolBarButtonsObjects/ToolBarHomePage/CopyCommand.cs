using System;
using CommanderControlLib.NodeControls.SelectProcessors;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHomePage
{
    ///<summary> Represent the Copy Command: the focused viewer copies its selection to the clipboard. Enabled while a viewer has the focus.</summary>
    public class CopyCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.HomeCopy";
        private static string btnImage = "Ribbon.HomePage.copy.png";

        ///<summary> Constructor </summary>
        public CopyCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnViewerCopyClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        protected override void OnViewerFocusChange(SelectViewerMenu viewerType, bool isFocused, object obj)
        {
            Enabled = isFocused;
        }
    }
}
