using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ContextMenus
{
    /// <summary>
    /// Supplies the current selection to context menus and group actions.
    /// </summary>
    public interface IMultiSelectProvider
    {
        /// <summary>
        /// Gets the selected nodes.
        /// </summary>
        /// <value>The selected nodes.</value>
        INodeCollection SelectedNodes { get; }
    }
}
