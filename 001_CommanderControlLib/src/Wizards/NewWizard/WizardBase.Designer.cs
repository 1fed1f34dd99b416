namespace CommanderControlLib.Wizards.NewWizard
{
	partial class WizardBase
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button btPrev;
		private System.Windows.Forms.Button btNext;
		protected System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Label labelHeaderText;
		private System.Windows.Forms.Label labelHeaderTitle;
		private System.Windows.Forms.PictureBox HeaderImage;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSplitter;
		private System.Windows.Forms.Panel panelControls;
		private System.Windows.Forms.Panel panelLeft;
		protected System.Windows.Forms.ListView listViewPages;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelListView;
		protected System.Windows.Forms.Button btFinish;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btPrev = new System.Windows.Forms.Button();
			this.btNext = new System.Windows.Forms.Button();
			this.btFinish = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.labelHeaderText = new System.Windows.Forms.Label();
			this.labelHeaderTitle = new System.Windows.Forms.Label();
			this.HeaderImage = new System.Windows.Forms.PictureBox();
			this.tableLayoutPanelSplitter = new System.Windows.Forms.TableLayoutPanel();
			this.panelLeft = new System.Windows.Forms.Panel();
			this.panelListView = new System.Windows.Forms.Panel();
			this.listViewPages = new System.Windows.Forms.ListView();
			this.panelTop = new System.Windows.Forms.Panel();
			this.panelControls = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.HeaderImage)).BeginInit();
			this.tableLayoutPanelSplitter.SuspendLayout();
			this.panelLeft.SuspendLayout();
			this.panelListView.SuspendLayout();
			this.SuspendLayout();
			// 
			// btPrev
			// 
			this.btPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btPrev.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.btPrev.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btPrev.Location = new System.Drawing.Point(227, 403);
			this.btPrev.Name = "btPrev";
			this.btPrev.Size = new System.Drawing.Size(79, 25);
			this.btPrev.TabIndex = 20;
			this.btPrev.Text = "btPrev";
			this.btPrev.UseVisualStyleBackColor = false;
			this.btPrev.Click += new System.EventHandler(this.btPrev_Click);
			// 
			// btNext
			// 
			this.btNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btNext.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.btNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btNext.Location = new System.Drawing.Point(316, 403);
			this.btNext.Name = "btNext";
			this.btNext.Size = new System.Drawing.Size(79, 25);
			this.btNext.TabIndex = 19;
			this.btNext.Text = "btNext";
			this.btNext.UseVisualStyleBackColor = false;
			this.btNext.Click += new System.EventHandler(this.btNext_Click);
			// 
			// btFinish
			// 
			this.btFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btFinish.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.btFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btFinish.Location = new System.Drawing.Point(405, 403);
			this.btFinish.Name = "btFinish";
			this.btFinish.Size = new System.Drawing.Size(79, 25);
			this.btFinish.TabIndex = 18;
			this.btFinish.Text = "btFinish";
			this.btFinish.UseVisualStyleBackColor = false;
			this.btFinish.Click += new System.EventHandler(this.btFinish_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btCancel.Location = new System.Drawing.Point(547, 403);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(79, 25);
			this.btCancel.TabIndex = 17;
			this.btCancel.Text = "btCancel";
			this.btCancel.UseVisualStyleBackColor = false;
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// labelHeaderText
			// 
			this.labelHeaderText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelHeaderText.Location = new System.Drawing.Point(21, 30);
			this.labelHeaderText.Margin = new System.Windows.Forms.Padding(0);
			this.labelHeaderText.Name = "labelHeaderText";
			this.labelHeaderText.Size = new System.Drawing.Size(520, 26);
			this.labelHeaderText.TabIndex = 16;
			this.labelHeaderText.Text = "labelHeaderText";
			// 
			// labelHeaderTitle
			// 
			this.labelHeaderTitle.AutoSize = true;
			this.labelHeaderTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelHeaderTitle.Location = new System.Drawing.Point(7, 9);
			this.labelHeaderTitle.Name = "labelHeaderTitle";
			this.labelHeaderTitle.Size = new System.Drawing.Size(126, 16);
			this.labelHeaderTitle.TabIndex = 15;
			this.labelHeaderTitle.Text = "labelHeaderTitle";
			// 
			// HeaderImage
			// 
			this.HeaderImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.HeaderImage.Location = new System.Drawing.Point(575, 10);
			this.HeaderImage.Margin = new System.Windows.Forms.Padding(0);
			this.HeaderImage.Name = "HeaderImage";
			this.HeaderImage.Size = new System.Drawing.Size(50, 50);
			this.HeaderImage.TabIndex = 14;
			this.HeaderImage.TabStop = false;
			// 
			// tableLayoutPanelSplitter
			// 
			this.tableLayoutPanelSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanelSplitter.ColumnCount = 3;
			this.tableLayoutPanelSplitter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
			this.tableLayoutPanelSplitter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanelSplitter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanelSplitter.Controls.Add(this.panelLeft, 0, 0);
			this.tableLayoutPanelSplitter.Controls.Add(this.panelControls, 2, 0);
			this.tableLayoutPanelSplitter.Location = new System.Drawing.Point(10, 70);
			this.tableLayoutPanelSplitter.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanelSplitter.Name = "tableLayoutPanelSplitter";
			this.tableLayoutPanelSplitter.RowCount = 1;
			this.tableLayoutPanelSplitter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelSplitter.Size = new System.Drawing.Size(615, 323);
			this.tableLayoutPanelSplitter.TabIndex = 13;
			// 
			// panelLeft
			// 
			this.panelLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelLeft.Controls.Add(this.panelListView);
			this.panelLeft.Location = new System.Drawing.Point(0, 0);
			this.panelLeft.Margin = new System.Windows.Forms.Padding(0);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(180, 323);
			this.panelLeft.TabIndex = 2;
			// 
			// panelListView
			// 
			this.panelListView.Controls.Add(this.listViewPages);
			this.panelListView.Controls.Add(this.panelTop);
			this.panelListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelListView.Location = new System.Drawing.Point(0, 0);
			this.panelListView.Name = "panelListView";
			this.panelListView.Size = new System.Drawing.Size(178, 321);
			this.panelListView.TabIndex = 4;
			// 
			// listViewPages
			// 
			this.listViewPages.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewPages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewPages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.listViewPages.FullRowSelect = true;
			this.listViewPages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewPages.Location = new System.Drawing.Point(0, 8);
			this.listViewPages.Margin = new System.Windows.Forms.Padding(0);
			this.listViewPages.Name = "listViewPages";
			this.listViewPages.Size = new System.Drawing.Size(178, 313);
			this.listViewPages.TabIndex = 3;
			this.listViewPages.TileSize = new System.Drawing.Size(178, 20);
			this.listViewPages.UseCompatibleStateImageBehavior = false;
			this.listViewPages.View = System.Windows.Forms.View.Tile;
			this.listViewPages.SelectedIndexChanged += new System.EventHandler(this.listViewPages_SelectedIndexChanged);
			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.SystemColors.Window;
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Margin = new System.Windows.Forms.Padding(0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(178, 8);
			this.panelTop.TabIndex = 0;
			// 
			// panelControls
			// 
			this.panelControls.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControls.Location = new System.Drawing.Point(190, 0);
			this.panelControls.Margin = new System.Windows.Forms.Padding(0);
			this.panelControls.Name = "panelControls";
			this.panelControls.Size = new System.Drawing.Size(425, 323);
			this.panelControls.TabIndex = 1;
			// 
			// WizardBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(636, 437);
			this.Controls.Add(this.btPrev);
			this.Controls.Add(this.btNext);
			this.Controls.Add(this.btFinish);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.labelHeaderText);
			this.Controls.Add(this.labelHeaderTitle);
			this.Controls.Add(this.HeaderImage);
			this.Controls.Add(this.tableLayoutPanelSplitter);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "WizardBase";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.WizardBase_HelpButtonClicked);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardBase_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.HeaderImage)).EndInit();
			this.tableLayoutPanelSplitter.ResumeLayout(false);
			this.panelLeft.ResumeLayout(false);
			this.panelListView.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
