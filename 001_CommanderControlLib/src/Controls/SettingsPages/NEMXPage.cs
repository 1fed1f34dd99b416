/*
 * Builds a mail-storage settings page from a common tab and one child control per format. The
 * constructor reads Common.Config.NEMXSettings into the check boxes, text box and number box, and
 * ApplyChanges reads them back into a new settings object that replaces the stored one.
 * InitializeComponent must run first, because the header lookup needs the control names it sets
 * and the child controls are added to the tab pages it creates. Only the common and PST tabs stay
 * in the tab control, but the EDB, NSF and GroupWise controls are still filled and read.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using CommanderControlLib.Controls.SettingsPages.NEMXControls;
namespace CommanderControlLib.Controls.SettingsPages
{
    public partial class NEMXPage : BaseSettingsPage
    {
        #region fields
       /// <summary>
       /// Each child control is created here, then docked to fill its tab page in the constructor.
       /// </summary>
       EDBPageControl ebdPage = new EDBPageControl ();
        NSFPageControl nsfPage = new NSFPageControl();
        GroupWisePageControl groupWisePage = new GroupWisePageControl();
        PSTPageControl pstPage = new PSTPageControl();
        public NEMXPage()
        {
            this.InitializeComponent();
            // Each control's Text becomes a resource header keyed by "NEMXPage." plus its Name,
            // for example "NEMXPage.checkBoxRowMode".
            GetHeaderFromResources(new Control[] { tabPageCommon, tabPageEDB, tabPageNSF, tabPageGroupWise, tabPagePST,checkBoxRowMode,checkBoxShowCorruptedWarning});
            ebdPage.Dock = DockStyle.Fill;
            nsfPage.Dock = DockStyle.Fill;
            groupWisePage.Dock = DockStyle.Fill;
            pstPage.Dock = DockStyle.Fill;

            tabPageEDB.Controls.Add(ebdPage);
            tabPageNSF.Controls.Add(nsfPage);
            tabPageGroupWise.Controls.Add(groupWisePage);
            tabPagePST.Controls.Add(pstPage);
            var config = Common.Config.NEMXSettings;
            checkBoxRowMode.Checked = config.RawMode;
            checkBoxShowCorruptedWarning.Checked = config.ShowCorruptedWarning;

            ebdPage. checkBoxEDBSkipPages.Checked = config.EDBSkipPages;
            ebdPage.checkBoxEDBCheckLogicalStructure.Checked = config.EDBCheckLogicalStructure;
            ebdPage.checkBoxEDBIgnoreSignature.Checked = config.EDBIgnoreSignature;
            ebdPage.checkBoxEDBMessLimit.Checked = config.EDBMessLimit;
            // NumericUpDown.Value throws if the stored limit lies outside the control's Minimum to
            // Maximum range.
            ebdPage.nudEDBMessLimit.Value = config.EDBMessLimitValue;

            nsfPage.textBoxNSFUserName.Text = config.NSFUserName;
            nsfPage.checkBoxNSFRemoveDBQuotaLimit.Checked = config.NSFRemoveDBQuotaLimit;
            nsfPage.checkBoxNSFCreateMisView.Checked = config.NSFCreateMisView;
            nsfPage.checkBoxNSFUseLotus.Checked = config.NSFUseLotus;

            groupWisePage.checkBoxGroupWiseMap.Checked = config.GroupWiseMap;
            groupWisePage.checkBoxPopulateBothSendAndRecieved.Checked = config.GroupWisePopulateBothSendAndRecieved;
            groupWisePage.checkBoxCreateHtmlBody.Checked = config.GroupWiseCreateHtmlBody;

            pstPage.checkBoxPSTScanDeletedMessages.Checked = config.PSTScanDeletedMessages;


             // The removed tabs keep their filled controls, so ApplyChanges writes their loaded
             // values back unchanged.
             tabControlEmailBases.Controls.Remove(tabPageEDB);
            tabControlEmailBases.Controls.Remove(tabPageGroupWise);
            tabControlEmailBases.Controls.Remove(tabPageNSF);
        }

        public string GetHelpUrl()
        {
            // The tabs are tested in a fixed order and the first visible one picks the help page;
            // if none of these is visible, for example on the common tab, the general page is
            // returned.
            if (tabPageEDB.Visible)
                return "/EDB_Settings.htm";
            if(tabPageGroupWise.Visible)
                return "/LotusNotes_Settings.htm";
            if (tabPageNSF.Visible)
                return "/NSF_Settings.htm";
            if (tabPagePST.Visible)
                return "/PST_settings.htm";
            return "/Setting_mailstorage_options.htm";
        }

        #endregion
        #region ISettingsPage Interface
        public override string Title
        {
            get { return Common.ResourceManager.GetHeader("NEMXPage.Title"); }
        }
        public override string IconName
        {
            get { return "Options.mailbox"; }
        }
        public override void ApplyChanges()
        {
            // A fresh object is assigned as a whole, so any NEMXSettings member not set below
            // keeps what new NEMXSettings() gives it, not its earlier stored value.
            var config = new NEMXSettings();

            config.RawMode = checkBoxRowMode.Checked;
            config.ShowCorruptedWarning = checkBoxShowCorruptedWarning.Checked;

            config.EDBSkipPages = ebdPage.checkBoxEDBSkipPages.Checked ;
            config.EDBCheckLogicalStructure = ebdPage.checkBoxEDBCheckLogicalStructure.Checked;
            config.EDBIgnoreSignature =  ebdPage.checkBoxEDBIgnoreSignature.Checked;
            config.EDBMessLimit= ebdPage.checkBoxEDBMessLimit.Checked;
            config.EDBMessLimitValue = ebdPage.nudEDBMessLimit.Value;

            config.NSFUserName = nsfPage.textBoxNSFUserName.Text  ;
            config.NSFRemoveDBQuotaLimit = nsfPage.checkBoxNSFRemoveDBQuotaLimit.Checked;
            config.NSFCreateMisView = nsfPage.checkBoxNSFCreateMisView.Checked;
            config.NSFUseLotus =  nsfPage.checkBoxNSFUseLotus.Checked;

            config.GroupWiseMap =groupWisePage.checkBoxGroupWiseMap.Checked ;
            config.GroupWisePopulateBothSendAndRecieved =  groupWisePage.checkBoxPopulateBothSendAndRecieved.Checked;
            config.GroupWiseCreateHtmlBody =  groupWisePage.checkBoxCreateHtmlBody.Checked;
            config.PSTScanDeletedMessages = pstPage.checkBoxPSTScanDeletedMessages.Checked ;

            Common.Config.NEMXSettings = config;
        }
        private void GetHeaderFromResources(Control[] controls)
        {
            foreach (Control control in controls)
            {
                // GetHeader is passed the full key, so renaming a control in the designer changes
                // which resource text it gets.
                control.Text = Common.Model.ResourceManager.GetHeader("NEMXPage." + control.Name);
            }
        }
        #endregion
    }
}
