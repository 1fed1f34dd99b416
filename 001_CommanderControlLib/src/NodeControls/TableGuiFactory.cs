using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.ContextMenus.Hashes;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of a group of an MD5 group database: the default one with its own context menu.
    /// </summary>
    public class TableGuiFactory : DefaultGuiFactory
    {
        public override IContextMenu CreateContextMenu(INode node)
        {
            return new TableContextMenu(node);
        }
    }
}
