/*
 * Inherits every default GUI product and replaces only the context menu, which it builds for the
 * given node.
 */
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using CommanderControlLib.NodeControls.ContextMenus;

namespace CommanderControlLib.NodeControls
{
	public class MountPointGuiFactory : DefaultGuiFactory
	{
		public override IContextMenu CreateContextMenu(INode node)
		{
			return new MountPointContextMenu(node);
		}
	}
}
