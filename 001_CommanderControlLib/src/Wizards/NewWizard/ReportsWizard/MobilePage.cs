/*
 * A wizard page offering two three-way choices, one for DS cases and one for iPhone backups, each
 * choosing to include all items, only checked items, or none. LoadSettings copies saved report
 * settings into the radio buttons, FillData reads the buttons back into the public IncludeDSCase
 * and IncludeIPhoneBackup fields, and SetActiveStatus enables or disables each group from its own
 * flag. Each group sits in its own table panel, so WinForms treats the two as separate radio
 * groups.
 */
using System.Windows.Forms;
using CommanderControlLib.Wizards.NewWizard;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    /// <summary>
    /// Represents mobile pages.
    /// </summary>
    public partial class MobilePage : ReportBasePage
    {
        /// <summary>
        /// Set only by FillData; until FillData runs it holds the enum's default value.
        /// </summary>
        public P2CModel.Reports.Including IncludeDSCase;
        public P2CModel.Reports.Including IncludeIPhoneBackup;

        /// <summary>
        /// Initializes a new instance of the <see cref="MobilePage"/> class.
        /// </summary>
        /// <param name="reportWizardSettings">The report wizard settings.</param>
        public MobilePage(ReportWizardSettings reportWizardSettings)
        {
            InitializeComponent();

            // Only the iPhone group's child controls and the separator are hidden; the DS group is
            // always shown.
            if (!reportWizardSettings.IsVisibleIPhoneBackupMobilePage)
            {
                radioButtonIPhoneDont.Visible = false;
                radioButtonIPhoneAll.Visible = false;
                labelIPhone.Visible = false;
                radioButtonIPhoneCheched.Visible = false;
                tableLayoutSeparatorOleArh.Visible = false;
            }

            HeaderTitle = Common.ResourceManager.GetHeader("ReportsWizard.MobilePage.HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader("ReportsWizard.MobilePage.HeaderText");
            ListViewItemText = Common.ResourceManager.GetHeader("ReportsWizard.MobilePage.HeaderTitle");

            // The label and radio button texts are looked up under resource keys that start with
            // this prefix.
            Common.GetHeaderFromResources("ReportsWizard.MobilePage.", new Control[] { labelDS, radioButtonDSCheched, radioButtonDSAll, radioButtonDSDont, labelIPhone, radioButtonIPhoneCheched, radioButtonIPhoneAll, radioButtonIPhoneDont });
        }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        public override void LoadSettings()
        {
            // With no wizard or no settings nothing changes, so the designer default stays
            // selected: the "checked only" button in each group.
            if (reportWizard != null && reportWizard.ReportSettings != null)
            {
                // Only IncludeAll and IncludeNo are handled; any other value, such as
                // IncludeChecked, keeps the default button. Checking one button clears the others
                // in its group.
                if (reportWizard.ReportSettings.IncludeDSCase == P2CModel.Reports.Including.IncludeAll)
                {
                    radioButtonDSAll.Checked = true;
                }
                else if (reportWizard.ReportSettings.IncludeDSCase == P2CModel.Reports.Including.IncludeNo)
                {
                    radioButtonDSDont.Checked = true;
                }
                if (reportWizard.ReportSettings.IncludeIPhoneBackup == P2CModel.Reports.Including.IncludeAll)
                {
                    radioButtonIPhoneAll.Checked = true;
                }
                else if (reportWizard.ReportSettings.IncludeIPhoneBackup == P2CModel.Reports.Including.IncludeNo)
                {
                    radioButtonIPhoneDont.Checked = true;
                }
            }
        }

        /// <summary>
        /// Fills the data.
        /// </summary>
        public override void FillData()
        {
            // Any state where neither the All nor the Cheched button is checked maps to IncludeNo,
            // including the case where all three are cleared.
            if (radioButtonDSAll.Checked)
            {
                IncludeDSCase = P2CModel.Reports.Including.IncludeAll;
            }
            else if (radioButtonDSCheched.Checked)
            {
                IncludeDSCase = P2CModel.Reports.Including.IncludeChecked;
            }
            else
            {
                IncludeDSCase = P2CModel.Reports.Including.IncludeNo;
            }

            if (radioButtonIPhoneAll.Checked)
            {
                IncludeIPhoneBackup = P2CModel.Reports.Including.IncludeAll;
            }
            else if (radioButtonIPhoneCheched.Checked)
            {
                IncludeIPhoneBackup = P2CModel.Reports.Including.IncludeChecked;
            }
            else
            {
                IncludeIPhoneBackup = P2CModel.Reports.Including.IncludeNo;
            }
        }

        /// <summary>
        /// Sets the active status, depending on DS case and IPhone Backup checked state.
        /// </summary>
        /// <param name="isDSCase"></param>
        /// <param name="isIPhoneBackup"></param>
        public void SetActiveStatus(bool isDSCase, bool isIPhoneBackup)
        {
            if (reportWizard == null)
            {
                // The wizard reference is resolved lazily here. It stays null if wizard is not a
                // ReportsWizard, and LoadSettings then does nothing.
                reportWizard = wizard as ReportsWizard;
            }
            if (!isDSCase && !isIPhoneBackup)
            {
                active = false;
                // Controls holds only the page's direct children, such as tableLayoutMain; a
                // disabled container also shows its children as disabled.
                foreach (Control c in Controls)
                {
                    c.Enabled = false;
                }
            }
            else
            {
                active = true;
                foreach (Control c in Controls)
                {
                    c.Enabled = true;
                }
                // After everything is re-enabled, each group follows its own flag. For example,
                // with isDSCase true and isIPhoneBackup false, the DS buttons are usable and the
                // iPhone ones are greyed out.
                radioButtonIPhoneAll.Enabled = radioButtonIPhoneCheched.Enabled = radioButtonIPhoneDont.Enabled = labelIPhone.Enabled = isIPhoneBackup;
                radioButtonDSAll.Enabled = radioButtonDSCheched.Enabled = radioButtonDSDont.Enabled = labelDS.Enabled = isDSCase;
            }

            // This is passed true whenever either flag is set, matching the active value assigned
            // above.
            SetControlEnabling(isDSCase || isIPhoneBackup);
        }
    }
}
