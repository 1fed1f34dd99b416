using System;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarEvidencePage
{
    ///<summary> Represent the Content Analysis Command: the main window starts content analysis of the selected evidence. Enabled while the selected storage can be analysed and is not yet.</summary>
    public class ContentAnalysisCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.ContentAnalysis";
        private static string btnImage = "Ribbon.EvidencePage.contentAnalysis.png";

        ///<summary> Constructor </summary>
        public ContentAnalysisCommand()
            : base(btnHeaderText, btnImage, false, false)
        {
            // The main window reports whether the selected storage can be analysed.
            Common.ExplorerManager.IndexingEnable += IndexingEnable;
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnIndexingClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void IndexingEnable(bool enable)
        {
            Enabled = enable;
        }
    }
}
