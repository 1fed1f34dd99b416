using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CommanderControlLib.DevExpresscontrol.ApplicationMenu
{
    /// <summary>
    /// The activation tab of the application menu: the product's title for its registration state,
    /// and a button that opens the licence wizard; a successful registration is announced.
    /// </summary>
    public class ActivationControl : XtraUserControl
    {
        private readonly Label labelTitle = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Button buttonActivate = new Button { AutoSize = true, Location = new Point(12, 52) };

        public ActivationControl()
        {
            labelTitle.Font = new Font(labelTitle.Font.FontFamily, labelTitle.Font.Size + 4, FontStyle.Bold);
            buttonActivate.Text = Common.ResourceManager.GetHeader("Ribbon.Button.Activation");
            buttonActivate.Click += buttonActivate_Click;
            Controls.Add(buttonActivate);
            Controls.Add(labelTitle);
            Common.SetCommonFormOptions(this);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
                labelTitle.Text = Common.GetApplicationTitleByRegistrationStatus();
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            try
            {
                bool validKeyIsAdded;
                if (Registration.ShowLicenseWizard(false, out validKeyIsAdded))
                    Common.ExplorerManager.OnRegisterSuccess();
                labelTitle.Text = Common.GetApplicationTitleByRegistrationStatus();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
