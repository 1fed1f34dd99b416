using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Forms.AddingEvidences
{
    /// <summary>Asks whether an evidence source is a file or a folder.</summary>
    public class SelectSourceForm : Form
    {
        public enum SourceVariant
        {
            File,
            Folder
        }

        private readonly RadioButton radioButtonFile = new RadioButton();
        private readonly RadioButton radioButtonFolder = new RadioButton();

        public SelectSourceForm()
        {
            radioButtonFile.Text = Common.ResourceManager.GetHeader("SelectSourceForm.radioButtonFile");
            radioButtonFolder.Text = Common.ResourceManager.GetHeader("SelectSourceForm.radioButtonFolder");
            radioButtonFile.Bounds = new Rectangle(12, 12, 260, 22);
            radioButtonFolder.Bounds = new Rectangle(12, 38, 260, 22);
            radioButtonFile.Checked = true;
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonOk.Bounds = new Rectangle(104, 70, 80, 25);
            buttonCancel.Bounds = new Rectangle(192, 70, 80, 25);
            ClientSize = new Size(284, 103);
            Controls.AddRange(new Control[] { radioButtonFile, radioButtonFolder, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Text = Common.ResourceManager.GetHeader("SelectSourceForm.Title");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public SourceVariant Source
        {
            get { return radioButtonFolder.Checked ? SourceVariant.Folder : SourceVariant.File; }
        }
    }
}
