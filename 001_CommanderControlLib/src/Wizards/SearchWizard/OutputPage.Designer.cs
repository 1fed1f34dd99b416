namespace CommanderControlLib.Wizards.SearchWizard
{
    partial class OutputPage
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbDestination = new System.Windows.Forms.GroupBox();
            this.btBrowse = new System.Windows.Forms.Button();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.gbOutputFormat = new System.Windows.Forms.GroupBox();
            this.listBoxOutput = new System.Windows.Forms.ListBox();
            this.gbExportOptions = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cbSaveAttachments = new System.Windows.Forms.CheckBox();
            this.cbMd5FileNames = new System.Windows.Forms.CheckBox();
            this.cbSeparateFiles = new System.Windows.Forms.CheckBox();
            this.cbSaveHierarchy = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gbDestination.SuspendLayout();
            this.gbOutputFormat.SuspendLayout();
            this.gbExportOptions.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDestination
            // 
            this.gbDestination.Controls.Add(this.btBrowse);
            this.gbDestination.Controls.Add(this.tbOutput);
            this.gbDestination.Location = new System.Drawing.Point(8, 196);
            this.gbDestination.Name = "gbDestination";
            this.gbDestination.Size = new System.Drawing.Size(394, 56);
            this.gbDestination.TabIndex = 0;
            this.gbDestination.TabStop = false;
            this.gbDestination.Text = "groupBox1";
            // 
            // btBrowse
            // 
            this.btBrowse.Location = new System.Drawing.Point(313, 19);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new System.Drawing.Size(75, 23);
            this.btBrowse.TabIndex = 1;
            this.btBrowse.Text = "button1";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new System.EventHandler(this.btBrowse_Click);
            // 
            // tbOutput
            // 
            this.tbOutput.Location = new System.Drawing.Point(6, 19);
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.Size = new System.Drawing.Size(301, 20);
            this.tbOutput.TabIndex = 0;
            // 
            // gbOutputFormat
            // 
            this.gbOutputFormat.Controls.Add(this.listBoxOutput);
            this.gbOutputFormat.Location = new System.Drawing.Point(8, 8);
            this.gbOutputFormat.Name = "gbOutputFormat";
            this.gbOutputFormat.Size = new System.Drawing.Size(394, 106);
            this.gbOutputFormat.TabIndex = 1;
            this.gbOutputFormat.TabStop = false;
            this.gbOutputFormat.Text = "groupBox2";
            // 
            // listBoxOutput
            // 
            this.listBoxOutput.FormattingEnabled = true;
            this.listBoxOutput.Location = new System.Drawing.Point(7, 16);
            this.listBoxOutput.Name = "listBoxOutput";
            this.listBoxOutput.Size = new System.Drawing.Size(381, 82);
            this.listBoxOutput.TabIndex = 0;
            this.listBoxOutput.SelectedIndexChanged += new System.EventHandler(this.listBoxOutput_SelectedIndexChanged);
            // 
            // gbExportOptions
            // 
            this.gbExportOptions.Controls.Add(this.tableLayoutPanel2);
            this.gbExportOptions.Location = new System.Drawing.Point(8, 120);
            this.gbExportOptions.Name = "gbExportOptions";
            this.gbExportOptions.Size = new System.Drawing.Size(394, 70);
            this.gbExportOptions.TabIndex = 2;
            this.gbExportOptions.TabStop = false;
            this.gbExportOptions.Text = "groupBox3";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.cbSaveAttachments, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cbMd5FileNames, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbSeparateFiles, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.cbSaveHierarchy, 1, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(388, 51);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // cbSaveAttachments
            // 
            this.cbSaveAttachments.AutoSize = true;
            this.cbSaveAttachments.Checked = true;
            this.cbSaveAttachments.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSaveAttachments.Location = new System.Drawing.Point(3, 3);
            this.cbSaveAttachments.Name = "cbSaveAttachments";
            this.cbSaveAttachments.Size = new System.Drawing.Size(122, 17);
            this.cbSaveAttachments.TabIndex = 0;
            this.cbSaveAttachments.Text = "cbSaveAttachments";
            this.cbSaveAttachments.UseVisualStyleBackColor = true;
            // 
            // cbMd5FileNames
            // 
            this.cbMd5FileNames.AutoSize = true;
            this.cbMd5FileNames.Location = new System.Drawing.Point(3, 28);
            this.cbMd5FileNames.Name = "cbMd5FileNames";
            this.cbMd5FileNames.Size = new System.Drawing.Size(108, 17);
            this.cbMd5FileNames.TabIndex = 1;
            this.cbMd5FileNames.Text = "cbMd5FileNames";
            this.cbMd5FileNames.UseVisualStyleBackColor = true;
            // 
            // cbSeparateFiles
            // 
            this.cbSeparateFiles.AutoSize = true;
            this.cbSeparateFiles.Checked = true;
            this.cbSeparateFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSeparateFiles.Location = new System.Drawing.Point(197, 3);
            this.cbSeparateFiles.Name = "cbSeparateFiles";
            this.cbSeparateFiles.Size = new System.Drawing.Size(103, 17);
            this.cbSeparateFiles.TabIndex = 2;
            this.cbSeparateFiles.Text = "cbSeparateFIles";
            this.cbSeparateFiles.UseVisualStyleBackColor = true;
            this.cbSeparateFiles.CheckedChanged += new System.EventHandler(this.cbSeparateFiles_CheckedChanged);
            // 
            // cbSaveHierarchy
            // 
            this.cbSaveHierarchy.AutoSize = true;
            this.cbSaveHierarchy.Checked = true;
            this.cbSaveHierarchy.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSaveHierarchy.Location = new System.Drawing.Point(197, 28);
            this.cbSaveHierarchy.Name = "cbSaveHierarchy";
            this.cbSaveHierarchy.Size = new System.Drawing.Size(108, 17);
            this.cbSaveHierarchy.TabIndex = 3;
            this.cbSaveHierarchy.Text = "cbSaveHierarchy";
            this.cbSaveHierarchy.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Controls.Add(this.gbOutputFormat, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.gbDestination, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.gbExportOptions, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(410, 323);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // OutputPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "OutputPage";
            this.Size = new System.Drawing.Size(410, 323);
            this.gbDestination.ResumeLayout(false);
            this.gbDestination.PerformLayout();
            this.gbOutputFormat.ResumeLayout(false);
            this.gbExportOptions.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbDestination;
        private System.Windows.Forms.Button btBrowse;
        private System.Windows.Forms.TextBox tbOutput;
        private System.Windows.Forms.GroupBox gbOutputFormat;
        private System.Windows.Forms.ListBox listBoxOutput;
        private System.Windows.Forms.GroupBox gbExportOptions;
        private System.Windows.Forms.CheckBox cbMd5FileNames;
        private System.Windows.Forms.CheckBox cbSaveAttachments;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.CheckBox cbSeparateFiles;
        private System.Windows.Forms.CheckBox cbSaveHierarchy;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
