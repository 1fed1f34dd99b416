using System.Drawing;
using System.Windows.Forms;

namespace RennoVia.Controls.TalnelorTreeView
{
	/// <summary>
	/// Tree whose TalnelorTreeNodes draw themselves: expand sign, picture, three-state check box
	/// and text, each region starting at its offset in regions (ordered as NodeRegion). A mouse
	/// press goes to the node under it.
	/// </summary>
	public class TalnelorTreeView : TreeView
	{
		public Point[] regions;
		public ImageList imageListPlusMinus = new ImageList();
		public ImageList imageListCheckBox = new ImageList();

		public TalnelorTreeView()
		{
			int w = SystemInformation.SmallIconSize.Width;
			regions = new Point[] { new Point(0, 0), new Point(w, 0), new Point(2 * w, 0), new Point(3 * w, 0) };
			imageListPlusMinus.Images.Add(Sign(false));
			imageListPlusMinus.Images.Add(Sign(true));
			foreach (ButtonState state in new[] { ButtonState.Normal, ButtonState.Checked, ButtonState.Checked | ButtonState.Inactive })
			{
				Bitmap box = new Bitmap(w, w);
				using (Graphics g = Graphics.FromImage(box))
					ControlPaint.DrawCheckBox(g, 1, 1, w - 2, w - 2, state | ButtonState.Flat);
				imageListCheckBox.Images.Add(box);
			}
			DrawMode = TreeViewDrawMode.OwnerDrawAll;
		}

		// The expand sign: a box with a minus, or a plus when collapsed.
		private static Bitmap Sign(bool plus)
		{
			int w = SystemInformation.SmallIconSize.Width;
			Bitmap sign = new Bitmap(w, w);
			using (Graphics g = Graphics.FromImage(sign))
			{
				g.DrawRectangle(Pens.Gray, 3, 3, w - 7, w - 7);
				g.DrawLine(Pens.Black, 5, w / 2 - 1, w - 6, w / 2 - 1);
				if (plus)
					g.DrawLine(Pens.Black, w / 2 - 1, 5, w / 2 - 1, w - 6);
			}
			return sign;
		}

		protected override void OnDrawNode(DrawTreeNodeEventArgs e)
		{
			TalnelorTreeNode node = e.Node as TalnelorTreeNode;
			if (node == null)
				e.DrawDefault = true;
			else
				node.Repaint(e.Graphics);
			base.OnDrawNode(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			TalnelorTreeNode node = GetNodeAt(e.X, e.Y) as TalnelorTreeNode;
			if (node != null)
				node.OnMouseDown(e);
		}
	}
}
