using CommanderControlLib.NodeControls.ContextMenus;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of a bookmark folder: the default one with its own context menu.
    /// </summary>
    public class BookmarkFolderGuiFactory : DefaultGuiFactory
    {
        public override IContextMenu CreateContextMenu(INode node)
        {
            return new BookmarkContextMenu(node);
        }
    }
}
