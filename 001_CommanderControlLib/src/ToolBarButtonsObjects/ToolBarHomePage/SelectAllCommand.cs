using System;
using CommanderControlLib.NodeControls.SelectProcessors;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHomePage
{
    ///<summary> Represent the Select All Command: the focused viewer selects all it shows. Enabled while a viewer has the focus.</summary>
    public class SelectAllCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.HomeSelectAll";
        private static string btnImage = "Ribbon.HomePage.selectAll.png";

        ///<summary> Constructor </summary>
        public SelectAllCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnViewerSelectAllClick(sender, e);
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
