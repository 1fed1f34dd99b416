using System;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.Forms;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Wizards.NewWizard.ExportWizard
{
    /// <summary>
    /// Export filters: whether to use them, and the filters themselves, edited in ExportFiltersForm.
    /// Confirmed filters go to the wizard's SearchInfo.
    /// </summary>
    public class FiltersPage : BasePage
    {
        private readonly CheckBox cbUseFilters = new CheckBox();
        private readonly Button buttonEdit = new Button();
        private SearchInfo searchInfo;

        public FiltersPage()
            : base()
        {
            HeaderTitle = Common.ResourceManager.GetHeader("EmailExportWizard.Filters.HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader("EmailExportWizard.Filters.HeaderText");
            ListViewItemText = HeaderTitle;
            cbUseFilters.Name = "cbUseFilters";
            cbUseFilters.Bounds = new Rectangle(10, 10, 400, 22);
            cbUseFilters.CheckedChanged += delegate { buttonEdit.Enabled = cbUseFilters.Checked; };
            buttonEdit.Text = Common.ResourceManager.GetHeader("EmailExportWizard.Filters.HeaderTitle") + "...";
            buttonEdit.Bounds = new Rectangle(10, 40, 160, 25);
            buttonEdit.Enabled = false;
            buttonEdit.Click += buttonEdit_Click;
            Label labelNOTE = new Label();
            labelNOTE.Name = "labelNOTE";
            labelNOTE.Bounds = new Rectangle(10, 76, 400, 60);
            Controls.AddRange(new Control[] { cbUseFilters, buttonEdit, labelNOTE });
            Common.GetHeaderFromResources("EmailExportWizard.Filters.", new Control[] { cbUseFilters, labelNOTE });
        }

        public bool UseFilters
        {
            get { return cbUseFilters.Checked; }
        }

        public override void FillData()
        {
            ((ExportWizard)wizard).SearchInfo = searchInfo;
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // The form edits the object in place, so it gets a copy of the confirmed one (the first
                // edit a new one), kept only on OK.
                SearchInfo edited = UtilsLib.Utills.DeepCopyUtil<SearchInfo>.DeepCopy(searchInfo) ?? new SearchInfo();
                using (ExportFiltersForm form = new ExportFiltersForm(edited))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        searchInfo = edited;
                        ((ExportWizard)wizard).SearchInfo = searchInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
