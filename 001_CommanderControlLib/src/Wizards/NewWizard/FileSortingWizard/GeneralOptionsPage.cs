/*
 * Builds the general page of the file-sorting wizard, which maps four feature types to check
 * boxes. The constructor sets default check states from the requested features. LoadSettings then
 * narrows them by what the storage node allows, and FillData copies the final states into the
 * options passed in. Two CheckedChanged handlers tie the disk-hash box and the OCR language list
 * to their parent boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static P2CModel.Tasks.Storage.IndexTask;
using DevExpress.XtraEditors;
using P2CModel.NodesLogic;
using P2CTypes;
using CommanderControlLib.Controls;

namespace CommanderControlLib.Wizards.NewWizard.FileSortingWizard
{
    public partial class GeneralOptionsPage : BasePage
    {
        private IndexingOptions indexingOptions;
        private StorageNode node;

        /// <summary>
        /// LoadSettings and FillData work only through this map, so a feature not added here is
        /// never set or disabled by the page.
        /// </summary>
        private Dictionary<FeatureType, CheckBox> featureCheckBoxMap = new Dictionary<FeatureType, CheckBox>();

        public GeneralOptionsPage(ref IndexingOptions indexingOptions, StorageNode node, List<FeatureType> featuresIncludeByDefault)
        {
            this.InitializeComponent();
            this.indexingOptions = indexingOptions;
            // Assigned before the boxes are checked below, because checking the sort-data box
            // raises checkEditSortData_CheckedChanged, which reads this.node.
            this.node = node;
            this.HeaderTitle = Common.ResourceManager.GetHeaderExt("FileSortingWizard.MainOptinsForm.HeaderTitle");
            this.HeaderText = Common.ResourceManager.GetHeader("FileSortingWizard.MainOptinsForm.HeaderText");
            this.ListViewItemText = Common.ResourceManager.GetHeader("FileSortingWizard.MainOptinsForm.ListViewItemText");

            Common.GetHeaderFromResources("IndexingOptionsForm.", new Control[] {
                checkEditSortData, checkBoxIndexDiskHash, checkEditIndexKeywords, checkEditOCR, lbLanguage, checkEditMalware});

            featureCheckBoxMap.Add(FeatureType.ProcessFileContents, checkEditSortData);
            featureCheckBoxMap.Add(FeatureType.IndexKeywords, checkEditIndexKeywords);
            featureCheckBoxMap.Add(FeatureType.OCR, checkEditOCR);
            featureCheckBoxMap.Add(FeatureType.Malware, checkEditMalware);
            foreach (var pair in featureCheckBoxMap)
            {
                // The mask contains each of the four mapped keys, so isVisible is true for every
                // entry.
                bool isVisible = (FeatureType.ProcessFileContents | FeatureType.IndexKeywords | FeatureType.OCR | FeatureType.Malware).HasFlag(pair.Key);
                pair.Value.Visible = isVisible;
                // A null list leaves every box unchecked, and an empty list checks all four.
                // Otherwise only listed features are checked: a list holding just OCR checks only
                // the OCR box.
                pair.Value.Checked = isVisible && featuresIncludeByDefault != null && 
                    (featuresIncludeByDefault.Count == 0 || featuresIncludeByDefault.Contains(pair.Key));
            }
            CommanderControlLib.Controls.Utils.FillComboBoxLanguageOCR(cbLanguage, Common.Config.DefaultLanguageOCR);
        }

        public override void LoadSettings()
        {
            // With no node, the constructor's defaults stay as they are.
            if (this.node != null)
            {
                if (!NodeTypeAttribute.ContainsNodeType(this.node, "FS"))
                {
                    this.checkBoxIndexDiskHash.Checked = false;
                    this.checkBoxIndexDiskHash.Enabled = false;
                }
                CheckBox cb;
                // Features already recorded on the node's IndexFolder are unchecked and locked.
                // When that list is non-empty, the CanBeIndexed and CanBeFullTextSearch checks
                // below are skipped.
                if (node.IndexFolder != null && node.IndexFolder.Features.Count > 0)
                {
                    foreach (FeatureType featureType in node.IndexFolder.Features)
                    {
                        cb = null;
                        if (featureCheckBoxMap.TryGetValue(featureType, out cb))
                        {
                            cb.Checked = false;
                            cb.Enabled = false;
                        }
                    }
                }
                else
                {
                    // A node that cannot be indexed keeps only the keyword box usable. If it also
                    // cannot be full-text searched, the keyword box is disabled too, leaving every
                    // box disabled.
                    if (!node.CanBeIndexed)
                    {
                        foreach (var pair in featureCheckBoxMap)
                        {
                            if (pair.Key != FeatureType.IndexKeywords)
                            {
                                pair.Value.Checked = false;
                                pair.Value.Enabled = false;
                            }
                        }
                    }
                    if (!node.CanBeFullTextSearch)
                    {
                        if (featureCheckBoxMap.TryGetValue(FeatureType.IndexKeywords, out cb))
                        {
                            cb.Checked = false;
                            cb.Enabled = false;
                        }
                    }
                }
            }
        }

        public override void FillData()
        {
            // Both hash flags follow the sort-data box.
            indexingOptions.CalcMD5 = this.checkEditSortData.Checked;
            indexingOptions.CalcSha1 = this.checkEditSortData.Checked;
            // A checked but disabled disk-hash box counts as false.
            indexingOptions.IndexDiskHash = checkBoxIndexDiskHash.Enabled && checkBoxIndexDiskHash.Checked;
            if (cbLanguage.Items.Count > 0)
            {
                indexingOptions.LanguageOCR = ((CommanderControlLib.Controls.Utils.OCRLanguageInfo)cbLanguage.SelectedItem).LangId;
            }
            // Rebuilt from scratch, so boxes that LoadSettings unchecked are left out.
            indexingOptions.FeatureToProcess.Clear();
            foreach (var pair in featureCheckBoxMap)
            {
                if (pair.Value.Checked)
                {
                    indexingOptions.FeatureToProcess.Add(pair.Key);
                }
            }
        }

        private void checkEditSortData_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // For file-system nodes, the disk-hash box is usable only while sorting is
                // checked; for other nodes it keeps its disabled state. Exceptions go to the
                // explorer manager instead of propagating.
                if (NodeTypeAttribute.ContainsNodeType(this.node, "FS"))
                    this.checkBoxIndexDiskHash.Enabled = this.checkEditSortData.Checked;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void checkEditOCR_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The language combo starts disabled in the designer and follows the OCR box from
                // here on.
                cbLanguage.Enabled = checkEditOCR.Checked;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
