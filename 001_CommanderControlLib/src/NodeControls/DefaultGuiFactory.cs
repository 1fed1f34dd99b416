using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.ListControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.TreeControls;
using CommanderControlLib.Views;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of nodes that no other factory claims: containers get a tree entry, every node a
    /// list entry and the default context menu, and a container opens as the list of its children,
    /// or as their grid when its node type says GridOptions (mail folders).
    /// </summary>
    public class DefaultGuiFactory : IGuiFactory
    {
        private readonly ISelectProcessor selectProcessor = new DefaultSelectProcessor();

        public virtual BaseTreeNode CreateTreeNode(INode node)
        {
            return node.IsContainer ? new BaseTreeNode(node, this) : null;
        }

        public virtual BaseListNode CreateListNode(INode node)
        {
            return new BaseListNode(node, this);
        }

        public virtual IContextMenu CreateContextMenu(INode node)
        {
            return new DefaultContextMenu(node);
        }

        public virtual BaseView CreateView(INode node)
        {
            if (NodeTypeAttribute.ContainsNodeType(node, "GridOptions"))
                return new GridView(node, true, false);
            return new ExplorerView(node);
        }

        public virtual ISelectProcessor GetSelectProcessor()
        {
            return selectProcessor;
        }

        public virtual IColumnsGenerator GetColumnsGenerator()
        {
            return new BaseListNode.ColumnsGenerator();
        }

        public virtual BaseGridItem CreateGridItem(INode node, IGridColumnsGenerator columnsGenerator)
        {
            return columnsGenerator.CreateGridItem(node);
        }

        public virtual IGridColumnsGenerator CreateGridColumnsGenerator(INode node)
        {
            return new BaseGridColumnsGenerator(node);
        }

        public virtual IStatusBarTextProvider GetStatusBarTextProvider(INode node)
        {
            return node as IStatusBarTextProvider;
        }
    }
}
