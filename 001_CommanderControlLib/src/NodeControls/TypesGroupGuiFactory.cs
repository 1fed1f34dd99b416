/*
 * GUI factory for type-group and report-result nodes. The grid columns switch between a Tallevio
 * report layout and the index-result layout, depending on the node. Views and context menus are
 * built for each node, and each factory instance returns one shared select processor.
 */
using P2CModel.Nodes.Types;
using P2CModel.NodesLogic;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.Views;
using CommanderControlLib.NodeControls.SelectProcessors;

namespace CommanderControlLib.NodeControls
{
    class TypesGroupGuiFactory : DefaultGuiFactory
    {
        /// <summary>
        /// Created together with the factory; every GetSelectProcessor call on this instance
        /// returns this same object.
        /// </summary>
        TypesGroupSelectProcessor selectProcessor = new TypesGroupSelectProcessor();

        public override IGridColumnsGenerator CreateGridColumnsGenerator(INode node)
        {
            if (((ReportResultsNode)node).IsTallevio)
            {
                return new TallevioReportResultColumnGenerator(node);
            }
            return new IndexResultGridColumnGenerator(node);
        }
        public override BaseView CreateView(INode node)
        {
            return new TypesGroupNodeView((TypesGroupNode)node);
        }

        public override IContextMenu CreateContextMenu(INode node)
        {
            return new ReportResultContextMenu(node);
        }

        public override ISelectProcessor GetSelectProcessor()
        {
            return selectProcessor;
        }
    }
}
