namespace CommanderControlLib.Controls.Search.Tabs {
    partial class StRegistryData {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent() {
            this.gbSearchIn = new System.Windows.Forms.GroupBox();
            this.chkKeyNames = new System.Windows.Forms.CheckBox();
            this.chkValueNames = new System.Windows.Forms.CheckBox();
            this.chkValueData = new System.Windows.Forms.CheckBox();
            this.gbStringValueTypes = new System.Windows.Forms.GroupBox();
            this.chkRegSz = new System.Windows.Forms.CheckBox();
            this.chkRegExpandSz = new System.Windows.Forms.CheckBox();
            this.chkRegMultiSz = new System.Windows.Forms.CheckBox();
            this.chkRegLink = new System.Windows.Forms.CheckBox();
            this.gbDwordValueTypes = new System.Windows.Forms.GroupBox();
            this.chkRegDword = new System.Windows.Forms.CheckBox();
            this.chkRegDwordBigEndian = new System.Windows.Forms.CheckBox();
            this.chkRegQword = new System.Windows.Forms.CheckBox();
            this.gbOtherValueTypes = new System.Windows.Forms.GroupBox();
            this.chkRegNone = new System.Windows.Forms.CheckBox();
            this.chkRegBinary = new System.Windows.Forms.CheckBox();
            this.chkRegResourceList = new System.Windows.Forms.CheckBox();
            this.chkRegFullResourceDescriptor = new System.Windows.Forms.CheckBox();
            this.chkRegResourceReqList = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableContainer = new System.Windows.Forms.TableLayoutPanel();
            this.gbSearchIn.SuspendLayout();
            this.gbStringValueTypes.SuspendLayout();
            this.gbDwordValueTypes.SuspendLayout();
            this.gbOtherValueTypes.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSearchIn
            // 
            this.gbSearchIn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gbSearchIn.Controls.Add(this.chkKeyNames);
            this.gbSearchIn.Controls.Add(this.chkValueNames);
            this.gbSearchIn.Controls.Add(this.chkValueData);
            this.gbSearchIn.Location = new System.Drawing.Point(3, 3);
            this.gbSearchIn.Name = "gbSearchIn";
            this.gbSearchIn.Size = new System.Drawing.Size(521, 58);
            this.gbSearchIn.TabIndex = 42;
            this.gbSearchIn.TabStop = false;
            this.gbSearchIn.Text = "gbSearchIn";
            // 
            // chkKeyNames
            // 
            this.chkKeyNames.AutoSize = true;
            this.chkKeyNames.Location = new System.Drawing.Point(8, 24);
            this.chkKeyNames.Name = "chkKeyNames";
            this.chkKeyNames.Size = new System.Drawing.Size(95, 17);
            this.chkKeyNames.TabIndex = 31;
            this.chkKeyNames.Text = "chkKeyNames";
            this.chkKeyNames.UseVisualStyleBackColor = true;
            // 
            // chkValueNames
            // 
            this.chkValueNames.AutoSize = true;
            this.chkValueNames.Location = new System.Drawing.Point(148, 24);
            this.chkValueNames.Name = "chkValueNames";
            this.chkValueNames.Size = new System.Drawing.Size(104, 17);
            this.chkValueNames.TabIndex = 34;
            this.chkValueNames.Text = "chkValueNames";
            this.chkValueNames.UseVisualStyleBackColor = true;
            // 
            // chkValueData
            // 
            this.chkValueData.AutoSize = true;
            this.chkValueData.Location = new System.Drawing.Point(298, 24);
            this.chkValueData.Name = "chkValueData";
            this.chkValueData.Size = new System.Drawing.Size(94, 17);
            this.chkValueData.TabIndex = 37;
            this.chkValueData.Text = "chkValueData";
            this.chkValueData.UseVisualStyleBackColor = true;
            // 
            // gbStringValueTypes
            // 
            this.gbStringValueTypes.Controls.Add(this.chkRegSz);
            this.gbStringValueTypes.Controls.Add(this.chkRegExpandSz);
            this.gbStringValueTypes.Controls.Add(this.chkRegMultiSz);
            this.gbStringValueTypes.Controls.Add(this.chkRegLink);
            this.gbStringValueTypes.Location = new System.Drawing.Point(3, 3);
            this.gbStringValueTypes.Name = "gbStringValueTypes";
            this.gbStringValueTypes.Size = new System.Drawing.Size(43, 1);
            this.gbStringValueTypes.TabIndex = 42;
            this.gbStringValueTypes.TabStop = false;
            this.gbStringValueTypes.Text = "gbStringValueTypes";
            // 
            // chkRegSz
            // 
            this.chkRegSz.AutoSize = true;
            this.chkRegSz.Location = new System.Drawing.Point(8, 16);
            this.chkRegSz.Name = "chkRegSz";
            this.chkRegSz.Size = new System.Drawing.Size(76, 17);
            this.chkRegSz.TabIndex = 31;
            this.chkRegSz.Text = "chkRegSz";
            this.chkRegSz.UseVisualStyleBackColor = true;
            // 
            // chkRegExpandSz
            // 
            this.chkRegExpandSz.AutoSize = true;
            this.chkRegExpandSz.Location = new System.Drawing.Point(8, 40);
            this.chkRegExpandSz.Name = "chkRegExpandSz";
            this.chkRegExpandSz.Size = new System.Drawing.Size(112, 17);
            this.chkRegExpandSz.TabIndex = 32;
            this.chkRegExpandSz.Text = "chkRegExpandSz";
            this.chkRegExpandSz.UseVisualStyleBackColor = true;
            // 
            // chkRegMultiSz
            // 
            this.chkRegMultiSz.AutoSize = true;
            this.chkRegMultiSz.Location = new System.Drawing.Point(8, 64);
            this.chkRegMultiSz.Name = "chkRegMultiSz";
            this.chkRegMultiSz.Size = new System.Drawing.Size(98, 17);
            this.chkRegMultiSz.TabIndex = 33;
            this.chkRegMultiSz.Text = "chkRegMultiSz";
            this.chkRegMultiSz.UseVisualStyleBackColor = true;
            // 
            // chkRegLink
            // 
            this.chkRegLink.AutoSize = true;
            this.chkRegLink.Location = new System.Drawing.Point(8, 88);
            this.chkRegLink.Name = "chkRegLink";
            this.chkRegLink.Size = new System.Drawing.Size(84, 17);
            this.chkRegLink.TabIndex = 34;
            this.chkRegLink.Text = "chkRegLink";
            this.chkRegLink.UseVisualStyleBackColor = true;
            // 
            // gbDwordValueTypes
            // 
            this.gbDwordValueTypes.Controls.Add(this.chkRegDword);
            this.gbDwordValueTypes.Controls.Add(this.chkRegDwordBigEndian);
            this.gbDwordValueTypes.Controls.Add(this.chkRegQword);
            this.gbDwordValueTypes.Location = new System.Drawing.Point(52, 3);
            this.gbDwordValueTypes.Name = "gbDwordValueTypes";
            this.gbDwordValueTypes.Size = new System.Drawing.Size(43, 1);
            this.gbDwordValueTypes.TabIndex = 42;
            this.gbDwordValueTypes.TabStop = false;
            this.gbDwordValueTypes.Text = "gbDwordValueTypes";
            // 
            // chkRegDword
            // 
            this.chkRegDword.AutoSize = true;
            this.chkRegDword.Location = new System.Drawing.Point(8, 16);
            this.chkRegDword.Name = "chkRegDword";
            this.chkRegDword.Size = new System.Drawing.Size(95, 17);
            this.chkRegDword.TabIndex = 31;
            this.chkRegDword.Text = "chkRegDword";
            this.chkRegDword.UseVisualStyleBackColor = true;
            // 
            // chkRegDwordBigEndian
            // 
            this.chkRegDwordBigEndian.AutoSize = true;
            this.chkRegDwordBigEndian.Location = new System.Drawing.Point(8, 40);
            this.chkRegDwordBigEndian.Name = "chkRegDwordBigEndian";
            this.chkRegDwordBigEndian.Size = new System.Drawing.Size(143, 17);
            this.chkRegDwordBigEndian.TabIndex = 32;
            this.chkRegDwordBigEndian.Text = "chkRegDwordBigEndian";
            this.chkRegDwordBigEndian.UseVisualStyleBackColor = true;
            // 
            // chkRegQword
            // 
            this.chkRegQword.AutoSize = true;
            this.chkRegQword.Location = new System.Drawing.Point(8, 63);
            this.chkRegQword.Name = "chkRegQword";
            this.chkRegQword.Size = new System.Drawing.Size(95, 17);
            this.chkRegQword.TabIndex = 34;
            this.chkRegQword.Text = "chkRegQword";
            this.chkRegQword.UseVisualStyleBackColor = true;
            // 
            // gbOtherValueTypes
            // 
            this.gbOtherValueTypes.Controls.Add(this.chkRegNone);
            this.gbOtherValueTypes.Controls.Add(this.chkRegBinary);
            this.gbOtherValueTypes.Controls.Add(this.chkRegResourceList);
            this.gbOtherValueTypes.Controls.Add(this.chkRegFullResourceDescriptor);
            this.gbOtherValueTypes.Controls.Add(this.chkRegResourceReqList);
            this.gbOtherValueTypes.Location = new System.Drawing.Point(101, 3);
            this.gbOtherValueTypes.Name = "gbOtherValueTypes";
            this.gbOtherValueTypes.Size = new System.Drawing.Size(60, 1);
            this.gbOtherValueTypes.TabIndex = 42;
            this.gbOtherValueTypes.TabStop = false;
            this.gbOtherValueTypes.Text = "gbOtherValueTypes";
            // 
            // chkRegNone
            // 
            this.chkRegNone.AutoSize = true;
            this.chkRegNone.Location = new System.Drawing.Point(8, 16);
            this.chkRegNone.Name = "chkRegNone";
            this.chkRegNone.Size = new System.Drawing.Size(90, 17);
            this.chkRegNone.TabIndex = 31;
            this.chkRegNone.Text = "chkRegNone";
            this.chkRegNone.UseVisualStyleBackColor = true;
            // 
            // chkRegBinary
            // 
            this.chkRegBinary.AutoSize = true;
            this.chkRegBinary.Location = new System.Drawing.Point(8, 40);
            this.chkRegBinary.Name = "chkRegBinary";
            this.chkRegBinary.Size = new System.Drawing.Size(93, 17);
            this.chkRegBinary.TabIndex = 32;
            this.chkRegBinary.Text = "chkRegBinary";
            this.chkRegBinary.UseVisualStyleBackColor = true;
            // 
            // chkRegResourceList
            // 
            this.chkRegResourceList.AutoSize = true;
            this.chkRegResourceList.Location = new System.Drawing.Point(8, 64);
            this.chkRegResourceList.Name = "chkRegResourceList";
            this.chkRegResourceList.Size = new System.Drawing.Size(126, 17);
            this.chkRegResourceList.TabIndex = 33;
            this.chkRegResourceList.Text = "chkRegResourceList";
            this.chkRegResourceList.UseVisualStyleBackColor = true;
            // 
            // chkRegFullResourceDescriptor
            // 
            this.chkRegFullResourceDescriptor.AutoSize = true;
            this.chkRegFullResourceDescriptor.Location = new System.Drawing.Point(8, 88);
            this.chkRegFullResourceDescriptor.Name = "chkRegFullResourceDescriptor";
            this.chkRegFullResourceDescriptor.Size = new System.Drawing.Size(174, 17);
            this.chkRegFullResourceDescriptor.TabIndex = 34;
            this.chkRegFullResourceDescriptor.Text = "chkRegFullResourceDescriptor";
            this.chkRegFullResourceDescriptor.UseVisualStyleBackColor = true;
            // 
            // chkRegResourceReqList
            // 
            this.chkRegResourceReqList.AutoSize = true;
            this.chkRegResourceReqList.Location = new System.Drawing.Point(8, 112);
            this.chkRegResourceReqList.Name = "chkRegResourceReqList";
            this.chkRegResourceReqList.Size = new System.Drawing.Size(146, 17);
            this.chkRegResourceReqList.TabIndex = 35;
            this.chkRegResourceReqList.Text = "chkRegResourceReqList";
            this.chkRegResourceReqList.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.Controls.Add(this.gbOtherValueTypes, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.gbDwordValueTypes, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.gbStringValueTypes, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(181, 67);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(164, 1);
            this.tableLayoutPanel1.TabIndex = 43;
            // 
            // tableContainer
            // 
            this.tableContainer.ColumnCount = 1;
            this.tableContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableContainer.Controls.Add(this.gbSearchIn, 0, 0);
            this.tableContainer.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableContainer.Location = new System.Drawing.Point(0, 0);
            this.tableContainer.Name = "tableContainer";
            this.tableContainer.RowCount = 2;
            this.tableContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableContainer.Size = new System.Drawing.Size(527, 69);
            this.tableContainer.TabIndex = 44;
            // 
            // StRegistryData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableContainer);
            this.Name = "StRegistryData";
            this.Size = new System.Drawing.Size(530, 72);
            this.gbSearchIn.ResumeLayout(false);
            this.gbSearchIn.PerformLayout();
            this.gbStringValueTypes.ResumeLayout(false);
            this.gbStringValueTypes.PerformLayout();
            this.gbDwordValueTypes.ResumeLayout(false);
            this.gbDwordValueTypes.PerformLayout();
            this.gbOtherValueTypes.ResumeLayout(false);
            this.gbOtherValueTypes.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox gbSearchIn;
        private System.Windows.Forms.CheckBox chkKeyNames;
        private System.Windows.Forms.CheckBox chkValueNames;
        private System.Windows.Forms.CheckBox chkValueData;
        private System.Windows.Forms.GroupBox gbStringValueTypes;
        private System.Windows.Forms.CheckBox chkRegSz;
        private System.Windows.Forms.CheckBox chkRegExpandSz;
        private System.Windows.Forms.CheckBox chkRegMultiSz;
        private System.Windows.Forms.CheckBox chkRegLink;
        private System.Windows.Forms.GroupBox gbDwordValueTypes;
        private System.Windows.Forms.CheckBox chkRegDword;
        private System.Windows.Forms.CheckBox chkRegDwordBigEndian;
        private System.Windows.Forms.CheckBox chkRegQword;
        private System.Windows.Forms.GroupBox gbOtherValueTypes;
        private System.Windows.Forms.CheckBox chkRegNone;
        private System.Windows.Forms.CheckBox chkRegBinary;
        private System.Windows.Forms.CheckBox chkRegResourceList;
        private System.Windows.Forms.CheckBox chkRegFullResourceDescriptor;
        private System.Windows.Forms.CheckBox chkRegResourceReqList;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableContainer;
    }
}
