using System;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.Printing;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// Printing the chosen e-mails: preview them, print them straight away or set up the page, each
    /// through PrintPreviewForm with the user's printing settings, which are kept afterwards.
    /// </summary>
    public class PrintOptionsForm : Form
    {
        private readonly INodeCollection messages;
        private readonly PrintSettings settings = Common.Config.PrintingSettings;

        public PrintOptionsForm(INodeCollection messages)
        {
            this.messages = messages;
            Button buttonPreview = AddButton("PrintOptionsForm.buttonPreview", 0, delegate { Run(false, false); });
            AddButton("PrintOptionsForm.buttonPrint", 1, delegate { if (Run(true, false) == DialogResult.OK) { DialogResult = DialogResult.OK; Close(); } });
            AddButton("PrintOptionsForm.buttonSetup", 2, delegate { Run(false, true); });
            Button buttonCancel = AddButton("PrintOptionsForm.buttonCancel", 3, null);
            buttonCancel.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(368, 41);
            AcceptButton = buttonPreview;
            CancelButton = buttonCancel;
            Text = Common.ResourceManager.GetHeader("PrintOptionsForm.Title");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Common.SetCommonFormOptions(this);
        }

        private DialogResult Run(bool directPrint, bool pageSetup)
        {
            using (PrintPreviewForm form = new PrintPreviewForm(messages, settings, directPrint, pageSetup))
            {
                DialogResult result = form.ShowDialog(this);
                Common.Config.PrintingSettings = settings;
                return result;
            }
        }

        private Button AddButton(string key, int index, EventHandler click)
        {
            Button button = new Button();
            button.Text = Common.ResourceManager.GetHeader(key);
            button.Bounds = new Rectangle(8 + index * 90, 8, 82, 25);
            if (click != null)
                button.Click += delegate(object sender, EventArgs e)
                {
                    try
                    {
                        click(sender, e);
                    }
                    catch (Exception ex)
                    {
                        Common.ExplorerManager.OnProcessException(ex);
                    }
                };
            Controls.Add(button);
            return button;
        }
    }
}
