using System;
using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarViewPage
{
    ///<summary> Represent a viewer check button of the View page: the main window shows or hides the viewer's panel. Checked while that panel shows.</summary>
    public class ViewerCommand : BaseCommand
    {
        private readonly SelectViewer viewer;

        ///<summary> Constructor </summary>
        public ViewerCommand(SelectViewer viewer, string caption, string image)
            : base(caption, image, true, false)
        {
            this.viewer = viewer;
            // The main window reports each viewer panel it shows or hides.
            Common.ExplorerManager.ViewerShownChanged += ViewerShownChanged;
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                bool shown = CheckState;
                // The main window shows these panels only while their setting allows it: the
                // button sets it to what the user asks.
                switch (viewer)
                {
                    case SelectViewer.Image: Common.Config.ThumbnailsVisible = !shown; break;
                    case SelectViewer.Properties: Common.Config.PropertiesVisible = !shown; break;
                    case SelectViewer.Bookmarks: Common.Config.BookmarksVisible = !shown; break;
                    case SelectViewer.Log: Common.Config.LogViewerVisible = !shown; break;
                }
                Common.ExplorerManager.OnViewerCheckedStateChanged(viewer);
                // The button turned its check over as it was clicked; where the panel stayed as it
                // was, it is set back.
                if (CheckState == shown)
                {
                    CheckState = !shown;
                    CheckState = shown;
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void ViewerShownChanged(SelectViewer shownViewer, bool shown)
        {
            if (shownViewer == viewer)
                CheckState = shown;
        }

        /// <summary>
        /// The panels do not depend on a case, so closing one leaves the button enabled.
        /// </summary>
        protected override void OnActiveCaseClosing(Case activeCase)
        { }
    }
}
