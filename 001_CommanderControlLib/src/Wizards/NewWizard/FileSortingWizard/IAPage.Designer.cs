namespace CommanderControlLib.Wizards.NewWizard.FileSortingWizard
{
    partial class IAPage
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
            this.engineSensitivityGroup = new System.Windows.Forms.GroupBox();
            this.engineTextValue = new System.Windows.Forms.TextBox();
            this.engineSensitivity = new System.Windows.Forms.TrackBar();
            this.labelMinValue = new System.Windows.Forms.Label();
            this.labelMaxValue = new System.Windows.Forms.Label();
            this.checkBoxResolution = new System.Windows.Forms.CheckBox();
            this.checkBoxSize = new System.Windows.Forms.CheckBox();
            this.ImageSizeGroup = new System.Windows.Forms.GroupBox();
            this.labelX2 = new System.Windows.Forms.Label();
            this.labelX1 = new System.Windows.Forms.Label();
            this.labelToImage = new System.Windows.Forms.Label();
            this.labelFromImage = new System.Windows.Forms.Label();
            this.MaxImageH = new System.Windows.Forms.NumericUpDown();
            this.MinImageH = new System.Windows.Forms.NumericUpDown();
            this.MinImageW = new System.Windows.Forms.NumericUpDown();
            this.MaxImageW = new System.Windows.Forms.NumericUpDown();
            this.FileSizeGroup = new System.Windows.Forms.GroupBox();
            this.labelToSize = new System.Windows.Forms.Label();
            this.labelFromSize = new System.Windows.Forms.Label();
            this.MaxFileSize = new System.Windows.Forms.NumericUpDown();
            this.MinFileSize = new System.Windows.Forms.NumericUpDown();
            this.checkBoxImageAnalyzer = new System.Windows.Forms.CheckBox();
            this.engineSensitivityGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.engineSensitivity)).BeginInit();
            this.ImageSizeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxImageH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinImageH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinImageW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxImageW)).BeginInit();
            this.FileSizeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxFileSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinFileSize)).BeginInit();
            this.SuspendLayout();
            // 
            // engineSensitivityGroup
            // 
            this.engineSensitivityGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.engineSensitivityGroup.Controls.Add(this.engineTextValue);
            this.engineSensitivityGroup.Controls.Add(this.engineSensitivity);
            this.engineSensitivityGroup.Controls.Add(this.labelMinValue);
            this.engineSensitivityGroup.Controls.Add(this.labelMaxValue);
            this.engineSensitivityGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.engineSensitivityGroup.Location = new System.Drawing.Point(16, 61);
            this.engineSensitivityGroup.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.engineSensitivityGroup.Name = "engineSensitivityGroup";
            this.engineSensitivityGroup.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.engineSensitivityGroup.Size = new System.Drawing.Size(515, 82);
            this.engineSensitivityGroup.TabIndex = 39;
            this.engineSensitivityGroup.TabStop = false;
            this.engineSensitivityGroup.Text = "engineSensitivityGroup";
            // 
            // engineTextValue
            // 
            this.engineTextValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.engineTextValue.BackColor = System.Drawing.SystemColors.Window;
            this.engineTextValue.Location = new System.Drawing.Point(401, 33);
            this.engineTextValue.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.engineTextValue.Name = "engineTextValue";
            this.engineTextValue.ReadOnly = true;
            this.engineTextValue.Size = new System.Drawing.Size(33, 22);
            this.engineTextValue.TabIndex = 32;
            this.engineTextValue.Text = "65";
            // 
            // engineSensitivity
            // 
            this.engineSensitivity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.engineSensitivity.Location = new System.Drawing.Point(87, 22);
            this.engineSensitivity.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.engineSensitivity.Maximum = 100;
            this.engineSensitivity.Name = "engineSensitivity";
            this.engineSensitivity.Size = new System.Drawing.Size(307, 56);
            this.engineSensitivity.TabIndex = 29;
            this.engineSensitivity.TickFrequency = 100;
            this.engineSensitivity.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.engineSensitivity.Value = 65;
            this.engineSensitivity.Scroll += new System.EventHandler(this.engineSensitivity_Scroll);
            // 
            // labelMinValue
            // 
            this.labelMinValue.AutoSize = true;
            this.labelMinValue.Location = new System.Drawing.Point(8, 37);
            this.labelMinValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMinValue.Name = "labelMinValue";
            this.labelMinValue.Size = new System.Drawing.Size(69, 17);
            this.labelMinValue.TabIndex = 31;
            this.labelMinValue.Text = "Decrease";
            // 
            // labelMaxValue
            // 
            this.labelMaxValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMaxValue.AutoSize = true;
            this.labelMaxValue.Location = new System.Drawing.Point(444, 37);
            this.labelMaxValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMaxValue.Name = "labelMaxValue";
            this.labelMaxValue.Size = new System.Drawing.Size(62, 17);
            this.labelMaxValue.TabIndex = 30;
            this.labelMaxValue.Text = "Increase";
            // 
            // checkBoxResolution
            // 
            this.checkBoxResolution.AutoSize = true;
            this.checkBoxResolution.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxResolution.Location = new System.Drawing.Point(222, 153);
            this.checkBoxResolution.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkBoxResolution.Name = "checkBoxResolution";
            this.checkBoxResolution.Size = new System.Drawing.Size(160, 22);
            this.checkBoxResolution.TabIndex = 38;
            this.checkBoxResolution.Text = "checkBoxResolution";
            this.checkBoxResolution.UseVisualStyleBackColor = true;
            this.checkBoxResolution.CheckedChanged += new System.EventHandler(this.checkBoxResolution_CheckedChanged);
            // 
            // checkBoxSize
            // 
            this.checkBoxSize.AutoSize = true;
            this.checkBoxSize.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxSize.Location = new System.Drawing.Point(16, 153);
            this.checkBoxSize.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkBoxSize.Name = "checkBoxSize";
            this.checkBoxSize.Size = new System.Drawing.Size(120, 22);
            this.checkBoxSize.TabIndex = 37;
            this.checkBoxSize.Text = "checkBoxSize";
            this.checkBoxSize.UseVisualStyleBackColor = true;
            this.checkBoxSize.CheckedChanged += new System.EventHandler(this.checkBoxSize_CheckedChanged);
            // 
            // ImageSizeGroup
            // 
            this.ImageSizeGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ImageSizeGroup.Controls.Add(this.labelX2);
            this.ImageSizeGroup.Controls.Add(this.labelX1);
            this.ImageSizeGroup.Controls.Add(this.labelToImage);
            this.ImageSizeGroup.Controls.Add(this.labelFromImage);
            this.ImageSizeGroup.Controls.Add(this.MaxImageH);
            this.ImageSizeGroup.Controls.Add(this.MinImageH);
            this.ImageSizeGroup.Controls.Add(this.MinImageW);
            this.ImageSizeGroup.Controls.Add(this.MaxImageW);
            this.ImageSizeGroup.Enabled = false;
            this.ImageSizeGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ImageSizeGroup.Location = new System.Drawing.Point(222, 185);
            this.ImageSizeGroup.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.ImageSizeGroup.Name = "ImageSizeGroup";
            this.ImageSizeGroup.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ImageSizeGroup.Size = new System.Drawing.Size(309, 96);
            this.ImageSizeGroup.TabIndex = 36;
            this.ImageSizeGroup.TabStop = false;
            this.ImageSizeGroup.Text = "Image Size (W x H)";
            // 
            // labelX2
            // 
            this.labelX2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelX2.AutoSize = true;
            this.labelX2.Location = new System.Drawing.Point(168, 59);
            this.labelX2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(14, 17);
            this.labelX2.TabIndex = 29;
            this.labelX2.Text = "x";
            // 
            // labelX1
            // 
            this.labelX1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelX1.AutoSize = true;
            this.labelX1.Location = new System.Drawing.Point(168, 26);
            this.labelX1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(14, 17);
            this.labelX1.TabIndex = 28;
            this.labelX1.Text = "x";
            // 
            // labelToImage
            // 
            this.labelToImage.AutoSize = true;
            this.labelToImage.Location = new System.Drawing.Point(8, 59);
            this.labelToImage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelToImage.Name = "labelToImage";
            this.labelToImage.Size = new System.Drawing.Size(25, 17);
            this.labelToImage.TabIndex = 27;
            this.labelToImage.Text = "To";
            // 
            // labelFromImage
            // 
            this.labelFromImage.AutoSize = true;
            this.labelFromImage.Location = new System.Drawing.Point(8, 26);
            this.labelFromImage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelFromImage.Name = "labelFromImage";
            this.labelFromImage.Size = new System.Drawing.Size(40, 17);
            this.labelFromImage.TabIndex = 27;
            this.labelFromImage.Text = "From";
            // 
            // MaxImageH
            // 
            this.MaxImageH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MaxImageH.Location = new System.Drawing.Point(196, 57);
            this.MaxImageH.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaxImageH.Maximum = new decimal(new int[] {
            300000,
            0,
            0,
            0});
            this.MaxImageH.Name = "MaxImageH";
            this.MaxImageH.Size = new System.Drawing.Size(105, 22);
            this.MaxImageH.TabIndex = 25;
            this.MaxImageH.Value = new decimal(new int[] {
            300000,
            0,
            0,
            0});
            // 
            // MinImageH
            // 
            this.MinImageH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MinImageH.Location = new System.Drawing.Point(196, 17);
            this.MinImageH.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinImageH.Maximum = new decimal(new int[] {
            300000,
            0,
            0,
            0});
            this.MinImageH.Name = "MinImageH";
            this.MinImageH.Size = new System.Drawing.Size(105, 22);
            this.MinImageH.TabIndex = 22;
            // 
            // MinImageW
            // 
            this.MinImageW.Location = new System.Drawing.Point(56, 17);
            this.MinImageW.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinImageW.Maximum = new decimal(new int[] {
            300000,
            0,
            0,
            0});
            this.MinImageW.Name = "MinImageW";
            this.MinImageW.Size = new System.Drawing.Size(104, 22);
            this.MinImageW.TabIndex = 23;
            // 
            // MaxImageW
            // 
            this.MaxImageW.Location = new System.Drawing.Point(56, 57);
            this.MaxImageW.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaxImageW.Maximum = new decimal(new int[] {
            300000,
            0,
            0,
            0});
            this.MaxImageW.Name = "MaxImageW";
            this.MaxImageW.Size = new System.Drawing.Size(104, 22);
            this.MaxImageW.TabIndex = 21;
            this.MaxImageW.Value = new decimal(new int[] {
            300000,
            0,
            0,
            0});
            // 
            // FileSizeGroup
            // 
            this.FileSizeGroup.Controls.Add(this.labelToSize);
            this.FileSizeGroup.Controls.Add(this.labelFromSize);
            this.FileSizeGroup.Controls.Add(this.MaxFileSize);
            this.FileSizeGroup.Controls.Add(this.MinFileSize);
            this.FileSizeGroup.Enabled = false;
            this.FileSizeGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.FileSizeGroup.Location = new System.Drawing.Point(16, 185);
            this.FileSizeGroup.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.FileSizeGroup.Name = "FileSizeGroup";
            this.FileSizeGroup.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.FileSizeGroup.Size = new System.Drawing.Size(192, 96);
            this.FileSizeGroup.TabIndex = 35;
            this.FileSizeGroup.TabStop = false;
            this.FileSizeGroup.Text = "File size (Kb)";
            // 
            // labelToSize
            // 
            this.labelToSize.AutoSize = true;
            this.labelToSize.Location = new System.Drawing.Point(8, 57);
            this.labelToSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelToSize.Name = "labelToSize";
            this.labelToSize.Size = new System.Drawing.Size(25, 17);
            this.labelToSize.TabIndex = 26;
            this.labelToSize.Text = "To";
            // 
            // labelFromSize
            // 
            this.labelFromSize.AutoSize = true;
            this.labelFromSize.Location = new System.Drawing.Point(8, 26);
            this.labelFromSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelFromSize.Name = "labelFromSize";
            this.labelFromSize.Size = new System.Drawing.Size(40, 17);
            this.labelFromSize.TabIndex = 25;
            this.labelFromSize.Text = "From";
            // 
            // MaxFileSize
            // 
            this.MaxFileSize.Location = new System.Drawing.Point(71, 59);
            this.MaxFileSize.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaxFileSize.Maximum = new decimal(new int[] {
            2000000,
            0,
            0,
            0});
            this.MaxFileSize.Name = "MaxFileSize";
            this.MaxFileSize.Size = new System.Drawing.Size(104, 22);
            this.MaxFileSize.TabIndex = 24;
            this.MaxFileSize.Value = new decimal(new int[] {
            2000000,
            0,
            0,
            0});
            // 
            // MinFileSize
            // 
            this.MinFileSize.Location = new System.Drawing.Point(71, 23);
            this.MinFileSize.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinFileSize.Maximum = new decimal(new int[] {
            2000000,
            0,
            0,
            0});
            this.MinFileSize.Name = "MinFileSize";
            this.MinFileSize.Size = new System.Drawing.Size(104, 22);
            this.MinFileSize.TabIndex = 20;
            // 
            // checkBoxImageAnalyzer
            // 
            this.checkBoxImageAnalyzer.AutoSize = true;
            this.checkBoxImageAnalyzer.Checked = true;
            this.checkBoxImageAnalyzer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxImageAnalyzer.Location = new System.Drawing.Point(16, 23);
            this.checkBoxImageAnalyzer.Name = "checkBoxImageAnalyzer";
            this.checkBoxImageAnalyzer.Size = new System.Drawing.Size(183, 21);
            this.checkBoxImageAnalyzer.TabIndex = 40;
            this.checkBoxImageAnalyzer.Text = "checkBoxImageAnalyzer";
            this.checkBoxImageAnalyzer.UseVisualStyleBackColor = true;
            // 
            // IAPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.checkBoxImageAnalyzer);
            this.Controls.Add(this.engineSensitivityGroup);
            this.Controls.Add(this.checkBoxResolution);
            this.Controls.Add(this.checkBoxSize);
            this.Controls.Add(this.ImageSizeGroup);
            this.Controls.Add(this.FileSizeGroup);
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "IAPage";
            this.Size = new System.Drawing.Size(547, 398);
            this.engineSensitivityGroup.ResumeLayout(false);
            this.engineSensitivityGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.engineSensitivity)).EndInit();
            this.ImageSizeGroup.ResumeLayout(false);
            this.ImageSizeGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxImageH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinImageH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinImageW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxImageW)).EndInit();
            this.FileSizeGroup.ResumeLayout(false);
            this.FileSizeGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxFileSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinFileSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox engineSensitivityGroup;
        private System.Windows.Forms.TextBox engineTextValue;
        private System.Windows.Forms.TrackBar engineSensitivity;
        private System.Windows.Forms.Label labelMinValue;
        private System.Windows.Forms.Label labelMaxValue;
        private System.Windows.Forms.CheckBox checkBoxResolution;
        private System.Windows.Forms.CheckBox checkBoxSize;
        private System.Windows.Forms.GroupBox ImageSizeGroup;
        private System.Windows.Forms.Label labelX2;
        private System.Windows.Forms.Label labelX1;
        private System.Windows.Forms.Label labelToImage;
        private System.Windows.Forms.Label labelFromImage;
        private System.Windows.Forms.NumericUpDown MaxImageH;
        private System.Windows.Forms.NumericUpDown MinImageW;
        private System.Windows.Forms.NumericUpDown MinImageH;
        private System.Windows.Forms.NumericUpDown MaxImageW;
        private System.Windows.Forms.GroupBox FileSizeGroup;
        private System.Windows.Forms.Label labelToSize;
        private System.Windows.Forms.Label labelFromSize;
        private System.Windows.Forms.NumericUpDown MaxFileSize;
        private System.Windows.Forms.NumericUpDown MinFileSize;
        private System.Windows.Forms.CheckBox checkBoxImageAnalyzer;
    }
}
