/*
 * Binds the image-analysis part of an IndexingOptions object to the file-sorting wizard page. The
 * constructor loads localized captions and syncs which controls are enabled. LoadSettings copies
 * the options into the controls, ValidatePage checks the min/max ranges, and FillData writes the
 * control values back to the same options object. The checkbox handlers keep each filter group
 * enabled only while its checkbox is checked.
 */
using System;
using System.Windows.Forms;
using static P2CModel.Tasks.Storage.IndexTask;
using UtilsLib;

namespace CommanderControlLib.Wizards.NewWizard.FileSortingWizard
{
    public partial class IAPage : BasePage
    {
        /// <summary>
        /// Object read by LoadSettings and written by FillData; it is set once in the constructor.
        /// </summary>
        private IndexingOptions indexingOptions;

        public IAPage(ref IndexingOptions indexingOptions)
        {
            InitializeComponent();

            this.indexingOptions = indexingOptions;

            HeaderTitle = Common.ResourceManager.GetHeader("FileSortingWizard.IAPage.HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader("FileSortingWizard.IAPage.HeaderText");
            ListViewItemText = Common.ResourceManager.GetHeader("FileSortingWizard.IAPage.ListViewItemText");

            // Subscribed here rather than in the designer, so setting Checked = true during
            // InitializeComponent raises no event for this handler.
            checkBoxImageAnalyzer.CheckedChanged +=new EventHandler(checkBoxImageAnalyzer_CheckedChanged);

            // Localizes each control listed, using keys that start with the shared
            // "IndexingOptionsForm." prefix.
            Common.GetHeaderFromResources("IndexingOptionsForm.", new Control[]
                                         {
                                             engineSensitivityGroup, 
                                             engineSensitivity,
                                             labelMinValue,
                                             labelMaxValue,
                                             checkBoxSize,
                                             FileSizeGroup,
                                             labelFromSize, 
                                             labelToSize,
                                             checkBoxResolution,
                                             ImageSizeGroup,
                                             labelFromImage, 
                                             labelToImage,
                                             checkBoxImageAnalyzer
                                         }
                                        );

            // Applies the enabled states for the initial checked value, because the subscription
            // above came after that value was set.
            checkBoxImageAnalyzer_CheckedChanged(this, null);
        }

        public override void LoadSettings()
        {
            // Setting Checked raises CheckedChanged when the value changes, so the handlers below
            // update the enabled states as the values load.
            checkBoxImageAnalyzer.Checked = indexingOptions.UseImageAnalyzer;
            engineSensitivity.Value = indexingOptions.EngineSensitivity;

            checkBoxSize.Checked = indexingOptions.UseFileFilter;
            // NumericUpDown throws ArgumentOutOfRangeException for values outside its range, here
            // 0 to 2000000 for file sizes and 0 to 300000 for image dimensions.
            MinFileSize.Value = (decimal)indexingOptions.MinFileSize;
            MaxFileSize.Value = (decimal)indexingOptions.MaxFileSize;

            checkBoxResolution.Checked = indexingOptions.UseImageFilter;
            MinImageW.Value = (decimal)indexingOptions.MinImageW;
            MaxImageW.Value = (decimal)indexingOptions.MaxImageW;

            MinImageH.Value = (decimal)indexingOptions.MinImageH;
            MaxImageH.Value = (decimal)indexingOptions.MaxImageH;

            // Setting TrackBar.Value in code does not raise Scroll, so the text box is refreshed
            // here by hand.
            engineTextValue.Text = engineSensitivity.Value.ToString();
        }

        public override void SetOptions()
        {
            // Enables each group from its own checkbox alone, without looking at
            // checkBoxImageAnalyzer.
            ImageSizeGroup.Enabled = checkBoxResolution.Checked;
            FileSizeGroup.Enabled = checkBoxSize.Checked;
        }

        public override void FillData()
        {
            indexingOptions.UseImageAnalyzer = checkBoxImageAnalyzer.Checked;
            indexingOptions.EngineSensitivity = engineSensitivity.Value;
            indexingOptions.UseFileFilter = checkBoxSize.Checked;
            // The casts from decimal to int keep the whole numbers that these controls hold, since
            // they show no decimal places and their maxima fit in an int.
            indexingOptions.MinFileSize = (int)MinFileSize.Value;
            indexingOptions.MaxFileSize = (int)MaxFileSize.Value;

            indexingOptions.UseImageFilter = checkBoxResolution.Checked;
            indexingOptions.MinImageW = (int)MinImageW.Value;
            indexingOptions.MaxImageW = (int)MaxImageW.Value;
            indexingOptions.MinImageH = (int)MinImageH.Value;
            indexingOptions.MaxImageH = (int)MaxImageH.Value;
        }

        public override bool ValidatePage()
        {
            // Checks the range only while the size filter is on. For example, with From 500 and To
            // 100 it shows a warning and returns false, so the page is not accepted.
            if(checkBoxSize.Checked && ((int)MinFileSize.Value > (int)MaxFileSize.Value))
            {
                MessageBox.Show(Common.ResourceManager.GetMessage("WrongSizeParameters"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (checkBoxResolution.Checked)
            {
                // Width and height are checked separately, and either reversed pair fails the
                // page.
                if (((int)MinImageW.Value > (int)MaxImageW.Value) || ((int)MinImageH.Value > (int)MaxImageH.Value))
                {
                    MessageBox.Show(Common.ResourceManager.GetMessage("WrongResolutionParameters"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            
            return true;
        }

        #region Client

        /// <summary>
        /// The analyzer checkbox gates everything else. Each group is enabled only when both the
        /// analyzer checkbox and that group's own checkbox are checked.
        /// </summary>
        private void checkBoxImageAnalyzer_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                engineSensitivityGroup.Enabled = checkBoxImageAnalyzer.Checked;
                checkBoxSize.Enabled = checkBoxImageAnalyzer.Checked;
                checkBoxResolution.Enabled = checkBoxImageAnalyzer.Checked;

                // With the analyzer checked but checkBoxSize unchecked, this gives false, so the
                // size inputs stay disabled.
                FileSizeGroup.Enabled = checkBoxImageAnalyzer.Checked && checkBoxSize.Checked;
                ImageSizeGroup.Enabled = checkBoxImageAnalyzer.Checked && checkBoxResolution.Checked;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void engineSensitivity_Scroll(object sender, EventArgs e)
        {
            try
            {
                engineTextValue.Text = engineSensitivity.Value.ToString();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void checkBoxSize_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Sets the group only from checkBoxSize, without checking checkBoxImageAnalyzer.
                FileSizeGroup.Enabled = checkBoxSize.Checked;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void checkBoxResolution_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                ImageSizeGroup.Enabled = checkBoxResolution.Checked;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        #endregion       
    }
}
