using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of a bookmark: it has a tree entry in the bookmarks tree and the bookmark menu.
    /// </summary>
    public class BookmarkGuiFactory : DefaultGuiFactory
    {
        public override BaseTreeNode CreateTreeNode(INode node)
        {
            return new BaseTreeNode(node, this);
        }

        public override IContextMenu CreateContextMenu(INode node)
        {
            return new BookmarkContextMenu(node);
        }
    }
}
