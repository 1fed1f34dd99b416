using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.ContextMenus.Hashes;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of an attached hash database that cannot be used (missing or of another
    /// version): it has no children to show, and its menu can detach it.
    /// </summary>
    public class WrongDatabaseGuiFactory : DefaultGuiFactory
    {
        public override IContextMenu CreateContextMenu(INode node)
        {
            return new TablesRootContextMenu(node);
        }
    }
}
