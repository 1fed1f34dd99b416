using System;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.Managers;
using CommanderControlLib.Views;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// The list of open tabs (title and the URL each shows); "Go to" or a double click closes with
    /// OK and GetActivateDocument gives the chosen tab.
    /// </summary>
    public class WindowsForm : Form
    {
        private readonly ListView listViewDocuments = new ListView();

        public WindowsForm(DocumentTabManager documentTabManager)
        {
            listViewDocuments.Bounds = new Rectangle(8, 8, 476, 260);
            listViewDocuments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listViewDocuments.View = View.Details;
            listViewDocuments.FullRowSelect = true;
            listViewDocuments.MultiSelect = false;
            listViewDocuments.HideSelection = false;
            listViewDocuments.Columns.Add(Common.ResourceManager.GetHeader("WindowsForm.columnHeaderTitle"), 160);
            listViewDocuments.Columns.Add(Common.ResourceManager.GetHeader("WindowsForm.columnHeaderURL"), 300);
            foreach (BaseDocument document in documentTabManager.Documents)
            {
                DocumentContainer container = document.Control as DocumentContainer;
                string url = container != null && container.View != null ? container.View.URL : "";
                ListViewItem item = new ListViewItem(new[] { document.Control.Text, url });
                item.Tag = document;
                listViewDocuments.Items.Add(item);
                if (document == documentTabManager.ActiveDocument)
                    item.Selected = true;
            }

            Button buttonGoTo = new Button();
            Button buttonCancel = new Button();
            buttonGoTo.Text = Common.ResourceManager.GetHeader("WindowsForm.buttonGoTo");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonGoTo.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonGoTo.Bounds = new Rectangle(316, 278, 80, 25);
            buttonCancel.Bounds = new Rectangle(404, 278, 80, 25);
            buttonGoTo.Anchor = buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonGoTo.Enabled = listViewDocuments.SelectedItems.Count > 0;
            listViewDocuments.SelectedIndexChanged += delegate { buttonGoTo.Enabled = listViewDocuments.SelectedItems.Count > 0; };
            listViewDocuments.ItemActivate += delegate { DialogResult = DialogResult.OK; Close(); };

            ClientSize = new Size(492, 311);
            Controls.AddRange(new Control[] { listViewDocuments, buttonGoTo, buttonCancel });
            AcceptButton = buttonGoTo;
            CancelButton = buttonCancel;
            Text = Common.ResourceManager.GetHeader("WindowsForm.Title");
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>The chosen tab, or null.</summary>
        public Document GetActivateDocument()
        {
            if (listViewDocuments.SelectedItems.Count == 0)
                return null;
            return listViewDocuments.SelectedItems[0].Tag as Document;
        }
    }
}
