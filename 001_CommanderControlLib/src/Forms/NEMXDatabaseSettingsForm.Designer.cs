namespace CommanderControlLib.Forms
{
	partial class NEMXDatabaseSettingsForm
	{
		private System.ComponentModel.IContainer components = null;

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
			this.panelAll = new System.Windows.Forms.Panel();
			this.panelNSFAdditional = new System.Windows.Forms.Panel();
			this.panelPage = new System.Windows.Forms.Panel();
			this.tableLayoutPanelCommon = new System.Windows.Forms.TableLayoutPanel();
			this.checkBoxRowMode = new System.Windows.Forms.CheckBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.panelAll.SuspendLayout();
			this.tableLayoutPanelCommon.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelAll
			// 
			this.panelAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)));
			this.panelAll.BackColor = System.Drawing.SystemColors.Window;
			this.panelAll.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelAll.Controls.Add(this.panelNSFAdditional);
			this.panelAll.Controls.Add(this.panelPage);
			this.panelAll.Controls.Add(this.tableLayoutPanelCommon);
			this.panelAll.Location = new System.Drawing.Point(0, 0);
			this.panelAll.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.panelAll.Name = "panelAll";
			this.panelAll.Size = new System.Drawing.Size(527, 371);
			this.panelAll.TabIndex = 1;
			// 
			// panelNSFAdditional
			// 
			this.panelNSFAdditional.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panelNSFAdditional.Location = new System.Drawing.Point(13, 228);
			this.panelNSFAdditional.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.panelNSFAdditional.Name = "panelNSFAdditional";
			this.panelNSFAdditional.Size = new System.Drawing.Size(498, 134);
			this.panelNSFAdditional.TabIndex = 8;
			this.panelNSFAdditional.Visible = false;
			// 
			// panelPage
			// 
			this.panelPage.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelPage.Location = new System.Drawing.Point(0, 46);
			this.panelPage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.panelPage.Name = "panelPage";
			this.panelPage.Size = new System.Drawing.Size(525, 175);
			this.panelPage.TabIndex = 7;
			// 
			// tableLayoutPanelCommon
			// 
			this.tableLayoutPanelCommon.ColumnCount = 3;
			this.tableLayoutPanelCommon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
			this.tableLayoutPanelCommon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelCommon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 13F));
			this.tableLayoutPanelCommon.Controls.Add(this.checkBoxRowMode, 1, 1);
			this.tableLayoutPanelCommon.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanelCommon.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelCommon.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.tableLayoutPanelCommon.Name = "tableLayoutPanelCommon";
			this.tableLayoutPanelCommon.RowCount = 3;
			this.tableLayoutPanelCommon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this.tableLayoutPanelCommon.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelCommon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelCommon.Size = new System.Drawing.Size(525, 46);
			this.tableLayoutPanelCommon.TabIndex = 2;
			// 
			// checkBoxRowMode
			// 
			this.checkBoxRowMode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxRowMode.AutoSize = true;
			this.checkBoxRowMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxRowMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.checkBoxRowMode.Location = new System.Drawing.Point(17, 16);
			this.checkBoxRowMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.checkBoxRowMode.Name = "checkBoxRowMode";
			this.checkBoxRowMode.Size = new System.Drawing.Size(531, 22);
			this.checkBoxRowMode.TabIndex = 5;
			this.checkBoxRowMode.Text = "checkBoxRowMode";
			this.checkBoxRowMode.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonCancel.Location = new System.Drawing.Point(415, 382);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 31);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonOK.Location = new System.Drawing.Point(307, 382);
			this.buttonOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 31);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// NEMXDatabaseSettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(528, 425);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.panelAll);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NEMXDatabaseSettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NEMXDatabaseSettingsForm";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.NEMXDatabaseSettingsForm_HelpButtonClicked);
			this.panelAll.ResumeLayout(false);
			this.tableLayoutPanelCommon.ResumeLayout(false);
			this.tableLayoutPanelCommon.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel panelAll;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCommon;
		private System.Windows.Forms.CheckBox checkBoxRowMode;
		private System.Windows.Forms.Panel panelPage;
		private System.Windows.Forms.Panel panelNSFAdditional;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
	}
}
