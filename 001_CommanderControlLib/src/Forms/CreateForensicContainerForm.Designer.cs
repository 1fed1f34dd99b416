using System.Windows.Forms;
using System.Resources;
using System;

namespace CommanderControlLib.Forms
{
	partial class CreateForensicContainerForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private Panel panelAll;
		private Button buttonCancel;
		private Button buttonOK;
		private Panel panel1;
		private Button btnBrowse;
		private TextBox filePathTextBox;
		private Label filePathLabel;
		private Label repeatPassLabel;
		private Label passLabel;
		private TextBox repeatPassTextBox;
		private TextBox passTextBox;
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelAll = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.repeatPassTextBox = new System.Windows.Forms.TextBox();
			this.passTextBox = new System.Windows.Forms.TextBox();
			this.repeatPassLabel = new System.Windows.Forms.Label();
			this.passLabel = new System.Windows.Forms.Label();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.filePathTextBox = new System.Windows.Forms.TextBox();
			this.filePathLabel = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.panelAll.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelAll
			// 
			this.panelAll.Controls.Add(this.panel1);
			this.panelAll.Controls.Add(this.buttonCancel);
			this.panelAll.Controls.Add(this.buttonOK);
			this.panelAll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelAll.Location = new System.Drawing.Point(0, 0);
			this.panelAll.Name = "panelAll";
			this.panelAll.Size = new System.Drawing.Size(548, 209);
			this.panelAll.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.repeatPassTextBox);
			this.panel1.Controls.Add(this.passTextBox);
			this.panel1.Controls.Add(this.repeatPassLabel);
			this.panel1.Controls.Add(this.passLabel);
			this.panel1.Controls.Add(this.btnBrowse);
			this.panel1.Controls.Add(this.filePathTextBox);
			this.panel1.Controls.Add(this.filePathLabel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(548, 157);
			this.panel1.TabIndex = 2;
			// 
			// repeatPassTextBox
			// 
			this.repeatPassTextBox.Location = new System.Drawing.Point(133, 108);
			this.repeatPassTextBox.Name = "repeatPassTextBox";
			this.repeatPassTextBox.PasswordChar = '*';
			this.repeatPassTextBox.Size = new System.Drawing.Size(323, 20);
			this.repeatPassTextBox.TabIndex = 6;
			this.repeatPassTextBox.TextChanged += new System.EventHandler(this.repeatPassTextBox_TextChanged);
			// 
			// passTextBox
			// 
			this.passTextBox.Location = new System.Drawing.Point(133, 60);
			this.passTextBox.Name = "passTextBox";
			this.passTextBox.PasswordChar = '*';
			this.passTextBox.Size = new System.Drawing.Size(323, 20);
			this.passTextBox.TabIndex = 5;
			this.passTextBox.TextChanged += new System.EventHandler(this.passTextBox_TextChanged);
			// 
			// repeatPassLabel
			// 
			this.repeatPassLabel.AutoSize = true;
			this.repeatPassLabel.Location = new System.Drawing.Point(27, 111);
			this.repeatPassLabel.Name = "repeatPassLabel";
			this.repeatPassLabel.Size = new System.Drawing.Size(86, 13);
			this.repeatPassLabel.TabIndex = 4;
			this.repeatPassLabel.Text = "repeatPassLabel";
			// 
			// passLabel
			// 
			this.passLabel.AutoSize = true;
			this.passLabel.Location = new System.Drawing.Point(27, 67);
			this.passLabel.Name = "passLabel";
			this.passLabel.Size = new System.Drawing.Size(55, 13);
			this.passLabel.TabIndex = 3;
			this.passLabel.Text = "passLabel";
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(462, 20);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(76, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "btnBrowse";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// filePathTextBox
			// 
			this.filePathTextBox.Location = new System.Drawing.Point(133, 20);
			this.filePathTextBox.Name = "filePathTextBox";
			this.filePathTextBox.Size = new System.Drawing.Size(323, 20);
			this.filePathTextBox.TabIndex = 1;
			// 
			// filePathLabel
			// 
			this.filePathLabel.AutoSize = true;
			this.filePathLabel.Location = new System.Drawing.Point(27, 23);
			this.filePathLabel.Name = "filePathLabel";
			this.filePathLabel.Size = new System.Drawing.Size(68, 13);
			this.filePathLabel.TabIndex = 0;
			this.filePathLabel.Text = "filePathLabel";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Location = new System.Drawing.Point(461, 174);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(76, 25);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.Location = new System.Drawing.Point(380, 174);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(76, 25);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// CreateForensicContainerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(548, 209);
			this.Controls.Add(this.panelAll);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "CreateForensicContainerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CreateForensicContainerForm";
			this.panelAll.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion


		private SaveFileDialog saveFileDialog;

	}
}
