using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// Tells that the cloud subscription has expired (true) or was disabled (false). "Extend" opens
    /// the licence wizard; "do not show again" is kept in the configuration.
    /// </summary>
    public class SubscriptionExpiredForm : Form
    {
        private readonly CheckBox cbDoNotShow = new CheckBox();

        public SubscriptionExpiredForm(bool expired)
        {
            string state = expired ? "True" : "False";
            Text = Common.ResourceManager.GetHeader("SubscriptionExpiredForm.Title." + state);
            Icon = Common.ProductIcon;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 170);

            Label lbMain = new Label();
            lbMain.Location = new Point(12, 12);
            lbMain.Size = new Size(396, 56);
            lbMain.Text = Common.ResourceManager.GetHeader("SubscriptionExpiredForm.lbMain." + state);
            Label lbNote = new Label();
            lbNote.Location = new Point(12, 72);
            lbNote.Size = new Size(396, 30);
            lbNote.Text = Common.ResourceManager.GetHeader("SubscriptionExpiredForm.lbNote");
            cbDoNotShow.Location = new Point(12, 106);
            cbDoNotShow.Size = new Size(396, 20);
            cbDoNotShow.Text = Common.ResourceManager.GetHeader("SubscriptionExpiredForm.cbDoNotShow");
            cbDoNotShow.Checked = Common.Config.HideSubscriptionExpirationForm;

            Button btExtend = new Button();
            btExtend.Text = Common.ResourceManager.GetHeader("SubscriptionExpiredForm.btExtend");
            btExtend.Location = new Point(172, 134);
            btExtend.Size = new Size(110, 24);
            btExtend.Click += btExtend_Click;
            Button btLater = new Button();
            btLater.Text = Common.ResourceManager.GetHeader("SubscriptionExpiredForm.btLater");
            btLater.Location = new Point(298, 134);
            btLater.Size = new Size(110, 24);
            btLater.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { lbMain, lbNote, cbDoNotShow, btExtend, btLater });
            AcceptButton = btLater;
            CancelButton = btLater;
        }

        private void btExtend_Click(object sender, EventArgs e)
        {
            try
            {
                bool validKeyIsAdded;
                if (Registration.ShowLicenseWizard(true, out validKeyIsAdded))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (Common.Config.HideSubscriptionExpirationForm != cbDoNotShow.Checked)
            {
                Common.Config.HideSubscriptionExpirationForm = cbDoNotShow.Checked;
                Common.Config.Save();
            }
        }
    }
}
