using System.Drawing;
using System.Windows.Forms;
using dorlafen.Controls.Common;

namespace dorlafen.Controls.Forms
{
    /// <summary>
    /// Wait form that shows what is being done, e.g. "Mounting...".
    /// </summary>
    public class DescriptionForm : Form
    {
        public DescriptionForm(string appIcon, string description)
        {
            Icon = ControlManager.IconsKeeper.GetIcon(appIcon);
            Text = description;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 60);
            Controls.Add(new Label { Text = description, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
