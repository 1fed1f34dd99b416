using System.Windows.Forms;
using CommanderControlLib.Wizards.NewWizard;

namespace CommanderControlLib.Wizards.SearchWizard
{
    /// <summary>
    /// First page of the search wizard: what the wizard does.
    /// </summary>
    public class WelcomePage : BasePage
    {
        private const string prefix = "SearchWizard.WelcomePage.";

        public WelcomePage(bool isStandalone)
        {
            HeaderTitle = Common.ResourceManager.GetHeader(prefix + "HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader(prefix + "HeaderText");
            ListViewItemText = Common.ResourceManager.GetHeader(prefix + "ListViewItemText");
            Label lbWelcomeText = new Label { Dock = DockStyle.Fill, Padding = new Padding(12) };
            lbWelcomeText.Text = Common.ResourceManager.GetHeader(prefix + "lbWelcomeText");
            Controls.Add(lbWelcomeText);
        }
    }
}
