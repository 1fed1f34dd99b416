using System.Windows.Forms;
using CommanderControlLib.Wizards.NewWizard;

namespace CommanderControlLib.Wizards.SearchWizard
{
    /// <summary>
    /// Last settings page: go on after errors, and what to do when the export is done (open the
    /// output folder, open the result in the program, close the program).
    /// </summary>
    public class CommonPage : BasePage
    {
        private const string prefix = "SearchWizard.CommonPage.";

        private readonly CheckBox cbContinueOnError = new CheckBox();
        private readonly CheckBox cbOpenFolder = new CheckBox();
        private readonly CheckBox cbOpenResult = new CheckBox();
        private readonly CheckBox cbCloseEmx = new CheckBox();

        public CommonPage(SearchWizard wizard, bool isStandalone)
            : base(wizard)
        {
            HeaderTitle = Common.ResourceManager.GetHeader(prefix + "HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader(prefix + "HeaderText");
            ListViewItemText = Common.ResourceManager.GetHeader(prefix + "ListViewItemText");

            ToolTip toolTip = new ToolTip();
            Label lbContinueOnError = new Label { Name = "lbContinueOnError" };
            Control[] controls = { cbContinueOnError, lbContinueOnError, cbOpenFolder, cbOpenResult, cbCloseEmx };
            string[] names = { "cbContinueOnError", "lbContinueOnError", "cbOpenFolder", "cbOpenResult", "cbCloseEmx" };
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].Name = names[i];
                controls[i].Text = Common.ResourceManager.GetHeader(prefix + names[i]);
                controls[i].SetBounds(16, 16 + i * 30, 480, 24);
                if (controls[i] is CheckBox)
                    toolTip.SetToolTip(controls[i], Common.ResourceManager.GetHeader(prefix + names[i] + ".toolTip"));
                Controls.Add(controls[i]);
            }
            cbContinueOnError.Checked = true;
            // Closing the program only means something when the wizard runs on its own.
            cbCloseEmx.Visible = !isStandalone;
        }

        public override void FillData()
        {
            SearchWizard w = (SearchWizard)wizard;
            w.skipErrors = cbContinueOnError.Checked;
            w.openResultFolder = cbOpenFolder.Checked;
            w.openResult = cbOpenResult.Checked;
            w.closeEmx = cbCloseEmx.Visible && cbCloseEmx.Checked;
        }
    }
}
