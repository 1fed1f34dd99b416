using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Forms
{
    /// <summary>Several recent cases match a link: the user picks the one to open (SelectedCasePath).</summary>
    public class CasesToOpenSelectForm : Form
    {
        private readonly ListView listViewCases = new ListView();

        public CasesToOpenSelectForm(List<string> casePaths)
        {
            listViewCases.Bounds = new Rectangle(8, 8, 476, 200);
            listViewCases.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listViewCases.View = View.Details;
            listViewCases.FullRowSelect = true;
            listViewCases.MultiSelect = false;
            listViewCases.HideSelection = false;
            listViewCases.Columns.Add(Common.ResourceManager.GetHeader("CasesToOpenSelectForm.columnHeaderCasePath"), 460);
            foreach (string path in casePaths)
                listViewCases.Items.Add(path);
            if (listViewCases.Items.Count > 0)
                listViewCases.Items[0].Selected = true;

            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonOk.Bounds = new Rectangle(316, 218, 80, 25);
            buttonCancel.Bounds = new Rectangle(404, 218, 80, 25);
            buttonOk.Anchor = buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            listViewCases.SelectedIndexChanged += delegate { buttonOk.Enabled = listViewCases.SelectedItems.Count > 0; };
            listViewCases.ItemActivate += delegate { DialogResult = DialogResult.OK; Close(); };

            ClientSize = new Size(492, 251);
            Controls.AddRange(new Control[] { listViewCases, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Text = Common.ResourceManager.GetHeader("CasesToOpenSelectForm.Title");
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public string SelectedCasePath
        {
            get { return listViewCases.SelectedItems.Count == 0 ? null : listViewCases.SelectedItems[0].Text; }
        }
    }
}
