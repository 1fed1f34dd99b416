/*
 * A user control with two multi-select lists, "available" and "selected", separated by a narrow
 * column that holds the >> and << buttons. Callers first fill the Items and PrimaruIndices lists
 * and then call Fill, which places each item in one of the two lists according to its index. The
 * resize handler keeps both lists at equal width around the button column.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraviDex.Controls
{
	/// <summary>
	/// Summary description for AddToGroup.
	/// </summary>
	public class AddToGroup : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panelAvailable;
		private System.Windows.Forms.Panel panelSelect ;
		private System.Windows.Forms.Label labelSelect;
		private System.Windows.Forms.Label labelAvailableTitle;
		private System.Windows.Forms.Panel panelControl;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.ListBox listSelect;
		private System.Windows.Forms.ListBox listAvailable;

		internal protected System.Collections.ArrayList items = new System.Collections.ArrayList();
		
		internal protected System.Collections.ArrayList selected = new System.Collections.ArrayList();
		internal protected System.Collections.ArrayList primary = new System.Collections.ArrayList();
		
		
		public AddToGroup()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelAvailable = new System.Windows.Forms.Panel();
			this.listAvailable = new System.Windows.Forms.ListBox();
			this.labelAvailableTitle = new System.Windows.Forms.Label();
			this.panelSelect = new System.Windows.Forms.Panel();
			this.listSelect = new System.Windows.Forms.ListBox();
			this.labelSelect = new System.Windows.Forms.Label();
			this.panelControl = new System.Windows.Forms.Panel();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.panelAvailable.SuspendLayout();
			this.panelSelect.SuspendLayout();
			this.panelControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelAvailable
			// 
			this.panelAvailable.Controls.Add(this.listAvailable);
			this.panelAvailable.Controls.Add(this.labelAvailableTitle);
			this.panelAvailable.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelAvailable.Location = new System.Drawing.Point(0, 0);
			this.panelAvailable.Name = "panelAvailable";
			this.panelAvailable.Size = new System.Drawing.Size(128, 472);
			this.panelAvailable.TabIndex = 3;
			// 
			// listAvailable
			// 
			this.listAvailable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listAvailable.IntegralHeight = false;
			this.listAvailable.Location = new System.Drawing.Point(0, 23);
			this.listAvailable.Name = "listAvailable";
			this.listAvailable.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.listAvailable.Size = new System.Drawing.Size(128, 449);
			this.listAvailable.TabIndex = 3;
			// 
			// labelAvailableTitle
			// 
			this.labelAvailableTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelAvailableTitle.Location = new System.Drawing.Point(0, 0);
			this.labelAvailableTitle.Name = "labelAvailableTitle";
			this.labelAvailableTitle.Size = new System.Drawing.Size(128, 23);
			this.labelAvailableTitle.TabIndex = 2;
			this.labelAvailableTitle.Text = "Available";
			this.labelAvailableTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelSelect
			// 
			this.panelSelect.Controls.Add(this.listSelect);
			this.panelSelect.Controls.Add(this.labelSelect);
			this.panelSelect.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelSelect.Location = new System.Drawing.Point(176, 0);
			this.panelSelect.Name = "panelSelect";
			this.panelSelect.Size = new System.Drawing.Size(200, 472);
			this.panelSelect.TabIndex = 4;
			// 
			// listSelect
			// 
			this.listSelect.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listSelect.IntegralHeight = false;
			this.listSelect.Location = new System.Drawing.Point(0, 23);
			this.listSelect.Name = "listSelect";
			this.listSelect.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.listSelect.Size = new System.Drawing.Size(200, 449);
			this.listSelect.TabIndex = 3;
			// 
			// labelSelect
			// 
			this.labelSelect.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelSelect.Location = new System.Drawing.Point(0, 0);
			this.labelSelect.Name = "labelSelect";
			this.labelSelect.Size = new System.Drawing.Size(200, 23);
			this.labelSelect.TabIndex = 2;
			this.labelSelect.Text = "Selected";
			this.labelSelect.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panelControl
			// 
			this.panelControl.Controls.Add(this.buttonAdd);
			this.panelControl.Controls.Add(this.buttonRemove);
			this.panelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl.Location = new System.Drawing.Point(128, 0);
			this.panelControl.Name = "panelControl";
			this.panelControl.Size = new System.Drawing.Size(48, 472);
			this.panelControl.TabIndex = 5;
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(8, 40);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(25, 25);
			this.buttonAdd.TabIndex = 0;
			this.buttonAdd.Text = ">>";
			// 
			// buttonRemove
			// 
			this.buttonRemove.Location = new System.Drawing.Point(8, 72);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(25, 25);
			this.buttonRemove.TabIndex = 0;
			this.buttonRemove.Text = "<<";
			// 
			// AddToGroup
			// 
			this.Controls.Add(this.panelControl);
			this.Controls.Add(this.panelSelect);
			this.Controls.Add(this.panelAvailable);
			this.Name = "AddToGroup";
			this.Size = new System.Drawing.Size(376, 472);
			this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
			this.panelAvailable.ResumeLayout(false);
			this.panelSelect.ResumeLayout(false);
			this.panelControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Clamps the control to at least 50 by 50 pixels, then gives each list half of the width
		/// minus 39 pixels. For a 376-pixel control each list gets (376-39)/2 = 168 pixels, and the
		/// docked button panel fills the remaining 40.
		/// </summary>
		private void OnSizeChanged(object sender, System.EventArgs e)
		{
			if(this.Size.Width < 50) this.Width = 50;
			if(this.Size.Height < 50) this.Height = 50;

			panelAvailable.Width = (this.Width-39)/2;
			panelSelect.Width = (this.Width-39)/2;
		}
		public string AvailableListTitle
		{
			set {labelAvailableTitle.Text = value; }
			get {return labelAvailableTitle.Text;}
		}
		public string SelectedListTitle
		{
			set {labelSelect.Text = value; }
			get {return labelSelect.Text;}
		}
		public System.Collections.ArrayList Items
		{
			get { return items; }
		}
		public System.Collections.ArrayList PrimaruIndices
		{
			get { return primary; }
		}
		public System.Collections.ArrayList SelectedIndices
		{
			get { return selected; }
		}
		


		/// <summary>
		/// Primary holds item indices as boxed ints, so IndexOf(i) matches only int entries. Items
		/// at those indices go to the selected list and all others go to the available list. The
		/// lists are not cleared first, so calling Fill twice adds every item twice.
		/// </summary>
		public void Fill()
		{
			for(int i=0;i<items.Count;i++)
				if(primary.IndexOf(i) != -1)
					{listSelect.Items.Add(items[i]);}
				else
					{listAvailable.Items.Add(items[i]);}
		}
	}
}
