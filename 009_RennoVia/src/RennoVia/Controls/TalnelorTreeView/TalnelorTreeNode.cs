using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace RennoVia.Controls.TalnelorTreeView
{
	/// <summary>
	/// Tree node with a three-state check box.
	/// </summary>
	public class TalnelorTreeNode : TreeNode
	{
		#region field

		/// <summary>
		/// CheckState current node.
		/// </summary>
		protected CheckState	nodeCheckState	= CheckState.Unchecked;
		/// <summary>
		/// Image of current node.
		/// </summary>
		private Image			nodeImage;
		/// <summary>
		/// Image of "checkbox".
		/// </summary>
		private Image			imageCheckBox;

		#endregion

		/// <summary>
		/// Need for serialization
		/// </summary>
		public TalnelorTreeNode()
		{
		}

		/// <param name="szName">Text of node.</param>
		/// <param name="nImageIndex">Index of image from ImageList.</param>
		/// <param name="nSelectedImageIndex">Index of image of selected node from ImageList.</param>
		public TalnelorTreeNode(string szName, int nImageIndex, int nSelectedImageIndex) : base(szName, nImageIndex, nSelectedImageIndex)
		{
		}

		/// <summary>
		/// CheckState.
		/// </summary>
		public CheckState CheckStatus
		{
			get
			{
				return nodeCheckState;
			}
			set
			{
				// Setting the state does not repaint; the new box appears on the next paint.
				nodeCheckState = value;
			}
		}

		#region Method

		/// <summary>
		/// This function is called on enter at node check box.
		/// </summary>
		protected virtual void OnCheck()
		{
			// Clicking cycles Unchecked, Checked, Indeterminate, then back to Unchecked.
			switch(nodeCheckState)
			{
				case CheckState.Unchecked:{
					nodeCheckState = CheckState.Checked;
					break;
				}
				case CheckState.Indeterminate:{
					nodeCheckState = CheckState.Unchecked;
					break;
				}
				case CheckState.Checked:{
					nodeCheckState = CheckState.Indeterminate;
					break;
				}
			}
			TreeView.Refresh();
		}

		/// <summary>
		/// Function is called on MouseDown.
		/// Call function "OnCheck" if MouseDown occurred on node check box.
		/// </summary>
		/// <param name="e"></param>
		public virtual void OnMouseDown(MouseEventArgs e)
		{
			// The node must belong to a TalnelorTreeView, or this cast throws.
			TalnelorTreeView	tv		= (TalnelorTreeView)this.TreeView;
			NodeRegion			region	= NodeRegion.NR_TEXT;

			//	Determine for which region of node does click.
			for (int i=0; i<tv.regions.Length; i++)
			{
				Point regionPoint = tv.regions[i];

				// Picks the last region whose start lies left of the click, which relies on
				// regions being sorted by X and on NodeRegion values matching their indices. A
				// click on or left of every start stays NR_TEXT.
				if (e.X > regionPoint.X + this.Bounds.X)
				{
					region = (NodeRegion)i;
				}
			}

			//	Click on check box of node?
			switch(region)
			{
				case NodeRegion.NR_CHECKBOX:{
					OnCheck();
					break;
				}
				case NodeRegion.NR_TEXT:{
					TreeView.Refresh();
					break;
				}
			}
		}

		/// <summary>
		/// Paint information about the node.
		/// </summary>
		/// <param name="g">Graphic object.</param>
		public void Repaint(Graphics g)
		{
			TalnelorTreeView	tv		= (TalnelorTreeView)this.TreeView;
			Font				font	= this.TreeView.Font;
			
			// A node with children draws the vertical line joining its previous and next siblings,
			// then repaints the previous sibling; this repeats back through earlier siblings for
			// as long as they have children.
			if (this.Nodes.Count > 0)
			{
				HatchBrush hb = new HatchBrush(HatchStyle.Percent50, Color.Gray, Color.White);
				Pen pen = new Pen(hb);

				ImageAttributes imageAttributes = new ImageAttributes();
				imageAttributes.SetColorKey(Color.Transparent, Color.Transparent);

				Size	sizeImageItem	= SystemInformation.SmallIconSize;
				int		itemWidth		= sizeImageItem.Width;
				int		itemHeight		= sizeImageItem.Height;

				Point pt = new Point(tv.regions[0].X + this.Bounds.X, this.Bounds.Y);
				Rectangle rImage = new Rectangle(pt, System.Windows.Forms.SystemInformation.SmallIconSize);

				//	Get the value for which PrevNode and NextNode nodes vertical line: (
				TalnelorTreeNode	prevNode	= (TalnelorTreeNode)this.PrevNode;
				int VerLinePrev = 0;
				if (prevNode != null)
				{
					VerLinePrev = prevNode.Bounds.Top + prevNode.Bounds.Height / 2;
				}
				else
				{
					// A first child starts the line at its own top edge; a first root node starts
					// at its middle so nothing is drawn above it.
					VerLinePrev = this.Bounds.Top;
					if (this.Parent == null)
					{
						VerLinePrev += this.Bounds.Height / 2;
					}
				}

				//	Draw for PrevNode :)
				Point p1 = new Point(rImage.Left + rImage.Width / 2, VerLinePrev);
				TalnelorTreeNode nextNode;
				nextNode = (TalnelorTreeNode)this.NextNode;
				int VerLineNext = 0;
				if (nextNode != null)
				{
					VerLineNext = nextNode.Bounds.Top + nextNode.Bounds.Height / 2;
				}
				else
				{
					// The last sibling ends the line at its own middle.
					VerLineNext = this.Bounds.Top + this.Bounds.Height / 2;
				}
				Point p2 = new Point(p1.X, VerLineNext);

				g.DrawLine(pen, p1, p2);

				//	Recursive call for all nodes
				if (prevNode != null)
					prevNode.Repaint(g);
			}
			
			// Lines, images and text are drawn only for visible nodes.
			if (this.IsVisible)
			{
				using (HatchBrush hb = new HatchBrush(HatchStyle.Percent50, Color.Gray, Color.White))
				using (Pen pen = new Pen(hb))
				using (ImageAttributes imageAttributes = new ImageAttributes())
				{
				imageAttributes.SetColorKey(Color.Transparent, Color.Transparent);

				Size	sizeImageItem	= SystemInformation.SmallIconSize;
				int		itemWidth		= sizeImageItem.Width;
				int		itemHeight		= sizeImageItem.Height;
				Point	pt				= new Point(tv.regions[0].X + this.Bounds.X, this.Bounds.Y);
				Rectangle rImage		= new Rectangle(pt, SystemInformation.SmallIconSize);

				//	Special case for childrens nodes
				if (this.Nodes.Count == 0)
				{
					Point p1 = new Point(
						rImage.Left + rImage.Width / 2, 
						this.Bounds.Top);

					TalnelorTreeNode nextNode = (TalnelorTreeNode)this.NextNode;
					int VerLinePrev = 0;
					// A leaf's line runs to its bottom when siblings follow and stops at its
					// middle when it is the last.
					if (nextNode == null)
					{
						VerLinePrev = this.Bounds.Top + this.Bounds.Height / 2;
					}
					else
					{
						VerLinePrev = this.Bounds.Bottom;
					}
					Point p2 = new Point(p1.X, VerLinePrev);
					g.DrawLine(pen, p1, p2);
				}

				//	Horizontal line
				Point p11 = new Point(
					rImage.Left + rImage.Width / 2, 
					rImage.Top + itemHeight / 2);
				Point p21 = new Point(rImage.Right, p11.Y);
				g.DrawLine(pen, p11, p21);

				//	Draw "Plus/Minus"-object
				if (this.Nodes.Count != 0)
				{
					// imageListPlusMinus holds the expanded image at index 0 and the collapsed one
					// at 1.
					int iPlusMinus = (this.IsExpanded == true) ? 0 : 1;
					Image imagePlusMinus	= tv.imageListPlusMinus.Images[iPlusMinus];
					g.DrawImage(imagePlusMinus, rImage, 0, 0,
						SystemInformation.SmallIconSize.Width, SystemInformation.SmallIconSize.Height,
						GraphicsUnit.Pixel, imageAttributes);
				}

				//	Draw "CheckBox"-object
				if (tv.imageListCheckBox != null)
				{
					// imageListCheckBox holds the Unchecked, Checked and Indeterminate images at
					// 0, 1 and 2; any other state uses 0.
					switch(this.nodeCheckState)
					{
						case CheckState.Unchecked:{
							imageCheckBox = tv.imageListCheckBox.Images[0];
							break;
						}
						case CheckState.Checked:{
							imageCheckBox = tv.imageListCheckBox.Images[1];
							break;
						}
						case CheckState.Indeterminate:{
							imageCheckBox = tv.imageListCheckBox.Images[2];
							break;
						}
						default:{
							imageCheckBox = tv.imageListCheckBox.Images[0];
							break;
						}
					}

					Point ptImageCB		= new Point(tv.regions[2].X + this.Bounds.X, tv.regions[2].Y + this.Bounds.Y);
					Rectangle rImageCB	= new Rectangle(ptImageCB, SystemInformation.SmallIconSize);
					g.DrawImage(imageCheckBox, rImageCB, 0, 0,
						SystemInformation.SmallIconSize.Width, SystemInformation.SmallIconSize.Height,
						GraphicsUnit.Pixel, imageAttributes);
				}
            
				//	Draw "Image"-object from ImageList
				if (nodeImage == null && tv.ImageList != null)
				{
					if (this.ImageIndex != -1)
					{
						if (this.ImageIndex >= tv.ImageList.Images.Count)
						{
							// An out-of-range ImageIndex is written back to the node as 0.
							this.ImageIndex = 0;
						}
						// The image is cached in nodeImage on first paint, so later ImageIndex
						// changes do not show.
						nodeImage = tv.ImageList.Images[this.ImageIndex];
						imageAttributes.SetColorKey(
							Color.FromArgb(255, 0, 0, 0),
							Color.FromArgb(255, 80, 80, 80));
					}
				}

				if (nodeImage != null)
				{
					Rectangle r = new Rectangle(
						this.Bounds.Location.X + tv.regions[1].X,
						this.Bounds.Location.Y + tv.regions[1].Y,
						SystemInformation.SmallIconSize.Width, SystemInformation.SmallIconSize.Height);
					g.DrawImage(nodeImage, r);
				}
            
				//	Draw text of node
				if (this.IsSelected)
				{
					// The highlight rectangle is sized to the measured text.
					SizeF szText = g.MeasureString(this.Text, font);
					Rectangle rText = new Rectangle(
						this.Bounds.X + tv.regions[3].X, 
						this.Bounds.Y + tv.regions[3].Y, 
						(int)szText.Width, 
						(int)szText.Height);
					g.FillRectangle(SystemBrushes.HotTrack, rText);
					g.DrawRectangle(pen, rText);
					g.DrawString(this.Text, font, 
						SystemBrushes.HighlightText, 
						this.Bounds.X + tv.regions[3].X, 
						this.Bounds.Y);
				}
				else
				{
					g.DrawString(this.Text, font, 
						SystemBrushes.ControlText, 
						this.Bounds.X + tv.regions[3].X, 
						this.Bounds.Y);
				}
				}
			}
		}
		#endregion
	}
}
