using System.Windows.Forms;
#region

using P2CModel.Reports;

#endregion

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
  public partial class IEPage : ReportBasePage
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
      if (disposing && components != null) components.Dispose();
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.labelIE = new System.Windows.Forms.Label();
      this.tableLayoutPanelSplitter = new System.Windows.Forms.TableLayoutPanel();
      this.radioButtonIEChecked = new System.Windows.Forms.RadioButton();
      this.radioButtonIEIncludeAll = new System.Windows.Forms.RadioButton();
      this.radioButtonIEDontInclude = new System.Windows.Forms.RadioButton();
      this.checkedListBoxProp = new System.Windows.Forms.CheckedListBox();
      this.checkBoxIEImages = new System.Windows.Forms.CheckBox();
      this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
      this.btnCheckAll = new System.Windows.Forms.Button();
      this.btnUnChekAll = new System.Windows.Forms.Button();
      this.labelProp = new System.Windows.Forms.Label();
      this.errorProviderPropertiesNotChecked = new System.Windows.Forms.ErrorProvider(this);
      this.tableLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProviderPropertiesNotChecked)).BeginInit();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 1, 7);
      this.tableLayoutPanel1.Controls.Add(this.labelIE, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelSplitter, 1, 6);
      this.tableLayoutPanel1.Controls.Add(this.radioButtonIEChecked, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.radioButtonIEIncludeAll, 1, 3);
      this.tableLayoutPanel1.Controls.Add(this.radioButtonIEDontInclude, 1, 4);
      this.tableLayoutPanel1.Controls.Add(this.checkedListBoxProp, 1, 8);
      this.tableLayoutPanel1.Controls.Add(this.checkBoxIEImages, 1, 9);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 10;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 53F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(420, 323);
      this.tableLayoutPanel1.TabIndex = 1;
      // 
      // labelIE      
      //      
      this.labelIE.AutoSize = true;
      this.labelIE.Dock = System.Windows.Forms.DockStyle.Fill;
      this.labelIE.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.labelIE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.labelIE.Location = new System.Drawing.Point(6,5);
      this.labelIE.Margin = new System.Windows.Forms.Padding(1,0,3,0);
      this.labelIE.Name = "labelIE";
      this.labelIE.Size = new System.Drawing.Size(406, 17);
      this.labelIE.TabIndex = 0;
      this.labelIE.Text = "labelIE";
      this.labelIE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tableLayoutPanelSplitter
      // 
      this.tableLayoutPanelSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
      this.tableLayoutPanelSplitter.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
      this.tableLayoutPanelSplitter.ColumnCount = 1;
      this.tableLayoutPanelSplitter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelSplitter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelSplitter.Location = new System.Drawing.Point(8, 97);
      this.tableLayoutPanelSplitter.Name = "tableLayoutPanelSplitter";
      this.tableLayoutPanelSplitter.RowCount = 1;
      this.tableLayoutPanelSplitter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelSplitter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelSplitter.Size = new System.Drawing.Size(404, 2);
      this.tableLayoutPanelSplitter.TabIndex = 11;
      // 
      // radioButtonIEChecked
      // 
      this.radioButtonIEChecked.AutoSize = true;
      this.radioButtonIEChecked.Checked = true;
      this.radioButtonIEChecked.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.radioButtonIEChecked.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonIEChecked.Location = new System.Drawing.Point(8, 25);
      this.radioButtonIEChecked.Name = "radioButtonIEChecked";
      this.radioButtonIEChecked.Size = new System.Drawing.Size(138, 18);
      this.radioButtonIEChecked.TabIndex = 15;
      this.radioButtonIEChecked.TabStop = true;
      this.radioButtonIEChecked.Text = "radioButtonIEChecked";
      this.radioButtonIEChecked.UseVisualStyleBackColor = true;
      this.radioButtonIEChecked.CheckedChanged += new System.EventHandler(this.radioButtonIEIncludeAll_CheckedChanged);
      // 
      // radioButtonIEIncludeAll
      // 
      this.radioButtonIEIncludeAll.AutoSize = true;
      this.radioButtonIEIncludeAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.radioButtonIEIncludeAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonIEIncludeAll.Location = new System.Drawing.Point(8, 49);
      this.radioButtonIEIncludeAll.Name = "radioButtonIEIncludeAll";
      this.radioButtonIEIncludeAll.Size = new System.Drawing.Size(141, 18);
      this.radioButtonIEIncludeAll.TabIndex = 16;
      this.radioButtonIEIncludeAll.Text = "radioButtonIEIncludeAll";
      this.radioButtonIEIncludeAll.UseVisualStyleBackColor = true;
      this.radioButtonIEIncludeAll.CheckedChanged += new System.EventHandler(this.radioButtonIEIncludeAll_CheckedChanged);
      // 
      // radioButtonIEDontInclude
      // 
      this.radioButtonIEDontInclude.AutoSize = true;
      this.radioButtonIEDontInclude.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.radioButtonIEDontInclude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.radioButtonIEDontInclude.Location = new System.Drawing.Point(8, 73);
      this.radioButtonIEDontInclude.Name = "radioButtonIEDontInclude";
      this.radioButtonIEDontInclude.Size = new System.Drawing.Size(153, 18);
      this.radioButtonIEDontInclude.TabIndex = 17;
      this.radioButtonIEDontInclude.Text = "radioButtonIEDontInclude";
      this.radioButtonIEDontInclude.UseVisualStyleBackColor = true;
      this.radioButtonIEDontInclude.CheckedChanged += new System.EventHandler(this.radioButtonIEIncludeAll_CheckedChanged);
      // 
      // checkedListBoxProp
      // 
      this.checkedListBoxProp.CheckOnClick = true;
      this.checkedListBoxProp.FormattingEnabled = true;
      this.checkedListBoxProp.Location = new System.Drawing.Point(8, 134);
      this.checkedListBoxProp.MultiColumn = true;
      this.checkedListBoxProp.Name = "checkedListBoxProp";
      this.checkedListBoxProp.Size = new System.Drawing.Size(404, 124);
      this.checkedListBoxProp.TabIndex = 19;
      // 
      // checkBoxIEImages
      // 
      this.checkBoxIEImages.AutoSize = true;
      this.checkBoxIEImages.Checked = true;
      this.checkBoxIEImages.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxIEImages.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.checkBoxIEImages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.checkBoxIEImages.Location = new System.Drawing.Point(8, 273);
      this.checkBoxIEImages.Name = "checkBoxIEImages";
      this.checkBoxIEImages.Size = new System.Drawing.Size(124, 18);
      this.checkBoxIEImages.TabIndex = 20;
      this.checkBoxIEImages.Text = "checkBoxIEImages";
      this.checkBoxIEImages.UseVisualStyleBackColor = true;
      // 
      // tableLayoutPanel4
      // 
      this.tableLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tableLayoutPanel4.AutoSize = true;
      this.tableLayoutPanel4.ColumnCount = 3;
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55.97015F));
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.39801F));
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.38309F));
      this.tableLayoutPanel4.Controls.Add(this.labelProp, 0, 0);
      this.tableLayoutPanel4.Controls.Add(this.btnCheckAll, 1, 0);
      this.tableLayoutPanel4.Controls.Add(this.btnUnChekAll, 2, 0);
      this.tableLayoutPanel4.Location = new System.Drawing.Point(8, 105);
      this.tableLayoutPanel4.Name = "tableLayoutPanel4";
      this.tableLayoutPanel4.RowCount = 1;
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel4.Size = new System.Drawing.Size(404, 23);
      this.tableLayoutPanel4.TabIndex = 22;
      // 
      // btnCheckAll      
      // 
      this.btnCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCheckAll.Location = new System.Drawing.Point(226, 0);  
      this.btnCheckAll.Margin = new System.Windows.Forms.Padding(0);
      this.btnCheckAll.Name = "btnCheckAll";
      this.btnCheckAll.Size = new System.Drawing.Size(82, 23);
      this.btnCheckAll.TabIndex = 9;
      this.btnCheckAll.Text = "btnCheckAll";
      this.btnCheckAll.UseVisualStyleBackColor = true;
      // 
      // btnUnChekAll
      // 
      this.btnUnChekAll.Location = new System.Drawing.Point(308,0);
      this.btnUnChekAll.Margin = new System.Windows.Forms.Padding(0);
      this.btnUnChekAll.Name = "btnUnChekAll";
      this.btnUnChekAll.Size = new System.Drawing.Size(86, 23);
      this.btnUnChekAll.TabIndex = 9;
      this.btnUnChekAll.Text = "btnUnChekAll";
      this.btnUnChekAll.UseVisualStyleBackColor = true;
      // 
      // labelProp
      // 
      this.labelProp.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.labelProp.AutoSize = true;
      this.labelProp.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.labelProp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.labelProp.Location = new System.Drawing.Point(3, 5);
      this.labelProp.Name = "labelProp";
      this.labelProp.Size = new System.Drawing.Size(51, 13);
      this.labelProp.TabIndex = 22;
      this.labelProp.Text = "labelProp";
      // 
      // errorProviderPropertiesNotChecked
      // 
      this.errorProviderPropertiesNotChecked.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
      this.errorProviderPropertiesNotChecked.ContainerControl = this;      
      // 
      // IEPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "IEPage";
      this.Size = new System.Drawing.Size(420, 323);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.tableLayoutPanel4.ResumeLayout(false);
      this.tableLayoutPanel4.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProviderPropertiesNotChecked)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Label labelIE;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSplitter;
    private System.Windows.Forms.RadioButton radioButtonIEChecked;
    private System.Windows.Forms.RadioButton radioButtonIEIncludeAll;
    private System.Windows.Forms.RadioButton radioButtonIEDontInclude;
    private System.Windows.Forms.CheckedListBox checkedListBoxProp;
    private System.Windows.Forms.CheckBox checkBoxIEImages;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
    private System.Windows.Forms.Label labelProp;
    private System.Windows.Forms.Button btnCheckAll;
    private System.Windows.Forms.Button btnUnChekAll;
    private System.Windows.Forms.ErrorProvider errorProviderPropertiesNotChecked;

  }
}
