/*
 * A tree node with a three-state checkbox that it draws itself, together with dotted connector
 * lines, a plus/minus sign, a node image and its text. Drawing uses the image lists and region
 * offsets owned by TalnelorTreeView. Checking a node pushes the new state down to every
 * descendant, then recomputes each ancestor from its children. A mouse click is mapped to a node
 * region by its X position, and painting recurses through all child nodes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using NodeRegion = RennoVia.Controls.TalnelorTreeView.NodeRegion;
using System.Windows.Forms;

namespace BraviDex.Controls
{
	/// <summary>
	/// Summary description for TalnelorTreeNode.
	/// </summary>
	public class TalnelorTreeNode : System.Windows.Forms.TreeNode
	{
		/// <summary>
		/// Kept apart from the base TreeNode.Checked property. Repaint picks the checkbox image
		/// from this value.
		/// </summary>
		protected CheckState nodeCheckState;

		public TalnelorTreeNode()
		{
		}
    
		public TalnelorTreeNode (string szName, int nImageIndex, int nSelectedImageIndex) : base (szName, nImageIndex, nSelectedImageIndex)
		{
		}

		public virtual CheckState CheckStatus
		{
			get {return nodeCheckState;}
			set {nodeCheckState = value;}
		}

		/// <summary>
		/// Unchecked becomes Checked, Checked becomes Unchecked, and Indeterminate becomes Checked,
		/// so clicking a partly checked node checks its whole branch. Does nothing while the owning
		/// view is locked.
		/// </summary>
		protected virtual void OnCheck()
		{
			if (TreeView is TalnelorTreeView && ((TalnelorTreeView)TreeView).Locked) return;

			switch (nodeCheckState)
			{
				case CheckState.Unchecked:
					nodeCheckState = CheckState.Checked;
					break;
				case CheckState.Checked:
					nodeCheckState = CheckState.Unchecked;
					break;
				case CheckState.Indeterminate:
					nodeCheckState = CheckState.Checked;
					break;
			}

			UpDateChildNodes (Nodes, nodeCheckState);
			UpDateParentNode (Parent as TalnelorTreeNode);
			TreeView.Refresh();
		}
    
		/// <summary>
		/// An indeterminate state is never pushed down, since it only describes a mix of child
		/// states. Each child is cast to TalnelorTreeNode, so any other node type here throws.
		/// </summary>
		protected void UpDateChildNodes (TreeNodeCollection nodes, CheckState nodeCheckState)
		{
			if (nodes == null) return;
			if (CheckState.Indeterminate == nodeCheckState) return;

			for (int i=0; i<nodes.Count; i++)
			{
				(nodes[i] as TalnelorTreeNode).CheckStatus = nodeCheckState;
				(nodes[i] as TalnelorTreeNode).UpDateChildNodes (nodes[i].Nodes, nodeCheckState);
			}
		}

		/// <summary>
		/// Recomputes this node from its children, then recomputes its ancestors; a leaf keeps its
		/// own state. If the children are Checked and Unchecked, the node becomes Indeterminate. If
		/// all children are Checked, it becomes Checked. If none is Checked, it becomes Unchecked.
		/// An Indeterminate child counts as not checked, so a node whose children are all
		/// Indeterminate ends up Unchecked.
		/// </summary>
		public void UpDate()
		{
			if (Nodes.Count != 0)
			{
				bool allIndefChild = true;
				CheckStatus = CheckState.Unchecked;

				// The foreach casts every child, so any child that is not a TalnelorTreeNode
				// throws here.
				foreach (TalnelorTreeNode node in Nodes)
				{
					if (node.CheckStatus == CheckState.Checked) CheckStatus = CheckState.Indeterminate;
					else allIndefChild = false;
				}

				if (CheckState.Indeterminate == CheckStatus)
				{
					if (allIndefChild) CheckStatus = CheckState.Checked;
				}
			}

			UpDateParentNode (Parent as TalnelorTreeNode);
		}
    
		/// <summary>
		/// Applies the same rule as UpDate to the given node, then repeats it up to the root. The
		/// recursion stops at a null parent or a parent that is not a TalnelorTreeNode.
		/// </summary>
		protected void UpDateParentNode (TalnelorTreeNode node)
		{
			if (node == null) { return; }

			bool allIndefChild = true;
			node.CheckStatus = CheckState.Unchecked;

			for (int i=0; i<node.Nodes.Count; i++)
			{
				if ((node.Nodes[i] as TalnelorTreeNode).CheckStatus == CheckState.Checked) node.CheckStatus = CheckState.Indeterminate;
				else allIndefChild = false;
			}

			if (CheckState.Indeterminate == node.CheckStatus)
			{
				if (allIndefChild) node.CheckStatus = CheckState.Checked;
			}

			UpDateParentNode (node.Parent as TalnelorTreeNode);
		}

		/// <summary>
		/// Sets the state directly, without the lock check that OnCheck makes. An Indeterminate
		/// status is stored but not pushed down to the children.
		/// </summary>
		public virtual void UpDate (CheckState status)
		{
			nodeCheckState = status;
			UpDateChildNodes (Nodes, nodeCheckState);
			UpDateParentNode (Parent as TalnelorTreeNode);
			TreeView.Refresh();
		}

		/// <summary>
		/// Starts from NR_TEXT and keeps the highest region index whose offset plus Bounds.X lies
		/// left of the click. regions is the table chosen by the view's last OnPaint. Clicks in the
		/// expand and picture regions do nothing here.
		/// </summary>
		public virtual void OnMouseDown (MouseEventArgs e)
		{
			TalnelorTreeView treeView = (TalnelorTreeView)TreeView;
			NodeRegion nodeRegion = NodeRegion.NR_TEXT;

			for (int i=0; i<treeView.regions.Length; i++)
			{
				Point pt = treeView.regions[i];
				if(e.X > pt.X + Bounds.X) nodeRegion = (NodeRegion)i;
			}

			switch (nodeRegion)
			{
				case NodeRegion.NR_CHECKBOX		: OnCheck(); break;
				case NodeRegion.NR_TEXT			: TreeView.Refresh(); break;
				case NodeRegion.NR_EXPAND_COLLAPSE		:
				case NodeRegion.NR_PICTURE				: break;
					
			}
		}

		/// <summary>
		/// Draws the connector lines for a node with children. When the node is visible, it also
		/// draws the sign, checkbox, image and text at Bounds plus the region offsets. It then
		/// recurses into every child, including children of collapsed nodes; only IsVisible decides
		/// whether those children are drawn.
		/// </summary>
		public void Repaint (System.Drawing.Graphics g)
		{
			TalnelorTreeView treeView = (TalnelorTreeView)TreeView;
			Font font = TreeView.Font;
			
			if (Nodes.Count>0) // if node has children - repaint length from node to first lower node 
			{
			
			HatchBrush hatchBrush = new HatchBrush (HatchStyle.Percent50, Color.Gray, Color.White);
			Pen dashPen = new Pen (hatchBrush);

			
				
				Point start, end;
				// point on expand/collapse region
				ImageAttributes ia = new ImageAttributes();
				ia.SetColorKey(Color.Transparent, Color.Transparent);
				int iWidth = SystemInformation.SmallIconSize.Width;
				int iHeight = SystemInformation.SmallIconSize.Height;
				Point  rightBottom = new Point(treeView.regions[(int)NodeRegion.NR_EXPAND_COLLAPSE].X+Bounds.X,Bounds.Y);
				Rectangle expandRect = new Rectangle (rightBottom,SystemInformation.SmallIconSize);

				// find end of vertical line from root node
				TalnelorTreeNode prevNode = (TalnelorTreeNode)PrevNode;
				int startY=0;
				
				// The line starts at the vertical middle of the previous sibling. A first child
				// starts at its own top, and a first root node starts at its own middle, so no
				// line is drawn above it.
				if (prevNode != null)
					startY = prevNode.Bounds.Top + prevNode.Bounds.Height/2;
				else 
				{
					startY = Bounds.Top;
					if (Parent == null) startY += Bounds.Height/2;
				}
				start = new Point(expandRect.Left+expandRect.Width/2, startY); 

				TalnelorTreeNode nextNode = (TalnelorTreeNode)NextNode;
				int endY=0;

				if (nextNode != null) 
					endY = nextNode.Bounds.Top + nextNode.Bounds.Height/2;
				else
					endY = Bounds.Top + Bounds.Height/2;
				
				
				
				end =new Point(start.X, endY); 
				g.DrawLine (dashPen, start, end);
			}
			// you can't see horizontal line from expand/collapse to icon or icon to text, because it changes with mouse click
			// so we dont draw it 


			// node is visible - draw lines, plus or minus sign, checkbox, image and text
			if (IsVisible)
			
			
			{
				
				
				
				HatchBrush hatchBrush = new HatchBrush (HatchStyle.Percent50, Color.Gray, Color.White);
			Pen dashPen = new Pen (hatchBrush);
				
				
				
				
				
				Point start, end;
				
				// point on expand/collapse region
				ImageAttributes ia = new ImageAttributes();
				ia.SetColorKey(Color.Transparent, Color.Transparent);
				int iWidth = SystemInformation.SmallIconSize.Width;
				int iHeight = SystemInformation.SmallIconSize.Height;
				Point  rightBottom = new Point(treeView.regions[(int)NodeRegion.NR_EXPAND_COLLAPSE].X+Bounds.X,Bounds.Y);
				Rectangle expandRect = new Rectangle (rightBottom,SystemInformation.SmallIconSize);

				// node without children - draw vertical line
				if (Nodes.Count==0)
				{
				start = new Point(expandRect.Left+expandRect.Width/2, Bounds.Top); 
				// find end of this line
				TalnelorTreeNode nextNode = (TalnelorTreeNode)NextNode;
				int endY=0;


				// A last leaf stops at its own middle; other leaves run to their bottom edge,
				// where the next sibling's line begins.
				if (nextNode == null) 
					endY = Bounds.Top + Bounds.Height/2;
				else
					endY = Bounds.Bottom; 
				
				
				end =new Point(start.X, endY); 
				g.DrawLine (dashPen, start, end);
				}
				// draw gor horizontal line
				start = new Point(expandRect.Left+expandRect.Width/2, expandRect.Top +iHeight/2);  // point on expand/collapse region
				end =new Point(expandRect.Right, start.Y);  // point on node image
				
				g.DrawLine (dashPen, start, end);
				
				// if node has children - draw expand or collapse sympol
				// default - node is expanded ('-' sympol)
				if (Nodes.Count>0)
				{
					// -(0) or +(1) image index
					int imgIndex = IsExpanded?0:1;
				
				Image im = treeView.imageListPlusMinus.Images [imgIndex];
				g.DrawImage (im, expandRect, 0, 0, SystemInformation.SmallIconSize.Width, SystemInformation.SmallIconSize.Height , GraphicsUnit.Pixel, ia);
				}

				// if checkbox exists - draw it
				// (but uncheckd - default)
				if (treeView.imageListCheckBox != null)
				{
					// The checkbox image list must hold the unchecked, checked and indeterminate
					// images at indices 0, 1 and 2.
					Image im = treeView.imageListCheckBox.Images[0];
					switch (nodeCheckState)
					{
						case CheckState.Unchecked:
							im = treeView.imageListCheckBox.Images[0];
							break;
						case CheckState.Checked:
							im = treeView.imageListCheckBox.Images[1];
							break;
						case CheckState.Indeterminate:
							im = treeView.imageListCheckBox.Images[2];
							break;
					}
					Point  ri = new Point(treeView.regions[(int)NodeRegion.NR_CHECKBOX].X+Bounds.X,treeView.regions[(int)NodeRegion.NR_CHECKBOX].Y+Bounds.Y);
					Rectangle checkBoxRect = new Rectangle (ri,SystemInformation.SmallIconSize);
					g.DrawImage (im, checkBoxRect, 0, 0, SystemInformation.SmallIconSize.Width, SystemInformation.SmallIconSize.Height , GraphicsUnit.Pixel, ia);
				}
				
				// if image exists and image index is not default (-1) - draw image
				if (treeView.ImageList != null && ImageIndex != -1)
				{
					// An out-of-range index is reset to 0 on the node itself, so the change lasts
					// beyond this paint.
					if(ImageIndex >= treeView.ImageList.Images.Count)
					{
						// Default image
						ImageIndex = 0;
					}
					Image im = treeView.ImageList.Images [this.ImageIndex];
					
					
					ia.SetColorKey (Color.FromArgb (255,0,0,0), Color.FromArgb(255,80,80,80)); // draw image without black background
					int x = Bounds.Location.X + treeView.regions[(int)NodeRegion.NR_PICTURE].X;
					int y = Bounds.Location.Y + treeView.regions [(int)NodeRegion.NR_PICTURE].Y;
					Rectangle imageRect = new Rectangle(x, y,SystemInformation.SmallIconSize.Width, SystemInformation.SmallIconSize.Height);
					g.DrawImage (im, imageRect);
				}
				
				// if this node is selected - draw a rectangle around
				if (IsSelected)
				{
					// The selection highlight is sized to the measured text rather than to the
					// node bounds.
					SizeF Size = g.MeasureString(Text, font);
					
					Rectangle rectSelectNode = new Rectangle(Bounds.X + treeView.regions[(int)NodeRegion.NR_TEXT].X, Bounds.Y + treeView.regions[(int)NodeRegion.NR_TEXT].Y, (int)Size.Width, (int)Size.Height);
					g.FillRectangle (SystemBrushes.HotTrack, rectSelectNode);
					g.DrawRectangle(dashPen,rectSelectNode);
					g.DrawString (Text, font, SystemBrushes.HighlightText, Bounds.X + treeView.regions[(int)NodeRegion.NR_TEXT].X, Bounds.Y);
				}
				else 
					g.DrawString (Text, font, SystemBrushes.ControlText, Bounds.X + treeView.regions[(int)NodeRegion.NR_TEXT].X, Bounds.Y);
				dashPen.Dispose();
					hatchBrush.Dispose();
					ia.Dispose();
			}
			foreach (TalnelorTreeNode node in Nodes) node.Repaint (g);

		}

		/// <summary>
		/// Hides TreeNode.Bounds with a copy shifted 5 pixels to the right. Code that holds the
		/// node as a TreeNode still gets the unshifted base value, while all drawing and hit
		/// testing here use the shifted one.
		/// </summary>
		public System.Drawing.Rectangle Bounds
		{
			get
			{
				System.Drawing.Rectangle oldRect = base.Bounds;
				oldRect.X += 5;
				return oldRect;
			}
		}
	}
}
