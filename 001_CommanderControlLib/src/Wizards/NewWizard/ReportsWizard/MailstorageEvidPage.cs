using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using P2CModel.Reports;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    /// <summary>
    /// Report page of mail storages: which to include, the message properties shown, pictures, and
    /// exporting the messages (as EML or MHT) into the report folder.
    /// </summary>
    public class MailstorageEvidPage : ReportIncludePage
    {
        private readonly CheckBox checkBoxIncludeGraphics;
        private readonly CheckBox checkBoxExportToFolder;
        private readonly RadioButton radioButtonExportEml = new RadioButton();
        private readonly RadioButton radioButtonExportMht = new RadioButton();

        public MailstorageEvidPage()
            : base("ReportsWizard.MailstorageEvidPage.",
                new[] { "labelToInclude", "radioButtonMailAll", "radioButtonMailChecked", "radioButtonMailDontInclude" },
                "labelProperties",
                new[] { "Properties.NEMX.subject", "Properties.NEMX.from", "Properties.NEMX.to", "Properties.NEMX.cc",
                        "Properties.NEMX.bcc", "Properties.NEMX.creation_date", "Properties.NEMX.send_date",
                        "Properties.NEMX.received_date", "Properties.NEMX.modification_date", "Properties.NEMX.deleted_date",
                        "Properties.NEMX.message_size", "Properties.NEMX.priority", "Properties.NEMX.importance",
                        "Properties.NEMX.sensitivity", "Properties.NEMX.read", "Properties.NEMX.encrypted",
                        "Properties.NEMX.internet_message_id", "Properties.NEMX.body" })
        {
            checkBoxIncludeGraphics = AddCheckBox("checkBoxIncludeGraphics");
            checkBoxExportToFolder = AddCheckBox("checkBoxExportToFolder");
            Panel panelExport = new Panel();
            panelExport.Bounds = new Rectangle(36, checkBoxExportToFolder.Bottom, 380, 24);
            radioButtonExportEml.Text = Common.ResourceManager.GetHeader("ReportsWizard.MailstorageEvidPage.radioButtonExportEml");
            radioButtonExportMht.Text = Common.ResourceManager.GetHeader("ReportsWizard.MailstorageEvidPage.radioButtonExportMht");
            radioButtonExportEml.Bounds = new Rectangle(0, 0, 180, 22);
            radioButtonExportMht.Bounds = new Rectangle(190, 0, 180, 22);
            radioButtonExportEml.Checked = true;
            panelExport.Controls.Add(radioButtonExportEml);
            panelExport.Controls.Add(radioButtonExportMht);
            panelExport.Enabled = false;
            checkBoxExportToFolder.EnabledChanged += delegate { panelExport.Enabled = checkBoxExportToFolder.Enabled && checkBoxExportToFolder.Checked; };
            checkBoxExportToFolder.CheckedChanged += delegate { panelExport.Enabled = checkBoxExportToFolder.Enabled && checkBoxExportToFolder.Checked; };
            Controls.Add(panelExport);
        }

        public bool IncludeGraphix { get { return checkBoxIncludeGraphics.Checked; } }
        public bool ExportMessagesToFolder { get { return checkBoxExportToFolder.Checked; } }
        public ExportType ExportType { get { return radioButtonExportMht.Checked ? ExportType.mht_export : ExportType.eml_export; } }
        public List<string> MailPropertiesToAdd { get { return CheckedProperties(); } }

        public override void LoadSettings()
        {
            if (reportWizard.ReportSettings == null)
                return;
            LoadInclude(reportWizard.ReportSettings.IncludeNEMX, reportWizard.ReportSettings.MailPropertiesToAdd);
            checkBoxIncludeGraphics.Checked = reportWizard.ReportSettings.MailIncludeGraphix;
            checkBoxExportToFolder.Checked = reportWizard.ReportSettings.MailExportMessagesToFolder;
            radioButtonExportMht.Checked = reportWizard.ReportSettings.ExportType == ExportType.mht_export;
            radioButtonExportEml.Checked = !radioButtonExportMht.Checked;
        }
    }
}
