using System;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHomePage
{
    ///<summary> Represent the Batch Export Command: the main window runs the search wizard on the selected node. Disabled in a trial, as the welcome page's export button is.</summary>
    public class SearchWizardCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.BatchExport";
        private static string btnImage = "Ribbon.HomePage.batchExport.png";

        ///<summary> Constructor </summary>
        public SearchWizardCommand()
            : base(btnHeaderText, btnImage, false, false)
        {
            Enabled = !IsTrial;
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnSearchWizardClick(sender, e);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// The wizard needs no open case, so closing one leaves the button as it is.
        /// </summary>
        protected override void OnActiveCaseClosing(Case activeCase)
        { }
    }
}
