using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using P2CModel.NativeWrappers;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// The items of the case's evidence that the engine skipped, one group per evidence. Unless it
    /// is read-only, checked items can be removed from the lists given.
    /// </summary>
    public class SkipList : Form
    {
        private readonly Dictionary<string, List<SkipItemInfo>> skipInfo;
        private readonly ListView listView = new ListView();

        public SkipList(Dictionary<string, List<SkipItemInfo>> skipInfo, string caseName, bool readOnly)
        {
            this.skipInfo = skipInfo;
            Text = string.Format("{0} - {1}", Common.ResourceManager.GetHeader("SkipListForm.Title"), caseName);
            ClientSize = new Size(760, 420);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;

            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.CheckBoxes = !readOnly;
            foreach (string column in new string[] { "evidenceName", "storageName", "storageType", "type", "date", "storageId" })
                listView.Columns.Add(Common.ResourceManager.GetHeader("SkipListForm." + column), 120);
            int total = 0;
            foreach (KeyValuePair<string, List<SkipItemInfo>> evidence in skipInfo)
            {
                ListViewGroup group = new ListViewGroup(evidence.Key, evidence.Value.Count > 0 ? evidence.Value[0].EvidenceName : evidence.Key);
                listView.Groups.Add(group);
                foreach (SkipItemInfo info in evidence.Value)
                {
                    ListViewItem item = new ListViewItem(new string[] { info.EvidenceName, info.StorageName, info.StorageType, info.Type, info.DateTimeString, info.StorageStringId }, group);
                    item.Tag = info;
                    listView.Items.Add(item);
                    total++;
                }
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 34;
            Button buttonOk = new Button();
            buttonOk.Text = Common.ResourceManager.GetHeader("SkipListForm.okButton");
            buttonOk.DialogResult = DialogResult.OK;
            buttons.Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
            if (!readOnly)
            {
                Button buttonRemove = new Button();
                buttonRemove.Text = Common.ResourceManager.GetHeader("SkipListForm.removeButton");
                buttonRemove.Click += OnRemoveClick;
                buttons.Controls.Add(buttonRemove);
            }
            Label labelTotal = new Label();
            labelTotal.AutoSize = true;
            labelTotal.Margin = new Padding(3, 8, 3, 3);
            labelTotal.Text = string.Format("{0}: {1}", Common.ResourceManager.GetHeader(total == 1 ? "SkipList.ItemTotal" : "SkipList.ItemsTotal"), total);
            buttons.Controls.Add(labelTotal);

            Controls.Add(listView);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Takes the checked items out of the list and out of the skip lists given.
        /// </summary>
        private void OnRemoveClick(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem item in listView.CheckedItems)
                {
                    skipInfo[item.Group.Name].Remove((SkipItemInfo)item.Tag);
                    listView.Items.Remove(item);
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
