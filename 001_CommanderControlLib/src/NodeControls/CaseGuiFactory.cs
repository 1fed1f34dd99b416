using CommanderControlLib.NodeControls.ContextMenus;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of the case node: the default one with the case menu.
    /// </summary>
    public class CaseGuiFactory : DefaultGuiFactory
    {
        public override IContextMenu CreateContextMenu(INode node)
        {
            return new CaseContextMenu(node);
        }
    }
}
