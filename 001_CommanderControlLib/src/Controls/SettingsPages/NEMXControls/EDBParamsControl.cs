using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CommanderControlLib.Controls.SettingsPages.NEMXControls
{
    /// <summary>
    /// The streaming (.stm) file that goes with an Exchange 5.5/2000 database; it starts as the
    /// database path with the .stm extension.
    /// </summary>
    public class EDBParamsControl : UserControl
    {
        private readonly TextBox textBoxStm = new TextBox();

        public EDBParamsControl(string basePath)
        {
            Size = new Size(316, 56);
            Label label = new Label();
            label.Text = Common.ResourceManager.GetHeader("EDBParamsControl.labelStm");
            label.Location = new Point(8, 6);
            label.Size = new Size(300, 16);
            textBoxStm.Location = new Point(8, 26);
            textBoxStm.Size = new Size(220, 20);
            textBoxStm.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxStm.Text = string.IsNullOrEmpty(basePath) ? "" : Path.ChangeExtension(basePath, ".stm");
            Button buttonBrowse = new Button();
            buttonBrowse.Text = Common.ResourceManager.GetHeader("Browse");
            buttonBrowse.Location = new Point(234, 24);
            buttonBrowse.Size = new Size(75, 23);
            buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonBrowse.Click += delegate
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = "STM (*.stm)|*.stm|*.*|*.*";
                    dialog.FileName = textBoxStm.Text;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        textBoxStm.Text = dialog.FileName;
                }
            };
            Controls.AddRange(new Control[] { label, textBoxStm, buttonBrowse });
        }

        public string StmFilePath
        {
            get { return textBoxStm.Text; }
        }
    }
}
