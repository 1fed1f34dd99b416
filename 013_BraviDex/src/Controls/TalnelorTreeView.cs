/*
 * A tree view that paints itself completely. It passes each root node's drawing to
 * TalnelorTreeNode.Repaint and each mouse click to the node under the pointer. It owns the offset
 * tables that nodes use to place the expand sign, checkbox, picture and text, and it picks the
 * table with or without pictures on every paint. Expand, collapse, page keys and scroll messages
 * are wrapped in BeginUpdate/EndUpdate pairs. Every node must be a TalnelorTreeNode, because the
 * casts are unchecked.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BraviDex;
using NodeRegion = RennoVia.Controls.TalnelorTreeView.NodeRegion;

namespace BraviDex.Controls
{
	/// <summary>
	/// Summary description for TalnelorTreeView.
	/// </summary>
	public class TalnelorTreeView : System.Windows.Forms.TreeView
	{
		private System.ComponentModel.IContainer components;

		private static int WM_HSCROLL = 0x0114;
		private static int WM_VSCROLL = 0x0115;

		private bool locked = false;
		
		
		// image lists for simulation - "+", "-" and checkbox 
		public System.Windows.Forms.ImageList imageListPlusMinus;
		public System.Windows.Forms.ImageList imageListCheckBox;
		// regions of the node parts, with and without node pictures
		public System.Drawing.Point[] regions;
		public System.Drawing.Point[] regions_with_pictures;
		public System.Drawing.Point[] regions_without_pictures;
		
	
		public TalnelorTreeView()
		{
			// UserPaint sends drawing to OnPaint, which draws every node itself; the double buffer
			// reduces flicker.
			SetStyle (ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			// This call is required by the Windows.Forms Designer.

			InitializeComponent();
			// With 16-pixel small icons, the expand sign sits at -48, the checkbox at -32, the
			// picture at -16 and the text at 0. Without pictures, these become -32, -16, unused 0,
			// and +16 for the text.
			regions_with_pictures = new Point [4];
			regions_with_pictures[(int)NodeRegion.NR_EXPAND_COLLAPSE] = new Point (-3 * SystemInformation.SmallIconSize.Width, 0);
			regions_with_pictures[(int)NodeRegion.NR_PICTURE] = new Point (-1 * SystemInformation.SmallIconSize.Width, 0);
			regions_with_pictures[(int)NodeRegion.NR_CHECKBOX] = new Point (-2 * SystemInformation.SmallIconSize.Width, 0);
			regions_with_pictures[(int)NodeRegion.NR_TEXT] =new Point (0 , 0);  
			

			regions_without_pictures = new Point [4];
			regions_without_pictures[(int)NodeRegion.NR_EXPAND_COLLAPSE] =new Point (-2 * SystemInformation.SmallIconSize.Width, 0);
			regions_without_pictures[(int)NodeRegion.NR_PICTURE] =  new Point (0, 0);
			regions_without_pictures[(int)NodeRegion.NR_CHECKBOX] =  new Point (-1* SystemInformation.SmallIconSize.Width, 0);
			regions_without_pictures[(int)NodeRegion.NR_TEXT] =  new Point (SystemInformation.SmallIconSize.Width, 0);

		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TalnelorTreeView));
			this.imageListCheckBox = new System.Windows.Forms.ImageList(this.components);
			this.imageListPlusMinus = new System.Windows.Forms.ImageList(this.components);
			// 
			// imageListCheckBox
			// 
			this.imageListCheckBox.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListCheckBox.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListCheckBox.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCheckBox.ImageStream")));
			this.imageListCheckBox.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageListPlusMinus
			// 
			this.imageListPlusMinus.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListPlusMinus.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListPlusMinus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPlusMinus.ImageStream")));
			this.imageListPlusMinus.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// TalnelorTreeView
			// 

			this.BackColor = System.Drawing.SystemColors.Window;

		}
		#endregion

		/// <summary>
		/// BeginUpdate here is paired with EndUpdate in OnAfterExpand. If the expand is cancelled,
		/// the pairing is closed here.
		/// </summary>
		protected override void OnBeforeExpand (TreeViewCancelEventArgs e)
		{
				BeginUpdate();
				base.OnBeforeExpand(e);
				if (e.Cancel)
					EndUpdate();
			
		}

		protected override void OnAfterExpand (TreeViewEventArgs e)
		{
			EndUpdate();
			base.OnAfterExpand(e);
		}

		/// <summary>
		/// Uses the same pairing as expand: BeginUpdate here, and EndUpdate in OnAfterCollapse, or
		/// right away if the collapse is cancelled.
		/// </summary>
		protected override void OnBeforeCollapse (TreeViewCancelEventArgs e)
		{
		
		BeginUpdate();
		base.OnBeforeCollapse(e);
		if (e.Cancel)
			EndUpdate();
			
			
		}

		protected override void OnAfterCollapse (TreeViewEventArgs e)
		{
			EndUpdate();
			base.OnAfterCollapse(e);
		}

		/// <summary>
		/// The base OnPaint is not called, so handlers attached to the Paint event are not raised.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// find should you load image sympols or not and choose array of sympols correspondingly
			if (ImageList == null)
				regions=regions_without_pictures;
			else
				regions = regions_with_pictures;
			// for each node - draw something
			foreach (TalnelorTreeNode node in Nodes)
				node.Repaint (e.Graphics);

		}


		/// <summary>
		/// GetNodeAt returns the node on the clicked row, and the cast requires every node to be a
		/// TalnelorTreeNode. The node handles the click before the base handler runs.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			TalnelorTreeNode node = (TalnelorTreeNode)GetNodeAt (e.X, e.Y);
			if (node != null)
			{
				node.OnMouseDown (e);
			}
			base.OnMouseDown (e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// An immediate BeginUpdate/EndUpdate pair makes the control redraw, so the custom
			// drawing follows page moves.
			switch (e.KeyCode)
			{
				case 
					Keys.PageUp:
				case 
					Keys.PageDown : BeginUpdate();	EndUpdate();	break;
			}
			base.OnKeyDown(e);
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				// 0x0115 and 0x0114 are the vertical and horizontal scroll messages, the same
				// values as WM_VSCROLL and WM_HSCROLL above; each is followed by a redraw.
				case 0x0115 : BeginUpdate();	EndUpdate();	break;
				case 0x0114 : BeginUpdate();	EndUpdate();	break;
			}
			
			base.WndProc(ref m);
		}
		/// <summary>
		/// Read by TalnelorTreeNode.OnCheck. While Locked is true, checkbox clicks leave states
		/// unchanged, but UpDate(CheckState) still changes them.
		/// </summary>
		public bool Locked
		{
			get {return locked;}
			set {locked = value;}
		}
	}
}
