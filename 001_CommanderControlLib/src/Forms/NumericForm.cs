using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// A file position: SelectPos asks where to start (Value is the position entered), ShowResult
    /// shows where a run stopped so it can be resumed from there later.
    /// </summary>
    public class NumericForm : Form
    {
        public enum FormType
        {
            SelectPos,
            ShowResult
        }

        private readonly NumericUpDown numericValue = new NumericUpDown();

        public NumericForm(FormType type, long value)
        {
            Label label = new Label();
            label.Bounds = new Rectangle(8, 8, 300, 20);
            label.Text = Common.ResourceManager.GetHeader("NumericForm." + type);
            numericValue.Bounds = new Rectangle(8, 32, 300, 20);
            numericValue.Maximum = long.MaxValue;
            numericValue.Minimum = 0;
            numericValue.ThousandsSeparator = true;
            numericValue.Value = value;
            numericValue.ReadOnly = type == FormType.ShowResult;
            Button buttonOk = new Button();
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Bounds = new Rectangle(228, 62, 80, 25);
            ClientSize = new Size(316, 95);
            Controls.AddRange(new Control[] { label, numericValue, buttonOk });
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
            Text = Common.ResourceManager.GetHeader("NumericForm.Title");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public long Value
        {
            get { return (long)numericValue.Value; }
        }
    }
}
