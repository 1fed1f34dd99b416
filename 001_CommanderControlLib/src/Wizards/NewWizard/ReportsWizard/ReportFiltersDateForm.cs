using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    /// <summary>
    /// Edits the file date filters of a report, starting from those the wizard holds; GetData gives
    /// the edited list.
    /// </summary>
    public class ReportFiltersDateForm : Form
    {
        private readonly ExtendedSearchFilter dateFilter = new ExtendedSearchFilter(true);

        public ReportFiltersDateForm(ReportsWizard reportWizard)
        {
            dateFilter.Location = new Point(8, 8);
            dateFilter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dateFilter.SearchFilters = reportWizard.filesPropertiesPage.SearchFilters;
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonOk.Bounds = new Rectangle(472, 148, 80, 25);
            buttonCancel.Bounds = new Rectangle(560, 148, 80, 25);
            buttonOk.Anchor = buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ClientSize = new Size(648, 181);
            Controls.AddRange(new Control[] { dateFilter, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Text = Common.ResourceManager.GetHeader("ReportsWizard.ReportFiltersForm.Header");
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public List<DateTimeFilter> GetData()
        {
            return dateFilter.SearchFilters;
        }
    }
}
