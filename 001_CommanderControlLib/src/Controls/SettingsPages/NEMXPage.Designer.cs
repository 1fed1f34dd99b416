namespace CommanderControlLib.Controls.SettingsPages
{
    partial class NEMXPage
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
            this.tabControlEmailBases = new System.Windows.Forms.TabControl();
            this.tabPageCommon = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelCommon = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxRowMode = new System.Windows.Forms.CheckBox();
            this.checkBoxShowCorruptedWarning = new System.Windows.Forms.CheckBox();
            this.tabPagePST = new System.Windows.Forms.TabPage();
            this.tabPageEDB = new System.Windows.Forms.TabPage();
            this.tabPageNSF = new System.Windows.Forms.TabPage();
            this.tabPageGroupWise = new System.Windows.Forms.TabPage();
            this.tabControlEmailBases.SuspendLayout();
            this.tabPageCommon.SuspendLayout();
            this.tableLayoutPanelCommon.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlEmailBases
            // 
            this.tabControlEmailBases.Controls.Add(this.tabPageCommon);
            this.tabControlEmailBases.Controls.Add(this.tabPagePST);
            this.tabControlEmailBases.Controls.Add(this.tabPageEDB);
            this.tabControlEmailBases.Controls.Add(this.tabPageNSF);
            this.tabControlEmailBases.Controls.Add(this.tabPageGroupWise);
            this.tabControlEmailBases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlEmailBases.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabControlEmailBases.Location = new System.Drawing.Point(0, 0);
            this.tabControlEmailBases.Name = "tabControlEmailBases";
            this.tabControlEmailBases.SelectedIndex = 0;
            this.tabControlEmailBases.Size = new System.Drawing.Size(387, 362);
            this.tabControlEmailBases.TabIndex = 0;
            // 
            // tabPageCommon
            // 
            this.tabPageCommon.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageCommon.Controls.Add(this.tableLayoutPanelCommon);
            this.tabPageCommon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabPageCommon.Location = new System.Drawing.Point(4, 22);
            this.tabPageCommon.Name = "tabPageCommon";
            this.tabPageCommon.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCommon.Size = new System.Drawing.Size(379, 336);
            this.tabPageCommon.TabIndex = 3;
            this.tabPageCommon.Text = "tabPageCommon";
            // 
            // tableLayoutPanelCommon
            // 
            this.tableLayoutPanelCommon.ColumnCount = 3;
            this.tableLayoutPanelCommon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelCommon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCommon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelCommon.Controls.Add(this.checkBoxRowMode, 1, 1);
            this.tableLayoutPanelCommon.Controls.Add(this.checkBoxShowCorruptedWarning, 1, 2);
            this.tableLayoutPanelCommon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCommon.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelCommon.Name = "tableLayoutPanelCommon";
            this.tableLayoutPanelCommon.RowCount = 4;
            this.tableLayoutPanelCommon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelCommon.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelCommon.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelCommon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanelCommon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelCommon.Size = new System.Drawing.Size(373, 330);
            this.tableLayoutPanelCommon.TabIndex = 1;
            // 
            // checkBoxRowMode
            // 
            this.checkBoxRowMode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxRowMode.AutoSize = true;
            this.checkBoxRowMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxRowMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxRowMode.Location = new System.Drawing.Point(13, 11);
            this.checkBoxRowMode.Name = "checkBoxRowMode";
            this.checkBoxRowMode.Size = new System.Drawing.Size(347, 18);
            this.checkBoxRowMode.TabIndex = 5;
            this.checkBoxRowMode.Text = "checkBoxRowMode";
            this.checkBoxRowMode.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowCorruptedWarning
            // 
            this.checkBoxShowCorruptedWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowCorruptedWarning.AutoSize = true;
            this.checkBoxShowCorruptedWarning.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxShowCorruptedWarning.Location = new System.Drawing.Point(13, 35);
            this.checkBoxShowCorruptedWarning.Name = "checkBoxShowCorruptedWarning";
            this.checkBoxShowCorruptedWarning.Size = new System.Drawing.Size(347, 18);
            this.checkBoxShowCorruptedWarning.TabIndex = 6;
            this.checkBoxShowCorruptedWarning.Text = "checkBoxShowCorruptedWarning";
            this.checkBoxShowCorruptedWarning.UseVisualStyleBackColor = true;
            // 
            // tabPagePST
            // 
            this.tabPagePST.BackColor = System.Drawing.SystemColors.Window;
            this.tabPagePST.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabPagePST.Location = new System.Drawing.Point(4, 22);
            this.tabPagePST.Name = "tabPagePST";
            this.tabPagePST.Size = new System.Drawing.Size(379, 336);
            this.tabPagePST.TabIndex = 4;
            this.tabPagePST.Text = "tabPagePST";
            // 
            // tabPageEDB
            // 
            this.tabPageEDB.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageEDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabPageEDB.Location = new System.Drawing.Point(4, 22);
            this.tabPageEDB.Name = "tabPageEDB";
            this.tabPageEDB.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEDB.Size = new System.Drawing.Size(379, 336);
            this.tabPageEDB.TabIndex = 0;
            this.tabPageEDB.Text = "tabPageEDB";
            // 
            // tabPageNSF
            // 
            this.tabPageNSF.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageNSF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabPageNSF.Location = new System.Drawing.Point(4, 22);
            this.tabPageNSF.Name = "tabPageNSF";
            this.tabPageNSF.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNSF.Size = new System.Drawing.Size(379, 336);
            this.tabPageNSF.TabIndex = 1;
            this.tabPageNSF.Text = "tabPageNSF";
            // 
            // tabPageGroupWise
            // 
            this.tabPageGroupWise.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageGroupWise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabPageGroupWise.Location = new System.Drawing.Point(4, 22);
            this.tabPageGroupWise.Name = "tabPageGroupWise";
            this.tabPageGroupWise.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGroupWise.Size = new System.Drawing.Size(379, 336);
            this.tabPageGroupWise.TabIndex = 2;
            this.tabPageGroupWise.Text = "tabPageGroupWise";
            // 
            // NEMXPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlEmailBases);
            this.Name = "NEMXPage";
            this.Size = new System.Drawing.Size(387, 362);
            this.tabControlEmailBases.ResumeLayout(false);
            this.tabPageCommon.ResumeLayout(false);
            this.tableLayoutPanelCommon.ResumeLayout(false);
            this.tableLayoutPanelCommon.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlEmailBases;
        private System.Windows.Forms.TabPage tabPageEDB;
        private System.Windows.Forms.TabPage tabPageNSF;
        private System.Windows.Forms.TabPage tabPageGroupWise;
        private System.Windows.Forms.TabPage tabPageCommon;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCommon;
        private System.Windows.Forms.CheckBox checkBoxRowMode;
        private System.Windows.Forms.TabPage tabPagePST;
        private System.Windows.Forms.CheckBox checkBoxShowCorruptedWarning;
    }
}
