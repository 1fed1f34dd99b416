using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.ListControls;
using CommanderControlLib.NodeControls.TreeControls;
using CommanderControlLib.Views;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// INode visualization ab stract factory
    /// </summary>
    public interface IGuiFactory
    {
        /// <summary>
        /// Creates a tree node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        BaseTreeNode CreateTreeNode(INode node);

        /// <summary>
        /// Creates the list node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        BaseListNode CreateListNode(INode node);

        /// <summary>
        /// Creates a context menu.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        ContextMenus.IContextMenu CreateContextMenu(INode node);

        /// <summary>
        /// Creates a view.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        BaseView CreateView(INode node);

        /// <summary>
        /// Gets the select processor.
        /// </summary>
        /// <returns></returns>
        SelectProcessors.ISelectProcessor GetSelectProcessor();

        /// <summary>
        /// Gets the columns generator.
        /// </summary>
        /// <returns></returns>
        IColumnsGenerator GetColumnsGenerator();

        /// <summary>
        /// Creates the grid item.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="columnsGenerator">The columns generator.</param>
        /// <returns></returns>
        BaseGridItem CreateGridItem(INode node, IGridColumnsGenerator columnsGenerator);

        /// <summary>
        /// Creates the grid columns generator.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        IGridColumnsGenerator CreateGridColumnsGenerator(INode node);

        /// <summary>
        /// Gets the status bar text provider.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        IStatusBarTextProvider GetStatusBarTextProvider(INode node);
    }
}
