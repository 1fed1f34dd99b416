using GlacialComponents.Controls.GlacialTreeList;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Controls.Search.Nodes
{
    /// <summary>
    /// A found item in the search results tree: its name (or URL), checked as the result is, with
    /// an entry below it for each place in it where the search matched.
    /// </summary>
    public class SearchResultTreeNode : GTLTreeNode
    {
        private readonly SearchResultData data;

        public SearchResultTreeNode(SearchResultData data)
            : base(string.IsNullOrEmpty(data.Name) ? data.Url : data.Name)
        {
            this.data = data;
            CheckState = data.IsChecked ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
            foreach (SearchResultData.SubUrlData subUrl in data.SubUrls)
                Nodes.Add(new SubUrlTreeNode(subUrl));
        }

        public SearchResultData Data
        {
            get { return data; }
        }
    }
}
