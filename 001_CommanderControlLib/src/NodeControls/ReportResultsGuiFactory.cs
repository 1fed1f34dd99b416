/*
 * Differs from its base only by this override, which returns the same ReportResultContextMenu type
 * that the base already builds.
 */
using P2CModel.NodesLogic;
using CommanderControlLib.NodeControls.ContextMenus;

namespace CommanderControlLib.NodeControls
{
    class ReportResultsGuiFactory : TypesGroupGuiFactory
    {
        public override IContextMenu CreateContextMenu(INode node)
        {
            return new ReportResultContextMenu(node);
        }
    }
}
