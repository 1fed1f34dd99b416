using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Forms
{
    /// <summary>Asks for one text: a message, an edit box and OK / Cancel.</summary>
    public class EditForm : Form
    {
        private readonly Label labelMessage = new Label();
        private readonly TextBox textBox = new TextBox();
        private readonly Button buttonOk = new Button();

        public EditForm()
        {
            labelMessage.Bounds = new Rectangle(8, 8, 452, 20);
            labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox.Bounds = new Rectangle(8, 32, 452, 20);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button buttonCancel = new Button();
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonOk.Bounds = new Rectangle(292, 64, 80, 25);
            buttonCancel.Bounds = new Rectangle(380, 64, 80, 25);
            buttonOk.Anchor = buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ClientSize = new Size(468, 97);
            Controls.AddRange(new Control[] { labelMessage, textBox, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public string LabelMessage
        {
            get { return labelMessage.Text; }
            set { labelMessage.Text = value; }
        }

        public string EditText
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public int EditTextMaxLength
        {
            get { return textBox.MaxLength; }
            set { textBox.MaxLength = value; }
        }

        /// <summary>A multi-line box takes Enter as a new line, so OK is then only the button.</summary>
        public void SetMultiLine(bool multiLine)
        {
            textBox.Multiline = multiLine;
            textBox.AcceptsReturn = multiLine;
            textBox.ScrollBars = multiLine ? ScrollBars.Vertical : ScrollBars.None;
            AcceptButton = multiLine ? null : buttonOk;
        }
    }
}
