using GlacialComponents.Controls.GlacialTreeList;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Controls.Search.Nodes
{
    /// <summary>
    /// A part of a found item (a stream or an inner item) where the search matched, with an entry
    /// below it for each match position.
    /// </summary>
    public class SubUrlTreeNode : GTLTreeNode
    {
        private readonly SearchResultData.SubUrlData subUrlData;

        public SubUrlTreeNode(SearchResultData.SubUrlData subUrlData)
            : base(string.IsNullOrEmpty(subUrlData.StreamName) ? subUrlData.SubUrl : subUrlData.StreamName)
        {
            this.subUrlData = subUrlData;
            if (subUrlData.Positions != null)
                foreach (SearchResultData.SearchPosition position in subUrlData.Positions)
                    Nodes.Add(new PositionTreeNode(subUrlData, position));
        }

        public string SubUrl
        {
            get { return subUrlData.SubUrl; }
        }

        public SearchResultData.SubUrlData SubUrlData
        {
            get { return subUrlData; }
        }
    }
}
