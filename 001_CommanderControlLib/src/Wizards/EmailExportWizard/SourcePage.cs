/*
 * Builds the source-selection page of the email export wizard: which mail storages to export,
 * which output format, and optional filters. The constructor fills the format list from the local
 * agent's plugins. It also gathers every NEMX storage under the given nodes into one reusable
 * browse dialog and shows the source names in a read-only box. Each user action writes its choice
 * into the owning EmailExportWizard, and FillData copies the browse dialog's final selection into
 * it. The filters dialog reference is shared between the click handler and CloseForms under
 * lock(this).
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using P2CModel.Model;
using P2CModel.NodesLogic;
using P2CModel.Tasks.Helpers;
using System.Drawing;
using System.Drawing.Text;
using P2CModel.NativeWrappers;
using CommanderControlLib.Forms;

namespace CommanderControlLib.Wizards.EmailExportWizard
{
    public class SourcePage : InteriorPage
    {
        /// <summary>
        /// Pairs a localized label with its export format; ToString returns the label so the
        /// ListBox displays it while the handler reads the format back.
        /// </summary>
        private class OutputFormatItem
        {
            public string text;
            public ExportOutputFormat format;

            public OutputFormatItem(string text, ExportOutputFormat format)
            {
                this.text = text;
                this.format = format;
            }

            public override string ToString()
            {
                return text;
            }
        }

        /// <summary>
        /// Created once in the constructor and reused on every Browse click, so the user's
        /// selection survives reopening; FillData and CloseForms both assume it exists.
        /// </summary>
        private SearchBrowseForm browseForm;
        /// <summary>
        /// Last filter set the user confirmed; stays null until the filters dialog first returns
        /// OK.
        /// </summary>
        private SearchInfo searchInfo;
        /// <summary>
        /// Non-null only while the filters dialog is showing; always read and written under
        /// lock(this).
        /// </summary>
        private ExportFiltersForm exportFiltersForm;
        List<PluginInfo> PluginList = null;
        /// <summary>
        /// Set to true when no known export plugin matched, leaving the format list empty.
        /// </summary>
        public bool PluginListEmpty = false;

        private System.ComponentModel.IContainer components = null;
        private Panel panelAll;
        private GroupBox groupBoxSource;
        private TableLayoutPanel tableLayoutPanelSource;
        private Button buttonBrowse;
        private TextBox textBoxSource;
        private GroupBox groupBoxOutputFormat;
        private TableLayoutPanel tableLayoutPanelOutputFormat;
        private ListBox listBoxOutputFormat;
        private Button buttonFilters;
        private TableLayoutPanel tableLayoutPanelFilters;
        private CheckBox checkBoxUseFilters;
        
        public SourcePage(INodeCollection sourceNodes)
        {
            // An empty collection throws before any control is created.
            if (sourceNodes.Count == 0)
                throw new Exception("No sources found");
 
            InitializeComponent();

            Title = Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.Title");
            Subtitle = Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.Subtitle");

            buttonBrowse.Text = Common.ResourceManager.GetHeader("Browse");

            // Each control's Text is looked up under "EmailExportWizard.SourcePage." plus its
            // Name, so renaming a control changes the resource key.
            GetHeaderFromResources(new Control[] { groupBoxSource, groupBoxOutputFormat, checkBoxUseFilters, buttonFilters });

            // A null result or unmatched plugin names add nothing. Matching names add entries in
            // plugin order, and a name reported twice gives two entries.
            PluginList = P2CModel.Model.Model.MainModel.ConnectionManager.LocalConnection.AgentInfoProcessor.GetPluginsInfo();
            if (PluginList != null)
            {
                foreach (PluginInfo pi in PluginList)
                {
                    switch (pi.Name)
                    {
                        case "eml_export":
                            listBoxOutputFormat.Items.Add(new OutputFormatItem(
                                Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.EML"),
                                ExportOutputFormat.EML)
                            );
                            break;
                        case "emx_export":
                            listBoxOutputFormat.Items.Add(new OutputFormatItem(
                                Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.EMX"),
                                ExportOutputFormat.EMX));
                            break;
                        case "pst_export":
                            listBoxOutputFormat.Items.Add(new OutputFormatItem(
                                Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.PST"),
                                ExportOutputFormat.PST)
                            );
                            break;
                        case "msg_export":
                            listBoxOutputFormat.Items.Add(new OutputFormatItem(
                                Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.MSG"),
                                ExportOutputFormat.MSG)
                            );
                            break;
                        case "att_export":
                            listBoxOutputFormat.Items.Add(new OutputFormatItem(
                                Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.AttachOnly"),
                                ExportOutputFormat.ATTACH)
                            );
                            break;
                        case "mht_export":
                            listBoxOutputFormat.Items.Add(new OutputFormatItem(
                                Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.MHT"),
                                ExportOutputFormat.MHT)
                            );
                            break;  
                    }
                }
            }
            // Also reached when the plugin list was null.
            if (listBoxOutputFormat.Items.Count == 0)
            {
                PluginListEmpty = true;
            }
			{
				// Source names are joined with "; " for display, e.g. nodes "A" and "B" build "A;
				// B; ".
				StringBuilder sourcesAdded = new StringBuilder();

                List<INode> browseNodes = new List<INode>();
				foreach (INode node in sourceNodes)
				{
                    FindNEMXStorages(node, browseNodes);
					sourcesAdded.Append(node.Name);
					sourcesAdded.Append("; ");
				}

				// Drops the trailing separator: "A; B; " has length 6, so two characters are
				// removed from index 4, leaving "A; B".
				if (sourcesAdded.Length > 1)
					sourcesAdded.Remove(sourcesAdded.Length - 2, 2);

				// browseNodes may be empty if no NEMX storage lies under the sources; it is passed
				// on unchanged.
				browseForm = new SearchBrowseForm(browseNodes, true);
            	browseForm.Icon = ImageKeeper.GetIcon("export");
            	browseForm.Text = Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.BrowseExportForm.Title");
            	textBoxSource.Text = sourcesAdded.ToString();
			}
        }

        /// <summary>
        /// Depth-first search that adds each StorageNode tagged "NEMX" to dest in visit order. A
        /// matching node's children are not searched, so nested NEMX storages under it are never
        /// added separately.
        /// </summary>
        private void FindNEMXStorages(INode source, List<P2CModel.NodesLogic.INode> dest)
        {
            if (source is StorageNode && P2CModel.NodesLogic.NodeTypeAttribute.GetNodeTypes(source).Contains("NEMX"))
            {
                dest.Add(source);
                return;
            }
            foreach (INode node in source.Nodes)
            {
                FindNEMXStorages(node, dest);
            }
        }

        private void GetHeaderFromResources(Control[] controls)
        {
            foreach (Control control in controls)
            {
                control.Text = Common.Model.ResourceManager.GetHeader("EmailExportWizard.SourcePage." + control.Name);
            }
        }

        /// <summary>
        /// The cast requires the wizard to be an EmailExportWizard. The list is cleared first so
        /// repeated calls don't accumulate nodes, and every selected node must be a StorageNode or
        /// the foreach cast throws.
        /// </summary>
        public override void FillData(BaseWizard wizard)
        {
            EmailExportWizard exportWizard = (EmailExportWizard)wizard;

            exportWizard.SelectedNodes.Clear();
            foreach (StorageNode node in browseForm.SelectedNodes)
            {
                exportWizard.SelectedNodes.Add(node);
            }

            exportWizard.ExportSubFolder = browseForm.Recursive;
        }

        /// <summary>
        /// The lock pairs with buttonFilters_Click so the dialog reference can't be swapped between
        /// the null check and Close.
        /// </summary>
        public void CloseForms()
        {
            browseForm.Close();

            lock (this)
            {
                if (exportFiltersForm != null)
                    exportFiltersForm.Close();
            }
        }

        private void SourcePage_Load(object sender, EventArgs e)
        {
            try
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which pushes the first format
                // to the wizard as the default.
                if (listBoxOutputFormat.Items.Count > 0)
                    listBoxOutputFormat.SelectedIndex = 0;
            }
            catch (Exception exc)
            {
                ExplorerManager.OnProcessException(exc);
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult dlgResult = DialogResult.None;

                try
                {
                    // Paired with the call in finally so the view lock is released even if the
                    // dialog throws.
                    ExplorerManager.OnOpenViewLock(true);

                    dlgResult = browseForm.ShowDialog(this.wizard);

                    // Only OK copies Recursive; Cancel leaves the wizard's value unchanged, though
                    // the reused dialog keeps whatever state it had.
                    if (dlgResult == DialogResult.OK)
                    {
                        ((EmailExportWizard)(object)wizard).Recursive = browseForm.Recursive;
                    }
                }
                finally
                {
                    ExplorerManager.OnOpenViewLock(false);
                }

            }
            catch (Exception exc)
            {
                ExplorerManager.OnProcessException(exc);
            }
        }

        private void listBoxOutputFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when nothing is selected, so no format is sent.
                if (listBoxOutputFormat.SelectedIndex != -1)
                    ((EmailExportWizard)(object)wizard).SetOutputFormat(((OutputFormatItem)listBoxOutputFormat.SelectedItem).format);
            }
            catch (Exception exc)
            {
                ExplorerManager.OnProcessException(exc);
            }
        }

        private void buttonFilters_Click(object sender, EventArgs e)
        {
            try
            {
                // The form edits the SearchInfo object it is given, so it gets a copy of the
                // confirmed one (the first time a fresh one), kept only if the user confirms.
                SearchInfo result = UtilsLib.Utills.DeepCopyUtil<SearchInfo>.DeepCopy(searchInfo);
                if (result == null)
                    result = new SearchInfo();


                lock (this)
                {
                    exportFiltersForm = new ExportFiltersForm(result);
                }
                // Modal: blocks until the dialog closes, either by the user or by CloseForms.
                DialogResult dlgResult = exportFiltersForm.ShowDialog(this.wizard);

                lock (this)
                {
                    exportFiltersForm = null;
                }
                // On Cancel the edited copy is discarded and both searchInfo and the wizard keep
                // their previous filters.
                if (dlgResult == DialogResult.OK)
                {
                    searchInfo = result;
                    ((EmailExportWizard)(object)wizard).SearchInfo = searchInfo;
                }
            }
            catch (Exception exc)
            {
                ExplorerManager.OnProcessException(exc);
            }
        }

        private void checkBoxUseFilters_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The Filters button is usable only while filtering is on; the designer starts it
                // disabled.
                buttonFilters.Enabled = checkBoxUseFilters.Checked;

                if (checkBoxUseFilters.Checked)
                {
                    // Re-checking restores the last confirmed filters; if none were confirmed, the
                    // wizard's SearchInfo is left as it is.
                    if (searchInfo != null)
                        ((EmailExportWizard)(object)wizard).SearchInfo = searchInfo;
                }
                else
                    ((EmailExportWizard)(object)wizard).SearchInfo = null;
            }
            catch (Exception exc)
            {
                ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Disposes designer-owned components before the base class disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Name values set here double as resource keys for
        /// GetHeaderFromResources, and SetChildIndex puts panelAll at index 0 of the page's
        /// controls, the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelAll = new Panel();
            this.tableLayoutPanelFilters = new TableLayoutPanel();
            this.buttonFilters = new Button();
            this.checkBoxUseFilters = new CheckBox();
            this.groupBoxOutputFormat = new GroupBox();
            this.tableLayoutPanelOutputFormat = new TableLayoutPanel();
            this.listBoxOutputFormat = new ListBox();
            this.groupBoxSource = new GroupBox();
            this.tableLayoutPanelSource = new TableLayoutPanel();
            this.buttonBrowse = new Button();
            this.textBoxSource = new TextBox();
            this.panelAll.SuspendLayout();
            this.tableLayoutPanelFilters.SuspendLayout();
            this.groupBoxOutputFormat.SuspendLayout();
            this.tableLayoutPanelOutputFormat.SuspendLayout();
            this.groupBoxSource.SuspendLayout();
            this.tableLayoutPanelSource.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAll
            // 
            this.panelAll.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelAll.Controls.Add(this.tableLayoutPanelFilters);
            this.panelAll.Controls.Add(this.groupBoxOutputFormat);
            this.panelAll.Controls.Add(this.groupBoxSource);
            this.panelAll.Location = new Point(0, 66);
            this.panelAll.Name = "panelAll";
            this.panelAll.Size = new Size(499, 257);
            this.panelAll.TabIndex = 1;
            // 
            // tableLayoutPanelFilters
            // 
            this.tableLayoutPanelFilters.ColumnCount = 4;
            this.tableLayoutPanelFilters.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            this.tableLayoutPanelFilters.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelFilters.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelFilters.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelFilters.Controls.Add(this.buttonFilters, 2, 0);
            this.tableLayoutPanelFilters.Controls.Add(this.checkBoxUseFilters, 1, 0);
            this.tableLayoutPanelFilters.Location = new Point(11, 59);
            this.tableLayoutPanelFilters.Name = "tableLayoutPanelFilters";
            this.tableLayoutPanelFilters.RowCount = 1;
            this.tableLayoutPanelFilters.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelFilters.Size = new Size(476, 28);
            this.tableLayoutPanelFilters.TabIndex = 6;
            // 
            // buttonFilters
            // 
            this.buttonFilters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonFilters.AutoSize = true;
            this.buttonFilters.Enabled = false;
            this.buttonFilters.FlatStyle = FlatStyle.System;
            this.buttonFilters.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.buttonFilters.Location = new Point(143, 3);
            this.buttonFilters.Name = "buttonFilters";
            this.buttonFilters.Size = new Size(78, 22);
            this.buttonFilters.TabIndex = 0;
            this.buttonFilters.Text = "buttonFilters";
            this.buttonFilters.UseVisualStyleBackColor = true;
            this.buttonFilters.Click += new EventHandler(this.buttonFilters_Click);
            // 
            // checkBoxUseFilters
            // 
            this.checkBoxUseFilters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkBoxUseFilters.AutoSize = true;
            this.checkBoxUseFilters.FlatStyle = FlatStyle.System;
            this.checkBoxUseFilters.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxUseFilters.Location = new Point(11, 3);
            this.checkBoxUseFilters.Name = "checkBoxUseFilters";
            this.checkBoxUseFilters.Size = new Size(126, 22);
            this.checkBoxUseFilters.TabIndex = 5;
            this.checkBoxUseFilters.Text = "checkBoxUseFilters";
            this.checkBoxUseFilters.UseVisualStyleBackColor = true;
            this.checkBoxUseFilters.CheckedChanged += new EventHandler(this.checkBoxUseFilters_CheckedChanged);
            // 
            // groupBoxOutputFormat
            // 
            this.groupBoxOutputFormat.Controls.Add(this.tableLayoutPanelOutputFormat);
            this.groupBoxOutputFormat.FlatStyle = FlatStyle.System;
            this.groupBoxOutputFormat.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.groupBoxOutputFormat.Location = new Point(8, 89);
            this.groupBoxOutputFormat.Name = "groupBoxOutputFormat";
            this.groupBoxOutputFormat.Size = new Size(482, 155);
            this.groupBoxOutputFormat.TabIndex = 4;
            this.groupBoxOutputFormat.TabStop = false;
            this.groupBoxOutputFormat.Text = "groupBoxOutputFormat";
            // 
            // tableLayoutPanelOutputFormat
            // 
            this.tableLayoutPanelOutputFormat.ColumnCount = 3;
            this.tableLayoutPanelOutputFormat.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            this.tableLayoutPanelOutputFormat.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelOutputFormat.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            this.tableLayoutPanelOutputFormat.Controls.Add(this.listBoxOutputFormat, 1, 2);
            this.tableLayoutPanelOutputFormat.Dock = DockStyle.Fill;
            this.tableLayoutPanelOutputFormat.Location = new Point(3, 16);
            this.tableLayoutPanelOutputFormat.Name = "tableLayoutPanelOutputFormat";
            this.tableLayoutPanelOutputFormat.RowCount = 3;
            this.tableLayoutPanelOutputFormat.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            this.tableLayoutPanelOutputFormat.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelOutputFormat.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelOutputFormat.Size = new Size(476, 136);
            this.tableLayoutPanelOutputFormat.TabIndex = 0;
            // 
            // listBoxOutputFormat
            // 
            this.listBoxOutputFormat.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxOutputFormat.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.listBoxOutputFormat.FormattingEnabled = true;
            this.listBoxOutputFormat.Location = new Point(11, 11);
            this.listBoxOutputFormat.Name = "listBoxOutputFormat";
            this.listBoxOutputFormat.Size = new Size(454, 121);
            this.listBoxOutputFormat.TabIndex = 4;
            this.listBoxOutputFormat.SelectedIndexChanged += new EventHandler(this.listBoxOutputFormat_SelectedIndexChanged);
            // 
            // groupBoxSource
            // 
            this.groupBoxSource.Controls.Add(this.tableLayoutPanelSource);
            this.groupBoxSource.FlatStyle = FlatStyle.System;
            this.groupBoxSource.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.groupBoxSource.Location = new Point(8, 6);
            this.groupBoxSource.Name = "groupBoxSource";
            this.groupBoxSource.Size = new Size(482, 50);
            this.groupBoxSource.TabIndex = 3;
            this.groupBoxSource.TabStop = false;
            this.groupBoxSource.Text = "groupBoxSource";
            // 
            // tableLayoutPanelSource
            // 
            this.tableLayoutPanelSource.ColumnCount = 4;
            this.tableLayoutPanelSource.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            this.tableLayoutPanelSource.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelSource.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelSource.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelSource.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelSource.Controls.Add(this.buttonBrowse, 2, 1);
            this.tableLayoutPanelSource.Controls.Add(this.textBoxSource, 1, 1);
            this.tableLayoutPanelSource.Dock = DockStyle.Fill;
            this.tableLayoutPanelSource.Location = new Point(3, 16);
            this.tableLayoutPanelSource.Name = "tableLayoutPanelSource";
            this.tableLayoutPanelSource.RowCount = 3;
            this.tableLayoutPanelSource.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanelSource.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelSource.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanelSource.Size = new Size(476, 31);
            this.tableLayoutPanelSource.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.AutoSize = true;
            this.buttonBrowse.Dock = DockStyle.Fill;
            this.buttonBrowse.FlatStyle = FlatStyle.System;
            this.buttonBrowse.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.buttonBrowse.Location = new Point(377, 4);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(86, 23);
            this.buttonBrowse.TabIndex = 0;
            this.buttonBrowse.Text = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxSource
            // 
            this.textBoxSource.Dock = DockStyle.Fill;
            this.textBoxSource.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.textBoxSource.Location = new Point(11, 4);
            this.textBoxSource.Name = "textBoxSource";
            this.textBoxSource.ReadOnly = true;
            this.textBoxSource.Size = new Size(360, 20);
            this.textBoxSource.TabIndex = 1;
            // 
            // SourcePage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelAll);
            this.Name = "SourcePage";
            this.Load += new EventHandler(this.SourcePage_Load);
            this.Controls.SetChildIndex(this.panelAll, 0);
            this.panelAll.ResumeLayout(false);
            this.tableLayoutPanelFilters.ResumeLayout(false);
            this.tableLayoutPanelFilters.PerformLayout();
            this.groupBoxOutputFormat.ResumeLayout(false);
            this.tableLayoutPanelOutputFormat.ResumeLayout(false);
            this.groupBoxSource.ResumeLayout(false);
            this.tableLayoutPanelSource.ResumeLayout(false);
            this.tableLayoutPanelSource.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
