/// <summary>
/// Callback that receives a provider of the currently selected nodes, to act on them as a group.
/// </summary>
public delegate void NodeGroupDelegate(CommanderControlLib.NodeControls.ContextMenus.IMultiSelectProvider nodes);
