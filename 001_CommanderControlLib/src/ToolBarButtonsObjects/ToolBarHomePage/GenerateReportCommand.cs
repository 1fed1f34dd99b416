using System;
using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarHomePage
{
    ///<summary> Represent the Generate Report Command: the main window runs the report wizard for the active case. Enabled while a case is open.</summary>
    public class GenerateReportCommand : BaseCommand
    {
        private static string btnHeaderText = "Ribbon.Button.GenerateReport";
        private static string btnImage = "Ribbon.HomePage.generateReport.png";

        ///<summary> Constructor </summary>
        public GenerateReportCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnGenerateReport(sender, e);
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
