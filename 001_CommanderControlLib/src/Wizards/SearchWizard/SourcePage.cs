using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CommanderControlLib.Wizards.NewWizard;
using P2CModel.NativeWrappers;
using P2CModel.Tasks.Storage;
using P2CModel.Utils;

namespace CommanderControlLib.Wizards.SearchWizard
{
    /// <summary>
    /// The files and folders to search, and the mail formats to open in them (all that the engine
    /// offers when auto-detect is on).
    /// </summary>
    public class SourcePage : BasePage
    {
        public delegate void SourceCountChangedDelegate(int count);

        public event SourceCountChangedDelegate SourceCountChanged;

        private const string prefix = "SearchWizard.SourcePage.";

        private class FormatItem
        {
            public readonly string PluginId;
            private readonly string text;

            public FormatItem(string pluginId, string text)
            {
                PluginId = pluginId;
                this.text = text;
            }

            public override string ToString()
            {
                return text;
            }
        }

        private readonly ListBox listBoxSource = new ListBox();
        private readonly CheckedListBox listFormats = new CheckedListBox();
        private readonly CheckBox cbRecursive = new CheckBox();
        private readonly CheckBox cbAutoDetect = new CheckBox();

        public SourcePage(IConnection connection)
        {
            HeaderTitle = Common.ResourceManager.GetHeader(prefix + "HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader(prefix + "HeaderText");
            ListViewItemText = Common.ResourceManager.GetHeader(prefix + "ListViewItemText");

            GroupBox gbSource = new GroupBox { Text = Common.ResourceManager.GetHeader(prefix + "gbSource") };
            gbSource.SetBounds(8, 4, 530, 190);
            listBoxSource.SetBounds(8, 18, 400, 164);
            listBoxSource.SelectionMode = SelectionMode.MultiExtended;
            Button btAddFile = new Button { Text = Common.ResourceManager.GetHeader(prefix + "btAddFile") };
            Button btAddFolder = new Button { Text = Common.ResourceManager.GetHeader(prefix + "btAddFolder") };
            Button btRemove = new Button { Text = Common.ResourceManager.GetHeader(prefix + "btRemove") };
            btAddFile.SetBounds(416, 18, 106, 24);
            btAddFolder.SetBounds(416, 48, 106, 24);
            btRemove.SetBounds(416, 78, 106, 24);
            btAddFile.Click += btAddFile_Click;
            btAddFolder.Click += btAddFolder_Click;
            btRemove.Click += btRemove_Click;
            gbSource.Controls.AddRange(new Control[] { listBoxSource, btAddFile, btAddFolder, btRemove });

            GroupBox gbOpenOptions = new GroupBox { Text = Common.ResourceManager.GetHeader(prefix + "gbOpenOptions") };
            gbOpenOptions.SetBounds(8, 198, 530, 190);
            cbRecursive.Text = Common.ResourceManager.GetHeader(prefix + "cbRecursive");
            cbRecursive.SetBounds(8, 18, 250, 22);
            cbRecursive.Checked = true;
            cbAutoDetect.Text = Common.ResourceManager.GetHeader(prefix + "cbAutoDetect");
            cbAutoDetect.SetBounds(264, 18, 260, 22);
            cbAutoDetect.Checked = true;
            cbAutoDetect.CheckedChanged += delegate { listFormats.Enabled = !cbAutoDetect.Checked; };
            listFormats.SetBounds(8, 44, 514, 116);
            listFormats.CheckOnClick = true;
            listFormats.Enabled = false;
            Label lbNote = new Label { Text = Common.ResourceManager.GetHeader(prefix + "lbNote") };
            lbNote.SetBounds(8, 164, 514, 20);
            gbOpenOptions.Controls.AddRange(new Control[] { cbRecursive, cbAutoDetect, listFormats, lbNote });
            Controls.AddRange(new Control[] { gbSource, gbOpenOptions });

            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(btAddFolder, Common.ResourceManager.GetHeader(prefix + "btAddFolder.toolTip"));
            toolTip.SetToolTip(cbAutoDetect, Common.ResourceManager.GetHeader(prefix + "cbAutoDetect.toolTip"));
            toolTip.SetToolTip(cbRecursive, Common.ResourceManager.GetHeader(prefix + "cbRecursive.toolTip"));

            // Only the mail formats whose import plugin the engine has are offered, and its own
            // folder handling, which opens a folder as its files.
            string[] formats = { "partition_plugin", "pst_import", "edb_import", "edb_2013_import", "nsf_import_new", "gw_import", "dbx_import",
                "aol_import", "eml_plugin", "emx_plugin", "eudora_plugin", "maildir_plugin", "thunderbird_plugin",
                "windows_mail_plugin", "bat_plugin" };
            List<PluginInfo> plugins = connection.AgentInfoProcessor.GetPluginsInfo();
            if (plugins != null)
            {
                foreach (PluginInfo plugin in plugins)
                {
                    if (Array.IndexOf(formats, plugin.Name) >= 0)
                        listFormats.Items.Add(new FormatItem(plugin.Name, Common.ResourceManager.GetHeader(prefix + "InputFormat." + plugin.Name)), true);
                }
            }
        }

        public void OnSourceCountChanged()
        {
            if (SourceCountChanged != null)
                SourceCountChanged(listBoxSource.Items.Count);
        }

        internal void AddSource(string path, SourceItem.SourceType type)
        {
            foreach (SourceItem item in listBoxSource.Items)
            {
                if (string.Equals(item.sourcePath, path, StringComparison.OrdinalIgnoreCase))
                    return;
            }
            listBoxSource.Items.Add(new SourceItem(path, type));
            OnSourceCountChanged();
        }

        private void btAddFile_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Multiselect = true })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        foreach (string file in dialog.FileNames)
                            AddSource(file, SourceItem.SourceType.File);
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void btAddFolder_Click(object sender, EventArgs e)
        {
            try
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK && Directory.Exists(dialog.SelectedPath))
                        AddSource(dialog.SelectedPath, SourceItem.SourceType.Folder);
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void btRemove_Click(object sender, EventArgs e)
        {
            try
            {
                List<object> selected = new List<object>();
                foreach (object item in listBoxSource.SelectedItems)
                    selected.Add(item);
                foreach (object item in selected)
                    listBoxSource.Items.Remove(item);
                OnSourceCountChanged();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        public override void FillData()
        {
            SearchWizard w = (SearchWizard)wizard;
            w.sourcePathes.Clear();
            foreach (SourceItem item in listBoxSource.Items)
                w.sourcePathes.Add(item);
            w.recursiveSource = cbRecursive.Checked;
            w.sourcePlugins.Clear();
            for (int i = 0; i < listFormats.Items.Count; i++)
            {
                if (cbAutoDetect.Checked || listFormats.GetItemChecked(i))
                    w.sourcePlugins.Add(((FormatItem)listFormats.Items[i]).PluginId);
            }
        }
    }
}
