using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Wizards.NewCaseWizard
{
    public partial class WelcomePage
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
            this.labelMessage = new System.Windows.Forms.Label();
            this.cbSkipPage = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelMessage.Location = new System.Drawing.Point(166, 13);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(72, 13);
            this.labelMessage.TabIndex = 1;
            this.labelMessage.Text = "labelMessage";
            // 
            // cbSkipPage
            // 
            this.cbSkipPage.AutoSize = true;
            this.cbSkipPage.Location = new System.Drawing.Point(169, 280);
            this.cbSkipPage.Name = "cbSkipPage";
            this.cbSkipPage.Size = new System.Drawing.Size(15, 14);
            this.cbSkipPage.TabIndex = 2;
            this.cbSkipPage.UseVisualStyleBackColor = true;
            // 
            // WelcomePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbSkipPage);
            this.Controls.Add(this.labelMessage);
            this.Name = "WelcomePage";
            this.Size = new System.Drawing.Size(443, 300);
            this.Controls.SetChildIndex(this.labelMessage, 0);
            this.Controls.SetChildIndex(this.cbSkipPage, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label labelMessage;
        private CheckBox cbSkipPage;
    }
}
