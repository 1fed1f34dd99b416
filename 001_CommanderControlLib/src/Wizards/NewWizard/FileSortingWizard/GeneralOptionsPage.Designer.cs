using System.ComponentModel;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace CommanderControlLib.Wizards.NewWizard.FileSortingWizard
{
    partial class GeneralOptionsPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
             if (disposing && (this.components != null))
             {
                 this.components.Dispose();
             }
             base.Dispose(disposing);
        }

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tlMain = new System.Windows.Forms.TableLayoutPanel();
            this.checkEditSortData = new System.Windows.Forms.CheckBox();
            this.checkEditIndexKeywords = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxIndexDiskHash = new System.Windows.Forms.CheckBox();
            this.checkEditOCR = new System.Windows.Forms.CheckBox();
            this.tlOCRLanguage = new System.Windows.Forms.TableLayoutPanel();
            this.lbLanguage = new DevExpress.XtraEditors.LabelControl();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.checkEditMalware = new System.Windows.Forms.CheckBox();
            this.tlMain.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tlOCRLanguage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlMain
            // 
            this.tlMain.ColumnCount = 1;
            this.tlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlMain.Controls.Add(this.checkEditSortData, 0, 0);
            this.tlMain.Controls.Add(this.checkEditIndexKeywords, 0, 2);
            this.tlMain.Controls.Add(this.checkEditOCR, 0, 3);
            this.tlMain.Controls.Add(this.tlOCRLanguage, 0, 4);
            this.tlMain.Controls.Add(this.checkEditMalware, 0, 5);
            this.tlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMain.Location = new System.Drawing.Point(0, 0);
            this.tlMain.Name = "tlMain";
            this.tlMain.RowCount = 7;
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlMain.Size = new System.Drawing.Size(410, 323);
            this.tlMain.TabIndex = 0;
            // 
            // checkEditSortData
            // 
            this.checkEditSortData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkEditSortData.Location = new System.Drawing.Point(15, 15);
            this.checkEditSortData.Margin = new System.Windows.Forms.Padding(15, 15, 3, 3);
            this.checkEditSortData.Name = "checkEditSortData";
            this.checkEditSortData.Size = new System.Drawing.Size(392, 19);
            this.checkEditSortData.TabIndex = 0;
            this.checkEditSortData.Text = "checkEditSortData";
            this.checkEditSortData.CheckedChanged += new System.EventHandler(this.checkEditSortData_CheckedChanged);
            // 
            // checkEditIndexKeywords
            // 
            this.checkEditIndexKeywords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkEditIndexKeywords.Location = new System.Drawing.Point(15, 72);
            this.checkEditIndexKeywords.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.checkEditIndexKeywords.Name = "checkEditIndexKeywords";
            this.checkEditIndexKeywords.Size = new System.Drawing.Size(392, 19);
            this.checkEditIndexKeywords.TabIndex = 2;
            this.checkEditIndexKeywords.Text = "checkEditIndexKeywords";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.997526F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 95.00247F));
            this.tableLayoutPanel2.Controls.Add(this.checkBoxIndexDiskHash, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(15, 40);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(392, 26);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // checkBoxIndexDiskHash
            // 
            this.checkBoxIndexDiskHash.Checked = false;
            this.checkBoxIndexDiskHash.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.checkBoxIndexDiskHash.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxIndexDiskHash.Enabled = false;
            this.checkBoxIndexDiskHash.Location = new System.Drawing.Point(22, 3);
            this.checkBoxIndexDiskHash.Name = "checkBoxIndexDiskHash";
            this.checkBoxIndexDiskHash.Size = new System.Drawing.Size(367, 20);
            this.checkBoxIndexDiskHash.TabIndex = 1;
            this.checkBoxIndexDiskHash.Text = "checkBoxIndexDiskHash";
            // 
            // checkEditOCR
            // 
            this.checkEditOCR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkEditOCR.Location = new System.Drawing.Point(15, 97);
            this.checkEditOCR.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.checkEditOCR.Name = "checkEditOCR";
            this.checkEditOCR.Size = new System.Drawing.Size(392, 19);
            this.checkEditOCR.TabIndex = 7;
            this.checkEditOCR.Text = "checkEditOCR";
            this.checkEditOCR.CheckedChanged += new System.EventHandler(this.checkEditOCR_CheckedChanged);
            // 
            // tlOCRLanguage
            // 
            this.tlOCRLanguage.ColumnCount = 4;
            this.tlOCRLanguage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.48062F));
            this.tlOCRLanguage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 77.51938F));
            this.tlOCRLanguage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 165F));
            this.tlOCRLanguage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 164F));
            this.tlOCRLanguage.Controls.Add(this.lbLanguage, 1, 0);
            this.tlOCRLanguage.Controls.Add(this.cbLanguage, 2, 0);
            this.tlOCRLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlOCRLanguage.Location = new System.Drawing.Point(3, 122);
            this.tlOCRLanguage.Name = "tlOCRLanguage";
            this.tlOCRLanguage.RowCount = 1;
            this.tlOCRLanguage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlOCRLanguage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlOCRLanguage.Size = new System.Drawing.Size(404, 28);
            this.tlOCRLanguage.TabIndex = 8;
            // 
            // lbLanguage
            // 
            this.lbLanguage.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbLanguage.Location = new System.Drawing.Point(19, 5);
            this.lbLanguage.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.lbLanguage.Name = "lbLanguage";
            this.lbLanguage.Size = new System.Drawing.Size(56, 13);
            this.lbLanguage.TabIndex = 0;
            this.lbLanguage.Text = "lbLanguage";
            // 
            // cbLanguage
            // 
            this.cbLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbLanguage.Enabled = false;
            this.cbLanguage.Location = new System.Drawing.Point(77, 3);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(159, 20);
            this.cbLanguage.TabIndex = 1;
            this.cbLanguage.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Name = "cbLanguage";
            // 
            // checkEditMalware
            // 
            this.checkEditMalware.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkEditMalware.Location = new System.Drawing.Point(15, 156);
            this.checkEditMalware.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.checkEditMalware.Name = "checkEditMalware";
            this.checkEditMalware.Size = new System.Drawing.Size(392, 19);
            this.checkEditMalware.TabIndex = 9;
            this.checkEditMalware.Text = "checkEditMalware";
            // 
            // GeneralOptionsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tlMain);
            this.Name = "GeneralOptionsPage";
            this.tlMain.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tlOCRLanguage.ResumeLayout(false);
            this.tlOCRLanguage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    private TableLayoutPanel tlMain;
    private System.Windows.Forms.CheckBox checkEditSortData;
    private System.Windows.Forms.CheckBox checkBoxIndexDiskHash;
    private System.Windows.Forms.CheckBox checkEditIndexKeywords;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.CheckBox checkEditOCR;
    private System.Windows.Forms.TableLayoutPanel tlOCRLanguage;
    private DevExpress.XtraEditors.LabelControl lbLanguage;
    private System.Windows.Forms.ComboBox cbLanguage;
    private System.Windows.Forms.CheckBox checkEditMalware;
    }
}
