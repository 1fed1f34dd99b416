using System.Collections.Generic;
using System.Windows.Forms;

namespace CommanderControlLib.Controls.Search
{
    /// <summary>
    /// The tabs of a search document, one page for each search tab, kept in the order added.
    /// </summary>
    public class SearchTabControl : TabControl
    {
        private readonly List<ISearchTab> searchTabList = new List<ISearchTab>();

        public List<ISearchTab> SearchTabList
        {
            get { return searchTabList; }
        }

        public void AddSearchTab(ISearchTab searchTab)
        {
            Control control = (Control)searchTab;
            TabPage page = new TabPage(searchTab.TabName);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            TabPages.Add(page);
            searchTabList.Add(searchTab);
        }
    }
}
