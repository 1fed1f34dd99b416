namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    partial class MobilePage
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.tableLayoutSeparatorOleArh = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButtonIPhoneDont = new System.Windows.Forms.RadioButton();
            this.radioButtonIPhoneAll = new System.Windows.Forms.RadioButton();
            this.labelIPhone = new System.Windows.Forms.Label();
            this.radioButtonIPhoneCheched = new System.Windows.Forms.RadioButton();
            this.tableLayoutDS = new System.Windows.Forms.TableLayoutPanel();
            this.radioButtonDSDont = new System.Windows.Forms.RadioButton();
            this.radioButtonDSAll = new System.Windows.Forms.RadioButton();
            this.labelDS = new System.Windows.Forms.Label();
            this.radioButtonDSCheched = new System.Windows.Forms.RadioButton();
            this.tableLayoutMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutDS.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutSeparatorOleArh
            // 
            this.tableLayoutSeparatorOleArh.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutSeparatorOleArh.ColumnCount = 1;
            this.tableLayoutSeparatorOleArh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutSeparatorOleArh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutSeparatorOleArh.Location = new System.Drawing.Point(3, 88);
            this.tableLayoutSeparatorOleArh.Name = "tableLayoutSeparatorOleArh";
            this.tableLayoutSeparatorOleArh.RowCount = 1;
            this.tableLayoutSeparatorOleArh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutSeparatorOleArh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutSeparatorOleArh.Size = new System.Drawing.Size(404, 2);
            this.tableLayoutSeparatorOleArh.TabIndex = 1;
            // 
            // tableLayoutMain
            // 
            this.tableLayoutMain.AutoScrollMargin = new System.Drawing.Size(10, 0);
            this.tableLayoutMain.ColumnCount = 1;
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutMain.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tableLayoutMain.Controls.Add(this.tableLayoutSeparatorOleArh, 0, 1);
            this.tableLayoutMain.Controls.Add(this.tableLayoutDS, 0, 0);
            this.tableLayoutMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutMain.Name = "tableLayoutMain";
            this.tableLayoutMain.RowCount = 3;
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutMain.Size = new System.Drawing.Size(420, 191);
            this.tableLayoutMain.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.radioButtonIPhoneDont, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonIPhoneAll, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelIPhone, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonIPhoneCheched, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 96);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(414, 79);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // radioButtonIPhoneDont
            // 
            this.radioButtonIPhoneDont.AutoSize = true;
            this.radioButtonIPhoneDont.Location = new System.Drawing.Point(3, 62);
            this.radioButtonIPhoneDont.Name = "radioButtonIPhoneDont";
            this.radioButtonIPhoneDont.Size = new System.Drawing.Size(136, 17);
            this.radioButtonIPhoneDont.TabIndex = 3;
            this.radioButtonIPhoneDont.Text = "radioButtonIPhoneDont";
            this.radioButtonIPhoneDont.UseVisualStyleBackColor = true;
            // 
            // radioButtonIPhoneAll
            // 
            this.radioButtonIPhoneAll.AutoSize = true;
            this.radioButtonIPhoneAll.Location = new System.Drawing.Point(3, 39);
            this.radioButtonIPhoneAll.Name = "radioButtonIPhoneAll";
            this.radioButtonIPhoneAll.Size = new System.Drawing.Size(124, 17);
            this.radioButtonIPhoneAll.TabIndex = 2;
            this.radioButtonIPhoneAll.Text = "radioButtonIPhoneAll";
            this.radioButtonIPhoneAll.UseVisualStyleBackColor = true;
            // 
            // labelIPhone
            // 
            this.labelIPhone.AutoSize = true;
            this.labelIPhone.Location = new System.Drawing.Point(3, 0);
            this.labelIPhone.Name = "labelIPhone";
            this.labelIPhone.Size = new System.Drawing.Size(63, 13);
            this.labelIPhone.TabIndex = 0;
            this.labelIPhone.Text = "labelIPhone";
            // 
            // radioButtonIPhoneCheched
            // 
            this.radioButtonIPhoneCheched.AutoSize = true;
            this.radioButtonIPhoneCheched.Checked = true;
            this.radioButtonIPhoneCheched.Location = new System.Drawing.Point(3, 16);
            this.radioButtonIPhoneCheched.Name = "radioButtonIPhoneCheched";
            this.radioButtonIPhoneCheched.Size = new System.Drawing.Size(156, 17);
            this.radioButtonIPhoneCheched.TabIndex = 1;
            this.radioButtonIPhoneCheched.TabStop = true;
            this.radioButtonIPhoneCheched.Text = "radioButtonIPhoneCheched";
            this.radioButtonIPhoneCheched.UseVisualStyleBackColor = true;
            // 
            // tableLayoutDS
            // 
            this.tableLayoutDS.ColumnCount = 1;
            this.tableLayoutDS.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutDS.Controls.Add(this.radioButtonDSDont, 0, 3);
            this.tableLayoutDS.Controls.Add(this.radioButtonDSAll, 0, 2);
            this.tableLayoutDS.Controls.Add(this.labelDS, 0, 0);
            this.tableLayoutDS.Controls.Add(this.radioButtonDSCheched, 0, 1);
            this.tableLayoutDS.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutDS.Name = "tableLayoutDS";
            this.tableLayoutDS.RowCount = 4;
            this.tableLayoutDS.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutDS.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutDS.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutDS.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutDS.Size = new System.Drawing.Size(414, 79);
            this.tableLayoutDS.TabIndex = 5;
            // 
            // radioButtonDSDont
            // 
            this.radioButtonDSDont.AutoSize = true;
            this.radioButtonDSDont.Location = new System.Drawing.Point(3, 62);
            this.radioButtonDSDont.Name = "radioButtonDSDont";
            this.radioButtonDSDont.Size = new System.Drawing.Size(117, 17);
            this.radioButtonDSDont.TabIndex = 3;
            this.radioButtonDSDont.Text = "radioButtonDSDont";
            this.radioButtonDSDont.UseVisualStyleBackColor = true;
            // 
            // radioButtonDSAll
            // 
            this.radioButtonDSAll.AutoSize = true;
            this.radioButtonDSAll.Location = new System.Drawing.Point(3, 39);
            this.radioButtonDSAll.Name = "radioButtonDSAll";
            this.radioButtonDSAll.Size = new System.Drawing.Size(105, 17);
            this.radioButtonDSAll.TabIndex = 2;
            this.radioButtonDSAll.Text = "radioButtonDSAll";
            this.radioButtonDSAll.UseVisualStyleBackColor = true;
            // 
            // labelDS
            // 
            this.labelDS.AutoSize = true;
            this.labelDS.Location = new System.Drawing.Point(3, 0);
            this.labelDS.Name = "labelDS";
            this.labelDS.Size = new System.Drawing.Size(44, 13);
            this.labelDS.TabIndex = 0;
            this.labelDS.Text = "labelDS";
            // 
            // radioButtonDSCheched
            // 
            this.radioButtonDSCheched.AutoSize = true;
            this.radioButtonDSCheched.Checked = true;
            this.radioButtonDSCheched.Location = new System.Drawing.Point(3, 16);
            this.radioButtonDSCheched.Name = "radioButtonDSCheched";
            this.radioButtonDSCheched.Size = new System.Drawing.Size(137, 17);
            this.radioButtonDSCheched.TabIndex = 1;
            this.radioButtonDSCheched.TabStop = true;
            this.radioButtonDSCheched.Text = "radioButtonDSCheched";
            this.radioButtonDSCheched.UseVisualStyleBackColor = true;
            // 
            // MobilePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutMain);
            this.Name = "MobilePage";
            this.Size = new System.Drawing.Size(422, 195);
            this.tableLayoutMain.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutDS.ResumeLayout(false);
            this.tableLayoutDS.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutSeparatorOleArh;
        private System.Windows.Forms.TableLayoutPanel tableLayoutMain;
        private System.Windows.Forms.RadioButton radioButtonIPhoneDont;
        private System.Windows.Forms.RadioButton radioButtonIPhoneAll;
        private System.Windows.Forms.Label labelIPhone;
        private System.Windows.Forms.RadioButton radioButtonIPhoneCheched;
        private System.Windows.Forms.RadioButton radioButtonDSDont;
        private System.Windows.Forms.RadioButton radioButtonDSAll;
        private System.Windows.Forms.Label labelDS;
        private System.Windows.Forms.RadioButton radioButtonDSCheched;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutDS;

    }
}
