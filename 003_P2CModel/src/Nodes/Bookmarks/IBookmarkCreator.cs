using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Bookmarks
{
    /// <summary>
    /// Auxiliary interface for creating bookmarks.
    /// </summary>
    internal interface IBookmarkCreator
    {
        /// <summary>
        /// Creates a bookmark for a single node, or for each node of a collection.
        /// </summary>
        void CreateBookmark(INode node);
        void CreateMultipleBookmark(INodeCollection nodes);
    }
}
