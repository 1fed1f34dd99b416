namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    partial class RegistryPage
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.labelProp = new System.Windows.Forms.Label();
            this.btnCheckAll = new System.Windows.Forms.Button();
            this.btnUnChekAll = new System.Windows.Forms.Button();
            this.labelRegistry = new System.Windows.Forms.Label();
            this.tableLayoutPanelSplitter = new System.Windows.Forms.TableLayoutPanel();
            this.radioButtonRegistryChecked = new System.Windows.Forms.RadioButton();
            this.radioButtonRegistryIncludeAll = new System.Windows.Forms.RadioButton();
            this.radioButtonRegistryDontInclude = new System.Windows.Forms.RadioButton();
            this.checkedListBoxProp = new System.Windows.Forms.CheckedListBox();
            this.checkedListBoxValuesProperties = new System.Windows.Forms.CheckedListBox();
            this.labelVal = new System.Windows.Forms.Label();
            this.errorProviderPropertiesNotChecked = new System.Windows.Forms.ErrorProvider(this.components);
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
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.labelRegistry, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelSplitter, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonRegistryChecked, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonRegistryIncludeAll, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonRegistryDontInclude, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.checkedListBoxProp, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.checkedListBoxValuesProperties, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.labelVal, 1, 9);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(420, 323);
            this.tableLayoutPanel1.TabIndex = 2;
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
            this.tableLayoutPanel4.Size = new System.Drawing.Size(399, 23);
            this.tableLayoutPanel4.TabIndex = 23;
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
            // btnCheckAll
            // 
            this.btnCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCheckAll.Location = new System.Drawing.Point(223, 0);
            this.btnCheckAll.Margin = new System.Windows.Forms.Padding(0);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(81, 23);
            this.btnCheckAll.TabIndex = 9;
            this.btnCheckAll.Text = "btnCheckAll";
            this.btnCheckAll.UseVisualStyleBackColor = true;
            // 
            // btnUnChekAll
            // 
            this.btnUnChekAll.Location = new System.Drawing.Point(304, 0);
            this.btnUnChekAll.Margin = new System.Windows.Forms.Padding(0);
            this.btnUnChekAll.Name = "btnUnChekAll";
            this.btnUnChekAll.Size = new System.Drawing.Size(86, 23);
            this.btnUnChekAll.TabIndex = 9;
            this.btnUnChekAll.Text = "btnUnChekAll";
            this.btnUnChekAll.UseVisualStyleBackColor = true;
            // 
            // labelRegistry
            // 
            this.labelRegistry.AutoSize = true;
            this.labelRegistry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRegistry.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelRegistry.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRegistry.Location = new System.Drawing.Point(6, 5);
            this.labelRegistry.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.labelRegistry.Name = "labelRegistry";
            this.labelRegistry.Size = new System.Drawing.Size(401, 17);
            this.labelRegistry.TabIndex = 0;
            this.labelRegistry.Text = "labelRegistry";
            this.labelRegistry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanelSplitter
            // 
            this.tableLayoutPanelSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanelSplitter.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanelSplitter.ColumnCount = 1;
            this.tableLayoutPanelSplitter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSplitter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSplitter.Location = new System.Drawing.Point(8, 97);
            this.tableLayoutPanelSplitter.Name = "tableLayoutPanelSplitter";
            this.tableLayoutPanelSplitter.RowCount = 1;
            this.tableLayoutPanelSplitter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSplitter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSplitter.Size = new System.Drawing.Size(399, 2);
            this.tableLayoutPanelSplitter.TabIndex = 11;
            // 
            // radioButtonRegistryChecked
            // 
            this.radioButtonRegistryChecked.AutoSize = true;
            this.radioButtonRegistryChecked.Checked = true;
            this.radioButtonRegistryChecked.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonRegistryChecked.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonRegistryChecked.Location = new System.Drawing.Point(8, 25);
            this.radioButtonRegistryChecked.Name = "radioButtonRegistryChecked";
            this.radioButtonRegistryChecked.Size = new System.Drawing.Size(166, 18);
            this.radioButtonRegistryChecked.TabIndex = 15;
            this.radioButtonRegistryChecked.TabStop = true;
            this.radioButtonRegistryChecked.Text = "radioButtonRegistryChecked";
            this.radioButtonRegistryChecked.UseVisualStyleBackColor = true;
            // 
            // radioButtonRegistryIncludeAll
            // 
            this.radioButtonRegistryIncludeAll.AutoSize = true;
            this.radioButtonRegistryIncludeAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonRegistryIncludeAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonRegistryIncludeAll.Location = new System.Drawing.Point(8, 49);
            this.radioButtonRegistryIncludeAll.Name = "radioButtonRegistryIncludeAll";
            this.radioButtonRegistryIncludeAll.Size = new System.Drawing.Size(169, 18);
            this.radioButtonRegistryIncludeAll.TabIndex = 16;
            this.radioButtonRegistryIncludeAll.Text = "radioButtonRegistryIncludeAll";
            this.radioButtonRegistryIncludeAll.UseVisualStyleBackColor = true;
            // 
            // radioButtonRegistryDontInclude
            // 
            this.radioButtonRegistryDontInclude.AutoSize = true;
            this.radioButtonRegistryDontInclude.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonRegistryDontInclude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonRegistryDontInclude.Location = new System.Drawing.Point(8, 73);
            this.radioButtonRegistryDontInclude.Name = "radioButtonRegistryDontInclude";
            this.radioButtonRegistryDontInclude.Size = new System.Drawing.Size(181, 18);
            this.radioButtonRegistryDontInclude.TabIndex = 17;
            this.radioButtonRegistryDontInclude.Text = "radioButtonRegistryDontInclude";
            this.radioButtonRegistryDontInclude.UseVisualStyleBackColor = true;
            this.radioButtonRegistryDontInclude.CheckedChanged += new System.EventHandler(this.radioButtonRegistryDontInclude_CheckedChanged);
            // 
            // checkedListBoxProp
            // 
            this.checkedListBoxProp.CheckOnClick = true;
            this.checkedListBoxProp.ColumnWidth = 170;
            this.checkedListBoxProp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkedListBoxProp.FormattingEnabled = true;
            this.checkedListBoxProp.Location = new System.Drawing.Point(8, 134);
            this.checkedListBoxProp.MultiColumn = true;
            this.checkedListBoxProp.Name = "checkedListBoxProp";
            this.checkedListBoxProp.Size = new System.Drawing.Size(399, 124);
            this.checkedListBoxProp.TabIndex = 19;
            // 
            // checkedListBoxValuesProperties
            // 
            this.checkedListBoxValuesProperties.CheckOnClick = true;
            this.checkedListBoxValuesProperties.ColumnWidth = 90;
            this.checkedListBoxValuesProperties.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkedListBoxValuesProperties.FormattingEnabled = true;
            this.checkedListBoxValuesProperties.Location = new System.Drawing.Point(8, 289);
            this.checkedListBoxValuesProperties.MultiColumn = true;
            this.checkedListBoxValuesProperties.Name = "checkedListBoxValuesProperties";
            this.checkedListBoxValuesProperties.Size = new System.Drawing.Size(399, 19);
            this.checkedListBoxValuesProperties.TabIndex = 20;
            // 
            // labelVal
            // 
            this.labelVal.AutoSize = true;
            this.labelVal.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVal.Location = new System.Drawing.Point(8, 268);
            this.labelVal.Name = "labelVal";
            this.labelVal.Size = new System.Drawing.Size(44, 13);
            this.labelVal.TabIndex = 21;
            this.labelVal.Text = "labelVal";
            // 
            // errorProviderPropertiesNotChecked
            // 
            this.errorProviderPropertiesNotChecked.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorProviderPropertiesNotChecked.ContainerControl = this;
            // 
            // RegistryPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "RegistryPage";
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
        private System.Windows.Forms.Label labelRegistry;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSplitter;
        private System.Windows.Forms.RadioButton radioButtonRegistryChecked;
        private System.Windows.Forms.RadioButton radioButtonRegistryIncludeAll;
        private System.Windows.Forms.RadioButton radioButtonRegistryDontInclude;
        private System.Windows.Forms.CheckedListBox checkedListBoxProp;
        private System.Windows.Forms.CheckedListBox checkedListBoxValuesProperties;
        private System.Windows.Forms.Label labelVal;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label labelProp;
        private System.Windows.Forms.Button btnCheckAll;
        private System.Windows.Forms.Button btnUnChekAll;
        private System.Windows.Forms.ErrorProvider errorProviderPropertiesNotChecked;
    }
}
