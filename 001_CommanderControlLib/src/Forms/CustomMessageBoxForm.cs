using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// A message with OK and Cancel and a "don't show again" box; ShowThisMessageAgain is false
    /// when the box was ticked.
    /// </summary>
    public class CustomMessageBoxForm : Form
    {
        private readonly CheckBox dontShowAgainCheckBox = new CheckBox();

        public CustomMessageBoxForm(string message)
        {
            Text = Common.GetApplicationTitleByRegistrationStatus();
            Icon = Common.ProductIcon;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 150);

            Label labelMessage = new Label();
            labelMessage.Location = new Point(12, 12);
            labelMessage.Size = new Size(396, 70);
            labelMessage.Text = message;
            dontShowAgainCheckBox.Location = new Point(12, 88);
            dontShowAgainCheckBox.Size = new Size(396, 20);
            dontShowAgainCheckBox.Text = Common.ResourceManager.GetHeader("CustomMessageBoxForm.dontShowAgainCheckBox");

            Button buttonOk = new Button();
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonOk.Location = new Point(218, 116);
            buttonOk.Size = new Size(90, 24);
            buttonOk.DialogResult = DialogResult.OK;
            Button buttonCancel = new Button();
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonCancel.Location = new Point(318, 116);
            buttonCancel.Size = new Size(90, 24);
            buttonCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { labelMessage, dontShowAgainCheckBox, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        public bool ShowThisMessageAgain
        {
            get { return !dontShowAgainCheckBox.Checked; }
        }
    }
}
