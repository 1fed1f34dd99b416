namespace CommanderControlLib.Controls.SettingsPages.NEMXControls
{
    partial class PSTPageControl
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
            this.tableLayoutPanelGroupWise = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxPSTScanDeletedMessages = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanelGroupWise.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelGroupWise
            // 
            this.tableLayoutPanelGroupWise.ColumnCount = 3;
            this.tableLayoutPanelGroupWise.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelGroupWise.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelGroupWise.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelGroupWise.Controls.Add(this.checkBoxPSTScanDeletedMessages, 1, 1);
            this.tableLayoutPanelGroupWise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelGroupWise.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelGroupWise.Name = "tableLayoutPanelGroupWise";
            this.tableLayoutPanelGroupWise.RowCount = 3;
            this.tableLayoutPanelGroupWise.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelGroupWise.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelGroupWise.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelGroupWise.Size = new System.Drawing.Size(288, 272);
            this.tableLayoutPanelGroupWise.TabIndex = 1;
            // 
            // checkBoxPSTScanDeletedMessages
            // 
            this.checkBoxPSTScanDeletedMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxPSTScanDeletedMessages.AutoSize = true;
            this.checkBoxPSTScanDeletedMessages.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxPSTScanDeletedMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxPSTScanDeletedMessages.Location = new System.Drawing.Point(13, 13);
            this.checkBoxPSTScanDeletedMessages.Name = "checkBoxPSTScanDeletedMessages";
            this.checkBoxPSTScanDeletedMessages.Size = new System.Drawing.Size(262, 18);
            this.checkBoxPSTScanDeletedMessages.TabIndex = 6;
            this.checkBoxPSTScanDeletedMessages.Text = "checkBoxPSTScanDeletedMessages";
            this.checkBoxPSTScanDeletedMessages.UseVisualStyleBackColor = true;
            // 
            // PSTPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanelGroupWise);
            this.Name = "PSTPageControl";
            this.Size = new System.Drawing.Size(288, 272);
            this.tableLayoutPanelGroupWise.ResumeLayout(false);
            this.tableLayoutPanelGroupWise.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGroupWise;
        public System.Windows.Forms.CheckBox checkBoxPSTScanDeletedMessages;
    }
}
