using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using P2CModel.NodesLogic;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Wizards.NewWizard.ExportWizard
{
    /// <summary>
    /// Export settings: folder hierarchy, hashed file names, attachments, name length and file size
    /// limits, one file per source, X-tags, and names given per source. Options the chosen output
    /// format cannot use are disabled and cleared, so FillData never passes a value the user cannot
    /// see.
    /// </summary>
    public class SettingsPage : BasePage
    {
        private readonly ExportWizard exportWizard;
        private readonly CheckBox cbSaveFoldersHier = new CheckBox();
        private readonly CheckBox cbMD5Filenames = new CheckBox();
        private readonly CheckBox cbSaveAttachments = new CheckBox();
        private readonly CheckBox cbLimitFileNames = new CheckBox();
        private readonly NumericUpDown nudLimitFileNames = new NumericUpDown();
        private readonly CheckBox cbLimitFileSize = new CheckBox();
        private readonly CheckBox cbToSepFiles = new CheckBox();
        private readonly Button btAssignFileNames = new Button();
        private readonly CheckBox cbPutXTags = new CheckBox();
        private readonly TextBox textBoxXTagsPrefics = new TextBox();
        private bool separateFilesAllowed;

        public SettingsPage(ExportWizard wizard)
            : base(wizard)
        {
            exportWizard = wizard;
            HeaderTitle = Common.ResourceManager.GetHeader("EmailExportWizard.Settings.HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader("EmailExportWizard.Settings.HeaderText");
            ListViewItemText = HeaderTitle;

            GroupBox groupBoxOptions = new GroupBox();
            groupBoxOptions.Name = "groupBoxOptions";
            groupBoxOptions.Bounds = new Rectangle(8, 8, 420, 210);
            Control[] options = { cbSaveFoldersHier, cbMD5Filenames, cbSaveAttachments, cbLimitFileNames, cbLimitFileSize, cbToSepFiles };
            string[] names = { "cbSaveFoldersHier", "cbMD5Filenames", "cbSaveAttachments", "cbLimitFileNames", "cbLimitFileSize", "cbToSepFiles" };
            for (int i = 0; i < options.Length; i++)
            {
                options[i].Name = names[i];
                options[i].Bounds = new Rectangle(10, 20 + i * 26, 260, 22);
                groupBoxOptions.Controls.Add(options[i]);
            }
            nudLimitFileNames.Bounds = new Rectangle(280, 98, 60, 20);
            nudLimitFileNames.Minimum = 1;
            nudLimitFileNames.Maximum = 254;
            nudLimitFileNames.Value = 32;
            nudLimitFileNames.Enabled = false;
            cbLimitFileNames.CheckedChanged += delegate { nudLimitFileNames.Enabled = cbLimitFileNames.Checked; };
            btAssignFileNames.Name = "btAssignFileNames";
            btAssignFileNames.Bounds = new Rectangle(280, 150, 130, 25);
            btAssignFileNames.Click += btAssignFileNames_Click;
            cbToSepFiles.CheckedChanged += delegate { btAssignFileNames.Enabled = cbToSepFiles.Checked; };
            btAssignFileNames.Enabled = false;
            groupBoxOptions.Controls.Add(nudLimitFileNames);
            groupBoxOptions.Controls.Add(btAssignFileNames);

            GroupBox groupBoxCommonXTags = new GroupBox();
            groupBoxCommonXTags.Name = "groupBoxCommonXTags";
            groupBoxCommonXTags.Bounds = new Rectangle(8, 224, 420, 80);
            cbPutXTags.Name = "cbPutXTags";
            cbPutXTags.Bounds = new Rectangle(10, 20, 260, 22);
            Label labelCustomXTagsPrefics = new Label();
            labelCustomXTagsPrefics.Name = "labelCustomXTagsPrefics";
            labelCustomXTagsPrefics.Bounds = new Rectangle(10, 48, 150, 20);
            textBoxXTagsPrefics.Bounds = new Rectangle(165, 46, 245, 20);
            textBoxXTagsPrefics.Enabled = false;
            cbPutXTags.CheckedChanged += delegate { textBoxXTagsPrefics.Enabled = cbPutXTags.Checked; };
            groupBoxCommonXTags.Controls.AddRange(new Control[] { cbPutXTags, labelCustomXTagsPrefics, textBoxXTagsPrefics });

            Controls.Add(groupBoxOptions);
            Controls.Add(groupBoxCommonXTags);
            Common.GetHeaderFromResources("EmailExportWizard.Settings.", new Control[] {
                groupBoxOptions, cbSaveFoldersHier, cbMD5Filenames, cbSaveAttachments, cbLimitFileNames, cbLimitFileSize,
                cbToSepFiles, btAssignFileNames, groupBoxCommonXTags, cbPutXTags, labelCustomXTagsPrefics });

            wizard.OutputFormatChanged += FormatChanged;
        }

        /// <summary>Whether each source is exported to a file of its own.</summary>
        public bool ToSeparateFiles
        {
            get { return cbToSepFiles.Checked; }
        }

        /// <summary>One file per source is offered when the wizard allows it and sources are chosen.</summary>
        public void SetSeparateFiles(INodeCollection selectedNodes)
        {
            separateFilesAllowed = exportWizard.SeparateFilesOptionEnabled && selectedNodes != null && selectedNodes.Count > 0;
            FormatChanged(exportWizard.OutputFormat);
        }

        public override void FillData()
        {
            exportWizard.SaveFoldersHier = cbSaveFoldersHier.Checked;
            exportWizard.MD5Filenames = cbMD5Filenames.Checked;
            exportWizard.SaveAttachments = cbSaveAttachments.Checked;
            // -1: no limit on the length of file names.
            exportWizard.LimitFileName = cbLimitFileNames.Checked ? (int)nudLimitFileNames.Value : -1;
            exportWizard.LimitFileSize = cbLimitFileSize.Checked;
            exportWizard.XTagsPrefics = cbPutXTags.Checked ? textBoxXTagsPrefics.Text : "";
        }

        private void FormatChanged(ExportOutputFormat format)
        {
            bool enableAttachments = true;
            bool enableMD5 = true;
            bool enableSaveFoldersHier = true;
            bool enableLimitFileNames = false;
            bool enableLimitFileSize = false;
            bool enableXTags = false;
            switch (format)
            {
                case ExportOutputFormat.Html:
                    enableAttachments = false;
                    cbSaveFoldersHier.Checked = true;
                    break;
                case ExportOutputFormat.Html_mht:
                    cbSaveAttachments.Checked = true;
                    cbSaveFoldersHier.Checked = true;
                    break;
                case ExportOutputFormat.MHT:
                    enableSaveFoldersHier = false;
                    cbSaveAttachments.Checked = true;
                    break;
                case ExportOutputFormat.PST:
                    cbSaveAttachments.Checked = true;
                    cbSaveFoldersHier.Checked = true;
                    enableLimitFileNames = true;
                    enableLimitFileSize = true;
                    break;
                case ExportOutputFormat.Rtf:
                    enableMD5 = false;
                    enableSaveFoldersHier = false;
                    cbSaveAttachments.Checked = true;
                    break;
                case ExportOutputFormat.EML:
                case ExportOutputFormat.Emlx:
                    enableXTags = true;
                    break;
            }
            Enable(cbSaveAttachments, enableAttachments);
            Enable(cbMD5Filenames, enableMD5);
            Enable(cbSaveFoldersHier, enableSaveFoldersHier);
            Enable(cbLimitFileNames, enableLimitFileNames);
            Enable(cbLimitFileSize, enableLimitFileSize);
            Enable(cbPutXTags, enableXTags);
            Enable(cbToSepFiles, separateFilesAllowed);
        }

        private static void Enable(CheckBox checkBox, bool enable)
        {
            checkBox.Enabled = enable;
            if (!enable)
                checkBox.Checked = false;
        }

        private void btAssignFileNames_Click(object sender, EventArgs e)
        {
            try
            {
                List<INode> sources = new List<INode>();
                foreach (INode node in exportWizard.SelectedNodes)
                    sources.Add(node);
                using (AssignNamesForm form = new AssignNamesForm(exportWizard, sources))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                        foreach (KeyValuePair<INode, string> name in form.names)
                            exportWizard.FileNames[name.Key] = name.Value;
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
