using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    /// <summary>Report page of the case log: add it to the report, and export it beside the report.</summary>
    public class SupplementaryFilesPage : ReportBasePage
    {
        private readonly CheckBox checkBoxAddCaseLog = new CheckBox();
        private readonly CheckBox checkBoxExportCaseLog = new CheckBox();

        public SupplementaryFilesPage()
        {
            const string prefix = "ReportsWizard.SupplementaryFilesPage.";
            HeaderTitle = Common.ResourceManager.GetHeader(prefix + "HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader(prefix + "HeaderText");
            ListViewItemText = HeaderTitle;
            Label labelCaseLog = new Label();
            labelCaseLog.Name = "labelCaseLog";
            labelCaseLog.Bounds = new Rectangle(8, 8, 420, 18);
            checkBoxAddCaseLog.Name = "checkBoxAddCaseLog";
            checkBoxAddCaseLog.Bounds = new Rectangle(20, 30, 400, 22);
            checkBoxExportCaseLog.Name = "checkBoxExportCaseLog";
            checkBoxExportCaseLog.Bounds = new Rectangle(36, 54, 384, 22);
            checkBoxExportCaseLog.Enabled = false;
            checkBoxAddCaseLog.CheckedChanged += delegate
            {
                checkBoxExportCaseLog.Enabled = checkBoxAddCaseLog.Checked;
                if (!checkBoxAddCaseLog.Checked)
                    checkBoxExportCaseLog.Checked = false;
            };
            Label labelNote = new Label();
            labelNote.Name = "labelNote";
            labelNote.Bounds = new Rectangle(8, 84, 420, 40);
            Controls.AddRange(new Control[] { labelCaseLog, checkBoxAddCaseLog, checkBoxExportCaseLog, labelNote });
            Common.GetHeaderFromResources(prefix, new Control[] { labelCaseLog, checkBoxAddCaseLog, checkBoxExportCaseLog, labelNote });
        }

        public bool IncludeCaseLog { get { return checkBoxAddCaseLog.Checked; } }
        public bool ExportCaseLog { get { return checkBoxExportCaseLog.Checked; } }

        public override void LoadSettings()
        {
            if (reportWizard.ReportSettings == null)
                return;
            checkBoxAddCaseLog.Checked = reportWizard.ReportSettings.IncludeCaseLog;
            checkBoxExportCaseLog.Checked = reportWizard.ReportSettings.ExportCaseLog;
        }
    }
}
