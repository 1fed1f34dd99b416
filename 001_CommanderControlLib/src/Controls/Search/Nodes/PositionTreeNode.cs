using GlacialComponents.Controls.GlacialTreeList;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Controls.Search.Nodes
{
    /// <summary>
    /// One match of the search: its offset and length in the part of the item above it.
    /// </summary>
    public class PositionTreeNode : GTLTreeNode
    {
        private readonly SearchResultData.SubUrlData subUrlData;
        private readonly SearchResultData.SearchPosition searchPosition;

        public PositionTreeNode(SearchResultData.SubUrlData subUrlData, SearchResultData.SearchPosition searchPosition)
            : base(string.Format("{0} ({1})", searchPosition.Position, searchPosition.Length))
        {
            this.subUrlData = subUrlData;
            this.searchPosition = searchPosition;
        }

        public SearchResultData.SubUrlData SubUrlData
        {
            get { return subUrlData; }
        }

        public SearchResultData.SearchPosition SearchPosition
        {
            get { return searchPosition; }
        }
    }
}
