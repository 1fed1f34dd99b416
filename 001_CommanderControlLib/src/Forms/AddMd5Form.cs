using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using P2CModel.Nodes.Hashes;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// Asks where MD5 values go: the hash database, the group (an existing one or a new name) and
    /// a description; and the MD5 value itself unless the caller supplies the values. OK is
    /// accepted only with a group and, where asked for, a 32-digit hexadecimal MD5.
    /// </summary>
    public class AddMd5Form : Form
    {
        private readonly ComboBox cbDatabase = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly ComboBox cbGroup = new ComboBox { Width = 300 };
        private readonly TextBox tbMd5 = new TextBox { Width = 300 };
        private readonly TextBox tbDescription = new TextBox { Width = 300 };
        private readonly List<TablesRootNode> databases;

        public AddMd5Form(List<TablesRootNode> databases, bool askMd5)
        {
            this.databases = databases;
            Text = Common.ResourceManager.GetHeader("AddMd5Form.Title");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            AddRow(layout, "Ribbon.Group.HashDatabases", cbDatabase);
            AddRow(layout, "AddMd5Form.labelGroup", cbGroup);
            if (askMd5)
                AddRow(layout, "AddMd5Form.labelMd5", tbMd5);
            AddRow(layout, "AddMd5Form.labelDescription", tbDescription);

            Button ok = new Button { Text = Common.ResourceManager.GetHeader("OK"), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = Common.ResourceManager.GetHeader("Cancel"), DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, layout.RowCount);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;

            foreach (TablesRootNode database in databases)
                cbDatabase.Items.Add(database.Name);
            cbDatabase.SelectedIndexChanged += delegate { FillGroups(); };
            if (cbDatabase.Items.Count > 0)
                cbDatabase.SelectedIndex = 0;
            FormClosing += AddMd5Form_FormClosing;
            Common.SetCommonFormOptions(this);
        }

        private static void AddRow(TableLayoutPanel layout, string header, Control control)
        {
            layout.Controls.Add(new Label { Text = Common.ResourceManager.GetHeader(header), AutoSize = true, Anchor = AnchorStyles.Left }, 0, layout.RowCount);
            layout.Controls.Add(control, 1, layout.RowCount);
            layout.RowCount++;
        }

        public TablesRootNode Database
        {
            get { return cbDatabase.SelectedIndex >= 0 ? databases[cbDatabase.SelectedIndex] : null; }
            set { cbDatabase.SelectedIndex = databases.IndexOf(value); }
        }

        public string Group
        {
            get { return cbGroup.Text.Trim(); }
            set { cbGroup.Text = value; }
        }

        public string Md5
        {
            get { return tbMd5.Text.Trim().ToUpperInvariant(); }
        }

        public string Description
        {
            get { return tbDescription.Text; }
        }

        private void FillGroups()
        {
            string group = cbGroup.Text;
            cbGroup.Items.Clear();
            TablesRootNode database = Database;
            if (database == null || !System.IO.File.Exists(database.AttachedHash.Path))
                return;
            using (dorlafen.Interfaces.CaseDB.IDataProvider provider = P2CModel.Model.Model.MainModel.DataProviderManager.Open(database.AttachedHash.Path))
            {
                foreach (string name in provider.GetGroups())
                    cbGroup.Items.Add(name);
            }
            cbGroup.Text = group;
        }

        private void AddMd5Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
                return;
            if (Database == null || Group.Length == 0 || (tbMd5.Parent != null && !Regex.IsMatch(Md5, "^[0-9A-F]{32}$")))
            {
                e.Cancel = true;
                System.Media.SystemSounds.Beep.Play();
            }
        }
    }
}
