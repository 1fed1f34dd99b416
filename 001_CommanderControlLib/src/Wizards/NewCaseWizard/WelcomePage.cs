using System.Windows.Forms;

namespace CommanderControlLib.Wizards.NewCaseWizard
{
    /// <summary>
    /// Represents a Welcome Page in the New Case Wizard.
    /// </summary>
    public partial class WelcomePage : CompletionPage
    {
        
        /// <summary>
        /// Initializes a new instance of the WelcomePage class.
        /// </summary>
        public WelcomePage()
            : base()
        {
            InitializeComponent();
            this.Title = Common.ResourceManager.GetHeader("NewCaseWizard.Welcome.Title");
            this.labelMessage.Text = Common.ResourceManager.GetHeaderExt("NewCaseWizard.Welcome.Message");            
            this.cbSkipPage.Text = Common.ResourceManager.GetHeader("NewCaseWizard.SkipThisPage");
            // Starts from the stored setting so the box mirrors how the wizard opened;
            // NewCaseWizard writes it back on a successful finish.
            this.cbSkipPage.Checked = Common.Config.NewCaseWizardSkipPage;
        }

    }
}
