using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.ContextMenus.Hashes;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of an attached Tallevio database: the default one with the Tallevio menu.
    /// </summary>
    public class TallevioRootGuiFactory : DefaultGuiFactory
    {
        public override IContextMenu CreateContextMenu(INode node)
        {
            return new TallevioRootContextMenu(node);
        }
    }
}
