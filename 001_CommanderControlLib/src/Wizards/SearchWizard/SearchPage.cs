using System.Windows.Forms;
using CommanderControlLib.Controls.Search.Tabs;
using CommanderControlLib.Wizards.NewWizard;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Wizards.SearchWizard
{
    /// <summary>
    /// What the wizard searches for in the sources: the search text and its options, as in the
    /// common tab of the search document.
    /// </summary>
    public class SearchPage : BasePage
    {
        private readonly StCommon searchTab = new StCommon();

        public SearchPage()
        {
            HeaderTitle = Common.ResourceManager.GetHeader("SearchWizard.Filters.HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader("SearchWizard.Filters.HeaderText");
            ListViewItemText = Common.ResourceManager.GetHeader("SearchControl.tabPageCommon");
            searchTab.Dock = DockStyle.Fill;
            Controls.Add(searchTab);
        }

        public override bool ValidatePage()
        {
            return !active || searchTab.IsDataValid(false);
        }

        public override void FillData()
        {
            SearchInfo searchInfo = new SearchInfo();
            searchTab.GetData(ref searchInfo);
            ((SearchWizard)wizard).SearchInfo = searchInfo;
        }
    }
}
