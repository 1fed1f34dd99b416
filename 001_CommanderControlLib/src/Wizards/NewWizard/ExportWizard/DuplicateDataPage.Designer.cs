using System.Drawing;
using System.Windows.Forms;
using Common = CommanderControlLib.Common;
namespace CommanderControlLib.Wizards.NewWizard.ExportWizard
{
    public partial class DuplicateDataPage : BasePage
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
            this.rbExportAllMessages = new System.Windows.Forms.RadioButton();
            this.rbUniqueToFolder = new System.Windows.Forms.RadioButton();
            this.rbUniqueToMailbox = new System.Windows.Forms.RadioButton();
            this.rbUniqueToStorage = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rbExportAllMessages
            // 
            this.rbExportAllMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbExportAllMessages.AutoSize = true;
            this.rbExportAllMessages.Checked = true;
            this.rbExportAllMessages.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbExportAllMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbExportAllMessages.Location = new System.Drawing.Point(22, 10);
            this.rbExportAllMessages.Margin = new System.Windows.Forms.Padding(22, 10, 3, 3);
            this.rbExportAllMessages.Name = "rbExportAllMessages";
            this.rbExportAllMessages.Size = new System.Drawing.Size(129, 18);
            this.rbExportAllMessages.TabIndex = 0;
            this.rbExportAllMessages.TabStop = true;
            this.rbExportAllMessages.Text = "rbExportAllMessages";
            this.rbExportAllMessages.UseVisualStyleBackColor = true;
            // 
            // rbUniqueToFolder
            // 
            this.rbUniqueToFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbUniqueToFolder.AutoSize = true;
            this.rbUniqueToFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbUniqueToFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbUniqueToFolder.Location = new System.Drawing.Point(22, 41);
            this.rbUniqueToFolder.Margin = new System.Windows.Forms.Padding(22, 10, 3, 3);
            this.rbUniqueToFolder.Name = "rbUniqueToFolder";
            this.rbUniqueToFolder.Size = new System.Drawing.Size(116, 18);
            this.rbUniqueToFolder.TabIndex = 0;
            this.rbUniqueToFolder.TabStop = true;
            this.rbUniqueToFolder.Text = "rbUniqueToFolder";
            this.rbUniqueToFolder.UseVisualStyleBackColor = true;
            // 
            // rbUniqueToMailbox
            // 
            this.rbUniqueToMailbox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbUniqueToMailbox.AutoSize = true;
            this.rbUniqueToMailbox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbUniqueToMailbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbUniqueToMailbox.Location = new System.Drawing.Point(22, 72);
            this.rbUniqueToMailbox.Margin = new System.Windows.Forms.Padding(22, 10, 3, 3);
            this.rbUniqueToMailbox.Name = "rbUniqueToMailbox";
            this.rbUniqueToMailbox.Size = new System.Drawing.Size(123, 18);
            this.rbUniqueToMailbox.TabIndex = 0;
            this.rbUniqueToMailbox.TabStop = true;
            this.rbUniqueToMailbox.Text = "rbUniqueToMailbox";
            this.rbUniqueToMailbox.UseVisualStyleBackColor = true;
            // 
            // rbUniqueToStorage
            // 
            this.rbUniqueToStorage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbUniqueToStorage.AutoSize = true;
            this.rbUniqueToStorage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbUniqueToStorage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbUniqueToStorage.Location = new System.Drawing.Point(22, 103);
            this.rbUniqueToStorage.Margin = new System.Windows.Forms.Padding(22, 10, 3, 3);
            this.rbUniqueToStorage.Name = "rbUniqueToStorage";
            this.rbUniqueToStorage.Size = new System.Drawing.Size(124, 18);
            this.rbUniqueToStorage.TabIndex = 0;
            this.rbUniqueToStorage.TabStop = true;
            this.rbUniqueToStorage.Text = "rbUniqueToStorage";
            this.rbUniqueToStorage.UseVisualStyleBackColor = true;
            // 
            // DuplicateDataPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.rbUniqueToStorage);
            this.Controls.Add(this.rbUniqueToMailbox);
            this.Controls.Add(this.rbUniqueToFolder);
            this.Controls.Add(this.rbExportAllMessages);
            this.Name = "DuplicateDataPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RadioButton rbExportAllMessages;
        private RadioButton rbUniqueToFolder;
        private RadioButton rbUniqueToMailbox;
        private RadioButton rbUniqueToStorage;
    }
}
