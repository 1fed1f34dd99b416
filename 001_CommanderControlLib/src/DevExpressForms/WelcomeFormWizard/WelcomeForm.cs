using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CommanderControlLib.DevExpressForms.WelcomeFormWizard
{
    /// <summary>
    /// Start window that hosts the WelcomePage; the page closes it once the chosen action starts.
    /// In a trial the page offers no export.
    /// </summary>
    public class WelcomeForm : XtraForm
    {
        public WelcomeForm(bool isTrial)
        {
            WelcomePage page = new WelcomePage(this, isTrial);
            page.Dock = DockStyle.Fill;
            ClientSize = page.Size;
            Controls.Add(page);
            Text = Common.GetApplicationTitleByRegistrationStatus();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
