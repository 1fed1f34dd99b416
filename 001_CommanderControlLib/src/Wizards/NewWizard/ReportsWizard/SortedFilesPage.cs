using System.Windows.Forms;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    /// <summary>Report page of sorted files: which to include, and whether the checked ones are exported.</summary>
    public class SortedFilesPage : ReportIncludePage
    {
        private readonly CheckBox checkBoxExportFiles;

        public SortedFilesPage()
            : base("ReportsWizard.SortedFilesPage.",
                new[] { "labelSortedFilesToInclude", "radioButtonIncludeAll", "radioButtonIncludeChecked", "radioButtonDontInclude" },
                null, null)
        {
            checkBoxExportFiles = AddCheckBox("checkBoxExportFiles");
        }

        public bool ExportCheckedFiles { get { return checkBoxExportFiles.Checked; } }

        public override void LoadSettings()
        {
            if (reportWizard.ReportSettings == null)
                return;
            LoadInclude(reportWizard.ReportSettings.IncludeSortedFiles, null);
            checkBoxExportFiles.Checked = reportWizard.ReportSettings.ExportSortedFiles;
        }
    }
}
