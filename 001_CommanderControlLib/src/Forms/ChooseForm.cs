using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// A message above a list of items to tick, with OK and Cancel; the caller fills the list and
    /// reads the ticks after OK. With checkAll every item starts ticked.
    /// </summary>
    public class ChooseForm : Form
    {
        private readonly Label labelMessage = new Label();
        private readonly CheckedListBox checkedListBox = new CheckedListBox();
        private readonly bool checkAll;

        public ChooseForm(bool checkAll)
        {
            this.checkAll = checkAll;
            labelMessage.Bounds = new Rectangle(8, 8, 376, 40);
            labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            checkedListBox.Bounds = new Rectangle(8, 52, 376, 200);
            checkedListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            checkedListBox.CheckOnClick = true;
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonOk.Bounds = new Rectangle(216, 262, 80, 25);
            buttonCancel.Bounds = new Rectangle(304, 262, 80, 25);
            buttonOk.Anchor = buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ClientSize = new Size(392, 295);
            Controls.AddRange(new Control[] { labelMessage, checkedListBox, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public Label LabelMessage
        {
            get { return labelMessage; }
        }

        public CheckedListBox CheckedListBox
        {
            get { return checkedListBox; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (checkAll)
                for (int i = 0; i < checkedListBox.Items.Count; i++)
                    checkedListBox.SetItemChecked(i, true);
        }
    }
}
