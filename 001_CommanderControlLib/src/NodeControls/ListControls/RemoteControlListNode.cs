/*
 * A list node whose double-click or Return key, raised from an ExplorerView, opens container nodes
 * by making them the view's active node; thumbnails are turned off, and mouse-up and selection do
 * nothing.
 */
using System;
using System.Windows.Forms;
using CommanderControlLib.Views;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ListControls
{
	public class RemoteControlListNode : BaseListNode
	{
		public RemoteControlListNode( INode node, IGuiFactory factory )
			: base( node, factory )
		{
		}

		protected override bool ThumbnailsShowingEnable
		{
			get { return false; }
		}


		public override void OnDoubleClick( object sender, EventArgs e )
		{
			var control = sender as ExplorerView;
			// Nothing happens unless the sender is an ExplorerView and the node is a container.
			if (control != null && node.IsContainer )
			{
				control.ChangeActiveNode( node );
			}
		}

		public override void OnKeyUp( object sender, KeyEventArgs e )
		{
			var control = sender as ExplorerView;
			// KeyData includes modifier keys, so Shift+Return or Ctrl+Return will not match.
			if (control != null && e.KeyData == Keys.Return && node.IsContainer)
			{
				control.ChangeActiveNode( node );
			}
		}

		public override void OnMouseUp( object sender, MouseEventArgs e )
		{
			
		}

		public override void OnSelected( object sender, EventArgs e )
		{
		}
	}
}
