using System.Drawing;
using System.Windows.Forms;
using P2CModel.Model;
using P2CModel.NativeWrappers;

namespace CommanderControlLib.Controls.SettingsPages.NEMXControls
{
    /// <summary>
    /// User id file and password that open an encrypted Lotus Notes database. The id file can be
    /// browsed for only when the database is read through the local engine; through a remote agent
    /// the path is one on the agent's machine and is typed in.
    /// </summary>
    public class NSFParamsControl : UserControl
    {
        public Label labelUserId = new Label();
        public TextBox textBoxUserId = new TextBox();
        public Label labelPassword = new Label();
        public TextBox textBoxPassword = new TextBox();

        public NSFParamsControl(IConnection connection)
        {
            Size = new Size(316, 96);
            labelUserId.Text = Common.ResourceManager.GetHeader("NSFParamsControl.labelUserId");
            labelUserId.Location = new Point(8, 6);
            labelUserId.Size = new Size(300, 16);
            textBoxUserId.Location = new Point(8, 24);
            textBoxUserId.Size = new Size(220, 20);
            textBoxUserId.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Button buttonBrowse = new Button();
            buttonBrowse.Text = Common.ResourceManager.GetHeader("Browse");
            buttonBrowse.Location = new Point(234, 22);
            buttonBrowse.Size = new Size(75, 23);
            buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonBrowse.Enabled = connection == null || connection == Model.MainModel.ConnectionManager.LocalConnection;
            buttonBrowse.Click += delegate
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = "ID (*.id)|*.id|*.*|*.*";
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        textBoxUserId.Text = dialog.FileName;
                }
            };
            labelPassword.Text = Common.ResourceManager.GetHeader("NSFParamsControl.labelPassword");
            labelPassword.Location = new Point(8, 50);
            labelPassword.Size = new Size(300, 16);
            textBoxPassword.Location = new Point(8, 68);
            textBoxPassword.Size = new Size(220, 20);
            textBoxPassword.UseSystemPasswordChar = true;
            Controls.AddRange(new Control[] { labelUserId, textBoxUserId, buttonBrowse, labelPassword, textBoxPassword });
        }
    }
}
