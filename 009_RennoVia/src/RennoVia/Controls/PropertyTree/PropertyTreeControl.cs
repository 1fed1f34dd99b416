/*
 * Hosts property pages beside a tree in a WinForms user control. AddPropertyPage creates a tree
 * node tagged with each page, hangs it under the folder named by the page's backslash-separated
 * ParentPath, and adds the hidden page to the fill panel. The OK, Cancel and Apply buttons first
 * notify the page tagged on the tree view's SelectedPropertyPage, then raise this control's
 * matching event. Tree page changes are relayed as ChangePage. A parent folder must be added
 * before its children, or the path lookup throws PathToFolderExits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace RennoVia.Controls.PropertyTree
{
	public class PropertyTreeControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel panelControl;
		private RennoVia.Controls.PropertyTree.PropertyTreeView propertyTreeView;
		private System.Windows.Forms.Panel panelLine;
		private System.Windows.Forms.Panel panelPage;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonOk;
		/// <summary>
		/// Backing delegates for the public events below; each stays null until a handler is added.
		/// </summary>
		private System.EventHandler OKClickEvent;
		private System.EventHandler CancelClickEvent;
		private System.EventHandler ApplyClickEvent;
		private System.EventHandler ChangePageEvent;

		public PropertyTreeControl()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		 private void InitializeComponent()
		{
			this.panelControl = new System.Windows.Forms.Panel();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.propertyTreeView = new RennoVia.Controls.PropertyTree.PropertyTreeView();
			this.panelLine = new System.Windows.Forms.Panel();
			this.panelPage = new System.Windows.Forms.Panel();
			this.panelControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelControl
			// 
			this.panelControl.Controls.Add(this.buttonApply);
			this.panelControl.Controls.Add(this.buttonCancel);
			this.panelControl.Controls.Add(this.buttonOk);
			this.panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl.Location = new System.Drawing.Point(0, 316);
			this.panelControl.Name = "panelControl";
			this.panelControl.Size = new System.Drawing.Size(576, 45);
			this.panelControl.TabIndex = 0;
			// 
			// buttonApply
			// 
			this.buttonApply.Location = new System.Drawing.Point(384, 8);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = "Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(464, 8);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 0;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(304, 8);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.TabIndex = 0;
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// propertyTreeView
			// 
			this.propertyTreeView.Dock = System.Windows.Forms.DockStyle.Left;
			this.propertyTreeView.Location = new System.Drawing.Point(0, 0);
			this.propertyTreeView.Name = "propertyTreeView";
			this.propertyTreeView.SelectedPropertyPage = null;
			this.propertyTreeView.Size = new System.Drawing.Size(150, 316);
			this.propertyTreeView.TabIndex = 1;
			this.propertyTreeView.ChangePage += new System.EventHandler(this.propertyTreeView_ChangePage);
			// 
			// panelLine
			// 
			this.panelLine.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelLine.Location = new System.Drawing.Point(150, 314);
			this.panelLine.Name = "panelLine";
			this.panelLine.Size = new System.Drawing.Size(426, 2);
			this.panelLine.TabIndex = 2;
			this.panelLine.Paint += new System.Windows.Forms.PaintEventHandler(this.panelLine_Paint);
			// 
			// panelPage
			// 
			this.panelPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPage.Location = new System.Drawing.Point(150, 0);
			this.panelPage.Name = "panelPage";
			this.panelPage.Size = new System.Drawing.Size(426, 314);
			this.panelPage.TabIndex = 3;
			// 
			// PropertyTreeControl
			// 
			this.Controls.Add(this.panelPage);
			this.Controls.Add(this.panelLine);
			this.Controls.Add(this.propertyTreeView);
			this.Controls.Add(this.panelControl);
			this.Name = "PropertyTreeControl";
			this.Size = new System.Drawing.Size(576, 361);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PropertyTreeControl_Paint);
			this.panelControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Any PropertyFolder counts as a folder. Folders get images 0/1 and pages get 2/3, with
		/// the selected image one above the normal one. Each page starts hidden and is owned by
		/// panelPage.
		/// </summary>
		public void AddPropertyPage(PropertyPageBase propertyPage)
		{
			bool isFolder = true;
			if(!(propertyPage is PropertyFolder)) 
				isFolder = false;
			
			TreeNode tn = new TreeNode(propertyPage.PageName);
			tn.Tag = propertyPage;
			propertyPage.Visible = false;
			propertyPage.Dock = DockStyle.Left;
			propertyPage.PropertyTreeControl = this;

			if(isFolder)
			{
				tn.ImageIndex = 0;
				tn.SelectedImageIndex = 1;
			} 
			else 
			{
				tn.ImageIndex = 2;
				tn.SelectedImageIndex =3;
			}

			// An empty ParentPath puts the node at the root of the tree.
			if(propertyPage.ParentPath.Equals(String.Empty))
				propertyTreeView.Nodes.Add(tn);
			else 
			{
				String path = propertyPage.ParentPath;
				// For example, "General\\Display" splits into ["General", "Display"]. FindNode
				// then locates the root node "General" and its child "Display".
				string[] arrayOfNames = path.Split( '\\' );
				TreeNode parentNode = FindNode(arrayOfNames );
				parentNode.Nodes.Add(tn);
			}

			panelPage.Controls.Add( propertyPage );
		}

		/// <summary>
		/// Walks one tree level per name, starting at the root nodes, and throws on the first name
		/// with no match. The one-name branch gives the same result as the loop would. The new
		/// TreeNode objects made at the start are only returned if they are overwritten first.
		/// </summary>
		private TreeNode FindNode(string[] names)
		{
			int index =0;
			TreeNode node_tmp = new TreeNode();
			TreeNode node = new TreeNode();
			if(names.Length == 1)
			{
				index = FindIndexNode(propertyTreeView.Nodes, names[0]);
				if (index == -1)
				{
					throw new PathToFolderExits("Folder  \"" + names[0] + " \" does not exists ");
				}

				node = propertyTreeView.Nodes[index];
			}
			else
			{
				index = FindIndexNode(propertyTreeView.Nodes, names[0]);
				if (index == -1)
				{
					throw new PathToFolderExits("Folder  \"" + names[0] + " \" does not exists ");
				}
				node_tmp = propertyTreeView.Nodes[index];
			
				for (int i = 1; i < names.Length; i++)
				{
					index = FindIndexNode(node_tmp.Nodes, names[i]);
					
					if (index == -1)
					{
						throw new PathToFolderExits("Folder  \"" + names[i] + " \" does not exists ");
					}

					node = node_tmp.Nodes[index];
					node_tmp = node;
				}
			}
			return node;
		}

		/// <summary>
		/// Searches only the direct children of the collection. Returns the index of the first node
		/// whose Text equals the name exactly (case-sensitive), or -1 if none does.
		/// </summary>
		private int FindIndexNode(TreeNodeCollection collection, string name)
		{
			int res = -1;
			foreach (TreeNode node in collection)
			{
				if (node.Text.Equals(name))
				{
					res = collection.IndexOf(node);
					return res;
				}
			}
			return res;
		}

		public void ChangePropertyPage(PropertyPage propertyPage)
		{
			propertyTreeView.ChangePropertyPage(propertyPage);
		}

		/// <summary>
		/// Draws a two-pixel etched rule: a dark line on row 0 and a light line on row 1, each
		/// inset 10 pixels. At the designer width of 426, that runs from x=10 to x=416.
		/// </summary>
		private void panelLine_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(
				new Pen(SystemColors.ControlDark),10,0,panelLine.Size.Width-10,0);
			e.Graphics.DrawLine(
				new Pen(SystemColors.ActiveCaptionText),10,1,panelLine.Size.Width-10,1);
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			OnOKClick();
		}
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			OnCancelClick();
		}
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			OnApplyClick();
		}

		/// <summary>
		/// Re-raises the event with this control as sender instead of the tree view.
		/// </summary>
		private void propertyTreeView_ChangePage(object sender, System.EventArgs e)
		{
			if (ChangePageEvent != null) 
			{
				ChangePageEvent(this, new EventArgs());
			}
		}

		/// <summary>
		/// The add and remove accessors are synchronized on this instance, so handler changes from
		/// several threads do not interleave.
		/// </summary>
		public event System.EventHandler OKClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				OKClickEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				OKClickEvent -= value;
			}
		}

		public event System.EventHandler CancelClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				CancelClickEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				CancelClickEvent -= value;
			}
		}

		public event EventHandler ApplyClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				ApplyClickEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				ApplyClickEvent -= value;
			}
		}

		public event EventHandler ChangePage
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				ChangePageEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				ChangePageEvent -= value;
			}
		}

		public virtual void OnOKClick() 
		{
			// With no SelectedPropertyPage no page is notified. A folder fails the cast to
			// PropertyPage and is skipped, but the listeners still fire.
			PropertyPage item = propertyTreeView.SelectedPropertyPage == null ? null : propertyTreeView.SelectedPropertyPage.Tag as PropertyPage;
			if(item != null) item.OnOKClick();
			
			if (OKClickEvent != null) 
			{
				OKClickEvent(this, new EventArgs());
			}
		}

		/// <summary>
		/// Uses the same order as OnOKClick: the selected page is notified before the listeners.
		/// </summary>
		public virtual void OnCancelClick()
		{
			PropertyPage item = propertyTreeView.SelectedPropertyPage == null ? null : propertyTreeView.SelectedPropertyPage.Tag as PropertyPage;
			if(item != null) item.OnCancelClick();

			if (CancelClickEvent != null) 
			{
				CancelClickEvent(this, new EventArgs());
			}
		}

		public virtual void OnApplyClick()
		{
			PropertyPage item = propertyTreeView.SelectedPropertyPage == null ? null : propertyTreeView.SelectedPropertyPage.Tag as PropertyPage;
			if(item != null) item.OnApplyClick();

			if (ApplyClickEvent != null) 
			{
				ApplyClickEvent(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raises ChangePage directly, without changing the tree's selection.
		/// </summary>
		public virtual void OnChangePage()
		{
			if (ChangePageEvent != null) 
			{
				ChangePageEvent(this, new EventArgs());
			}
		}

		/// <summary>
		/// Hidden from the designer and not serialized. These properties only read or set the
		/// Enabled state of the button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool CancelEnable
		{
			get{return buttonCancel.Enabled;}
			set{buttonCancel.Enabled = value;}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OkEnable
		{
			get{ return buttonOk.Enabled;}
			set{buttonOk.Enabled = value;}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ApplyEnable
		{
			get{return buttonApply.Enabled;}
			set{buttonApply.Enabled=value;}
		}
		
		/// <summary>
		/// Every repaint of the control moves keyboard focus back to the tree view.
		/// </summary>
		private void PropertyTreeControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			propertyTreeView.Focus();
		}

		/// <summary>
		/// The child controls in Controls are disposed by the base class. Only the components
		/// container is handled here.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}

	/// <summary>
	/// Thrown by FindNode when a ParentPath segment has no matching node at its level.
	/// </summary>
	public class PathToFolderExits: Exception
	{
		public PathToFolderExits(): base() {}
		public PathToFolderExits(string message): base(message) {}
		public PathToFolderExits(string message, Exception innerException): base(message, innerException) {}
		public PathToFolderExits(SerializationInfo info, StreamingContext context): base(info, context) {}
	}
}
