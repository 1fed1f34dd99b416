/*
 * Shows the indexing options for skipping archived and OLE storage data as checkboxes, and moves
 * them to and from an IndexingOptions object. The constructor tags each archive checkbox with an
 * integer type id and loads its captions from resources. LoadSettings then copies the stored
 * options into the checkboxes, and FillData writes the checkbox states back into the same stored
 * options. Archive checkboxes map to ids in SkipSpecificTypeList, the OLE storage checkbox maps to
 * a plugin name in SkipPluginsList, and the unknown-OLE checkbox maps to SkipUnknownOLE. The
 * unknown-OLE checkbox is disabled whenever the whole OLE storage plugin is skipped.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using P2CModel.NodesLogic;
using static P2CModel.Tasks.Storage.IndexTask;


namespace CommanderControlLib.Wizards.NewWizard.FileSortingWizard
{
    public class RecursiveOptionsPage : BasePage
    {
        #region Variables

        IndexingOptions indexingOptions;
        /// <summary>
        /// The archive checkboxes that LoadSettings and FillData walk through; each must carry an
        /// int Tag, or it is skipped with a trace message.
        /// </summary>
        List<CheckBox> archiveCheckboxes;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutMain;
        private GroupBox groupSkipOLEStorages;
        private CheckBox cbSkipOLEUnknown;
        private GroupBox groupArchivedData;
        private TableLayoutPanel tableLayoutArchive;
        private CheckBox cbSkipCABFiles;
        private CheckBox cbSkipCHMFiles;
        private CheckBox cbSkipMSIFiles;
        private TableLayoutPanel tableLayoutOLEStorage;
        private TableLayoutPanel tableLayoutOLEUnknown;
        private CheckBox cbSkipOLEStorage;
        private TableLayoutPanel tableLayoutPanel4;

        /// <summary>
        /// Plugin name that the OLE storage checkbox adds to or removes from SkipPluginsList.
        /// </summary>
        private string oleStoragePluginName = "storage_plugin";

        #endregion

        /// <summary>
        /// Exchanges the grid cells of two controls in the panel. Both positions are read first,
        /// and both controls are removed before re-adding, so each target cell is free when its new
        /// control is placed.
        /// </summary>
        private static void SwapControls(Control firstControl, Control secondControl, TableLayoutPanel panel)
        {
            TableLayoutPanelCellPosition firstPosition = panel.GetCellPosition(firstControl);
            TableLayoutPanelCellPosition secondPosition = panel.GetCellPosition(secondControl);
            panel.Controls.Remove(firstControl);
            panel.Controls.Remove(secondControl);
            panel.Controls.Add(secondControl, firstPosition.Column, firstPosition.Row);
            panel.Controls.Add(firstControl, secondPosition.Column, secondPosition.Row);
        }

        public RecursiveOptionsPage(ref IndexingOptions indexingOptions, StorageNode node)
        {
            InitializeComponent();

            this.indexingOptions = indexingOptions;

            HeaderTitle = Common.ResourceManager.GetHeader("FileSortingWizard.RecursiveOptionsPage" + ".HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeaderExt("FileSortingWizard.RecursiveOptionsPage" + ".HeaderText");
            ListViewItemText = Common.ResourceManager.GetHeader("FileSortingWizard.RecursiveOptionsPage" + ".ListViewItemText");

            // Type ids compared with SkipSpecificTypeList; they must be set before LoadSettings or
            // FillData run, because an untagged box is ignored there.
            cbSkipCHMFiles.Tag = 1217;
            cbSkipCABFiles.Tag = 1219;
            cbSkipMSIFiles.Tag = 1793;

            // Get headers for controls
            Common.GetHeaderFromResources("IndexingOptionsForm."
                , groupSkipOLEStorages
                , cbSkipOLEUnknown
                , groupArchivedData
                , cbSkipOLEStorage);

            // Get headers for checkboxes
            archiveCheckboxes = new List<CheckBox> { cbSkipCABFiles, cbSkipCHMFiles, cbSkipMSIFiles };
            Common.GetHeaderFromResources("IndexingOptionsForm.", archiveCheckboxes.ToArray());
        }

        public override void LoadSettings()
        {
            foreach (CheckBox cb in archiveCheckboxes)
            {
                if ((cb.Tag != null) && (cb.Tag is int))
                {
                    // A box ends up checked only when its id is in the list, so the designer's
                    // default of checked is overwritten either way.
                    cb.Checked = indexingOptions.SkipSpecificTypeList.Contains((int)cb.Tag);
                }
                else
                {
                    System.Diagnostics.Trace.Write("Tag value of Checkbox - " + cb.Name + " must be the value of detected type");
                }
            }

            cbSkipOLEStorage.Checked = indexingOptions.SkipPluginsList.Contains(oleStoragePluginName);
            cbSkipOLEUnknown.Checked = indexingOptions.SkipUnknownOLE;

            // Setting Checked raises CheckedChanged only when the value changes. The box starts
            // checked from the designer, so when the plugin is skipped no event fires, and the
            // unknown-OLE box has to be disabled here.
            if (cbSkipOLEStorage.Checked)
            {
                cbSkipOLEUnknown.Enabled = false;
            }
        }

        public override void FillData()
        {
            foreach (CheckBox cb in archiveCheckboxes)
            {
                if ((cb.Tag != null) && (cb.Tag is int))
                {
                    if (cb.Checked)
                    {
                        // The Contains guard keeps each id in the list once. For example, a
                        // checked CAB box adds 1219 only if it is not already there, and an
                        // unchecked CAB box removes 1219.
                        if(!indexingOptions.SkipSpecificTypeList.Contains((int)cb.Tag))
                            indexingOptions.SkipSpecificTypeList.Add((int)cb.Tag);
                    }
                    else
                    {
                        indexingOptions.SkipSpecificTypeList.Remove((int)cb.Tag);
                    }
                }
                else
                {
                    System.Diagnostics.Trace.Write("Tag value of Checkbox - " + cb.Name + " must be the value of detected type");
                }
            }

            if (cbSkipOLEStorage.Checked)
            {
                if (!indexingOptions.SkipPluginsList.Contains(oleStoragePluginName))
                    indexingOptions.SkipPluginsList.Add(oleStoragePluginName);
            }
            else
            {
                indexingOptions.SkipPluginsList.Remove(oleStoragePluginName);
            }
                      
            // Written even while the box is disabled, so its last checked state is kept.
            indexingOptions.SkipUnknownOLE = cbSkipOLEUnknown.Checked;
        }

        public override void SetOptions()
        {
            // Enabled only while the OLE storage plugin is not in the skip list, the same as the
            // rule in LoadSettings and the CheckedChanged handler; the last one to run decides.
            cbSkipOLEUnknown.Enabled = !indexingOptions.SkipPluginsList.Contains(oleStoragePluginName);
        }

        #region Event handlers

        private void archive_plugin_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The three archive boxes are enabled only while archive_plugin is in
                // SkipPluginsList. Errors go to OnProcessException instead of leaving the event
                // handler.
                cbSkipCHMFiles.Enabled = cbSkipMSIFiles.Enabled = cbSkipCABFiles.Enabled
                    = indexingOptions.SkipPluginsList.Contains("archive_plugin");
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void cbSkipOLEStorage_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbSkipOLEUnknown.Enabled = !cbSkipOLEStorage.Checked;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The archive group sits in row 0 and the OLE group in row 1 of the main table. Every
        /// checkbox starts checked until LoadSettings replaces the values.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.groupSkipOLEStorages = new System.Windows.Forms.GroupBox();
            this.tableLayoutOLEStorage = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutOLEUnknown = new System.Windows.Forms.TableLayoutPanel();
            this.cbSkipOLEUnknown = new System.Windows.Forms.CheckBox();
            this.cbSkipOLEStorage = new System.Windows.Forms.CheckBox();
            this.groupArchivedData = new System.Windows.Forms.GroupBox();
            this.tableLayoutArchive = new System.Windows.Forms.TableLayoutPanel();
            this.cbSkipCABFiles = new System.Windows.Forms.CheckBox();
            this.cbSkipCHMFiles = new System.Windows.Forms.CheckBox();
            this.cbSkipMSIFiles = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutMain.SuspendLayout();
            this.groupSkipOLEStorages.SuspendLayout();
            this.tableLayoutOLEStorage.SuspendLayout();
            this.tableLayoutOLEUnknown.SuspendLayout();
            this.groupArchivedData.SuspendLayout();
            this.tableLayoutArchive.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutMain
            // 
            this.tableLayoutMain.AutoSize = true;
            this.tableLayoutMain.ColumnCount = 1;
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutMain.Controls.Add(this.groupSkipOLEStorages, 0, 1);
            this.tableLayoutMain.Controls.Add(this.groupArchivedData, 0, 0);
            this.tableLayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutMain.Name = "tableLayoutMain";
            this.tableLayoutMain.RowCount = 3;
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutMain.Size = new System.Drawing.Size(410, 323);
            this.tableLayoutMain.TabIndex = 49;
            // 
            // groupSkipOLEStorages
            // 
            this.groupSkipOLEStorages.Controls.Add(this.tableLayoutOLEStorage);
            this.groupSkipOLEStorages.Location = new System.Drawing.Point(14, 112);
            this.groupSkipOLEStorages.Margin = new System.Windows.Forms.Padding(14, 3, 14, 3);
            this.groupSkipOLEStorages.Name = "groupSkipOLEStorages";
            this.groupSkipOLEStorages.Size = new System.Drawing.Size(380, 74);
            this.groupSkipOLEStorages.TabIndex = 47;
            this.groupSkipOLEStorages.TabStop = false;
            this.groupSkipOLEStorages.Text = "Skip OLE storages data";
            // 
            // tableLayoutOLEStorage
            // 
            this.tableLayoutOLEStorage.AutoSize = true;
            this.tableLayoutOLEStorage.ColumnCount = 1;
            this.tableLayoutOLEStorage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutOLEStorage.Controls.Add(this.tableLayoutOLEUnknown, 0, 1);
            this.tableLayoutOLEStorage.Controls.Add(this.cbSkipOLEStorage, 0, 0);
            this.tableLayoutOLEStorage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutOLEStorage.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutOLEStorage.Name = "tableLayoutOLEStorage";
            this.tableLayoutOLEStorage.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.tableLayoutOLEStorage.RowCount = 2;
            this.tableLayoutOLEStorage.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutOLEStorage.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutOLEStorage.Size = new System.Drawing.Size(374, 55);
            this.tableLayoutOLEStorage.TabIndex = 47;
            // 
            // tableLayoutOLEUnknown
            // 
            this.tableLayoutOLEUnknown.AutoSize = true;
            this.tableLayoutOLEUnknown.ColumnCount = 2;
            this.tableLayoutOLEUnknown.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5.135135F));
            this.tableLayoutOLEUnknown.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 94.86487F));
            this.tableLayoutOLEUnknown.Controls.Add(this.cbSkipOLEUnknown, 1, 0);
            this.tableLayoutOLEUnknown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutOLEUnknown.Location = new System.Drawing.Point(9, 26);
            this.tableLayoutOLEUnknown.Name = "tableLayoutOLEUnknown";
            this.tableLayoutOLEUnknown.RowCount = 1;
            this.tableLayoutOLEUnknown.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutOLEUnknown.Size = new System.Drawing.Size(356, 20);
            this.tableLayoutOLEUnknown.TabIndex = 0;
            // 
            // cbSkipOLEUnknown
            // 
            this.cbSkipOLEUnknown.AutoSize = true;
            this.cbSkipOLEUnknown.Checked = true;
            this.cbSkipOLEUnknown.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSkipOLEUnknown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbSkipOLEUnknown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbSkipOLEUnknown.Location = new System.Drawing.Point(21, 3);
            this.cbSkipOLEUnknown.Name = "cbSkipOLEUnknown";
            this.cbSkipOLEUnknown.Padding = new System.Windows.Forms.Padding(3);
            this.cbSkipOLEUnknown.Size = new System.Drawing.Size(332, 14);
            this.cbSkipOLEUnknown.TabIndex = 46;
            this.cbSkipOLEUnknown.Text = "cbSkipOLEUnknown";
            this.cbSkipOLEUnknown.UseVisualStyleBackColor = true;
            // 
            // cbSkipOLEStorage
            // 
            this.cbSkipOLEStorage.AutoSize = true;
            this.cbSkipOLEStorage.Checked = true;
            this.cbSkipOLEStorage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSkipOLEStorage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbSkipOLEStorage.Location = new System.Drawing.Point(9, 3);
            this.cbSkipOLEStorage.Name = "cbSkipOLEStorage";
            this.cbSkipOLEStorage.Size = new System.Drawing.Size(356, 17);
            this.cbSkipOLEStorage.TabIndex = 1;
            this.cbSkipOLEStorage.Text = "cbSkipOLEStorage";
            this.cbSkipOLEStorage.UseVisualStyleBackColor = true;
            this.cbSkipOLEStorage.CheckedChanged += new System.EventHandler(this.cbSkipOLEStorage_CheckedChanged);
            // 
            // groupArchivedData
            // 
            this.groupArchivedData.Controls.Add(this.tableLayoutArchive);
            this.groupArchivedData.Location = new System.Drawing.Point(14, 3);
            this.groupArchivedData.Margin = new System.Windows.Forms.Padding(14, 3, 14, 3);
            this.groupArchivedData.Name = "groupArchivedData";
            this.groupArchivedData.Size = new System.Drawing.Size(380, 103);
            this.groupArchivedData.TabIndex = 48;
            this.groupArchivedData.TabStop = false;
            this.groupArchivedData.Text = "Skip archived data";
            // 
            // tableLayoutArchive
            // 
            this.tableLayoutArchive.AutoSize = true;
            this.tableLayoutArchive.ColumnCount = 3;
            this.tableLayoutArchive.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutArchive.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutArchive.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutArchive.Controls.Add(this.cbSkipCABFiles, 0, 3);
            this.tableLayoutArchive.Controls.Add(this.cbSkipCHMFiles, 0, 2);
            this.tableLayoutArchive.Controls.Add(this.cbSkipMSIFiles, 0, 1);
            this.tableLayoutArchive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutArchive.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutArchive.Name = "tableLayoutArchive";
            this.tableLayoutArchive.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.tableLayoutArchive.RowCount = 6;
            this.tableLayoutArchive.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutArchive.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutArchive.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutArchive.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutArchive.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutArchive.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutArchive.Size = new System.Drawing.Size(374, 84);
            this.tableLayoutArchive.TabIndex = 1;
            // 
            // cbSkipCABFiles
            // 
            this.cbSkipCABFiles.AutoSize = true;
            this.cbSkipCABFiles.Checked = true;
            this.cbSkipCABFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSkipCABFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbSkipCABFiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbSkipCABFiles.Location = new System.Drawing.Point(9, 51);
            this.cbSkipCABFiles.Name = "cbSkipCABFiles";
            this.cbSkipCABFiles.Size = new System.Drawing.Size(165, 18);
            this.cbSkipCABFiles.TabIndex = 47;
            this.cbSkipCABFiles.Text = "cbSkipCABFiles";
            this.cbSkipCABFiles.UseVisualStyleBackColor = true;
            // 
            // cbSkipCHMFiles
            // 
            this.cbSkipCHMFiles.Checked = true;
            this.cbSkipCHMFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSkipCHMFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbSkipCHMFiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbSkipCHMFiles.Location = new System.Drawing.Point(9, 27);
            this.cbSkipCHMFiles.Name = "cbSkipCHMFiles";
            this.cbSkipCHMFiles.Size = new System.Drawing.Size(165, 18);
            this.cbSkipCHMFiles.TabIndex = 45;
            this.cbSkipCHMFiles.Text = "cbSkipCHMFiles";
            this.cbSkipCHMFiles.UseVisualStyleBackColor = true;
            // 
            // cbSkipMSIFiles
            // 
            this.cbSkipMSIFiles.AutoSize = true;
            this.cbSkipMSIFiles.Checked = true;
            this.cbSkipMSIFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSkipMSIFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbSkipMSIFiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbSkipMSIFiles.Location = new System.Drawing.Point(9, 3);
            this.cbSkipMSIFiles.Name = "cbSkipMSIFiles";
            this.cbSkipMSIFiles.Size = new System.Drawing.Size(165, 18);
            this.cbSkipMSIFiles.TabIndex = 45;
            this.cbSkipMSIFiles.Text = "cbSkipMSIFiles";
            this.cbSkipMSIFiles.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(376, 81);
            this.tableLayoutPanel4.TabIndex = 1;
            // 
            // RecursiveOptionsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutMain);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "RecursiveOptionsPage";
            this.tableLayoutMain.ResumeLayout(false);
            this.groupSkipOLEStorages.ResumeLayout(false);
            this.groupSkipOLEStorages.PerformLayout();
            this.tableLayoutOLEStorage.ResumeLayout(false);
            this.tableLayoutOLEStorage.PerformLayout();
            this.tableLayoutOLEUnknown.ResumeLayout(false);
            this.tableLayoutOLEUnknown.PerformLayout();
            this.groupArchivedData.ResumeLayout(false);
            this.groupArchivedData.PerformLayout();
            this.tableLayoutArchive.ResumeLayout(false);
            this.tableLayoutArchive.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
