using System;
using System.Drawing;
using System.Security;
using System.Security.Principal;
using System.Windows.Forms;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// Shows the trial status the licence check reported: the days and runs left, or that the
    /// trial has expired. Activation goes through the licence wizard; only a key the licensing
    /// installs asks for a restart.
    /// </summary>
    public class TrialWarningForm : Form
    {
        private bool restartRequested;

        public TrialWarningForm(bool expired, int days, int exec)
        {
            Text = Common.ResourceManager.GetHeader("TrialWarningForm.TrialWarningForm");
            Icon = Common.ProductIcon;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 150);

            Label labelStatus = new Label();
            labelStatus.Location = new Point(12, 12);
            labelStatus.Size = new Size(396, 50);
            labelStatus.Text = expired
                ? Common.ResourceManager.GetHeader("Register.TrialExpired")
                : Common.ResourceManager.GetHeader("Register.TrialStatus");
            Label labelLeft = new Label();
            labelLeft.Location = new Point(12, 66);
            labelLeft.Size = new Size(396, 36);
            labelLeft.Text = string.Format("{0}: {1}\r\n{2}: {3}",
                Common.ResourceManager.GetHeader("TrialWarningForm.DaysLeft"), expired ? 0 : days,
                Common.ResourceManager.GetHeader("TrialWarningForm.RunsLeft"), expired ? 0 : exec);

            Button buttonActivate = new Button();
            buttonActivate.Text = Common.ResourceManager.GetHeader("TrialWarningForm.buttonActivate");
            buttonActivate.Location = new Point(172, 114);
            buttonActivate.Size = new Size(110, 24);
            // Activation writes licensing state, so only an administrator may start it.
            buttonActivate.Enabled = IsUserAdministrator();
            buttonActivate.Click += buttonActivate_Click;

            // An unexpired trial may go on ("Later"); an expired one can only be left.
            Button buttonClose = new Button();
            buttonClose.Text = Common.ResourceManager.GetHeader(expired ? "TrialWarningForm.Cancel" : "TrialWarningForm.Later");
            buttonClose.Location = new Point(298, 114);
            buttonClose.Size = new Size(110, 24);
            buttonClose.DialogResult = expired ? DialogResult.Cancel : DialogResult.OK;

            Controls.AddRange(new Control[] { labelStatus, labelLeft, buttonActivate, buttonClose });
            AcceptButton = buttonClose;
            CancelButton = buttonClose;
        }

        /// <summary>True when a key was installed through the licence wizard and the program must start again.</summary>
        public bool RestartRequested
        {
            get { return restartRequested; }
        }

        /// <summary>Whether the current user is in the Windows administrators group.</summary>
        public static bool IsUserAdministrator()
        {
            try
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (SecurityException)
            {
                return false;
            }
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            try
            {
                bool validKeyIsAdded;
                if (Registration.ShowLicenseWizard(true, out validKeyIsAdded) && validKeyIsAdded)
                {
                    restartRequested = true;
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
