/*
 * Shows the hash wizard's first page. It holds a description chosen by the wizard type and by
 * whether that type's default database already has a path, and a checkbox to skip this page next
 * time. The checkbox starts from Common.Config.HashWizardSkipPage, and FillData writes its state
 * back there, where the HashWizard constructor reads it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tarpan.Common;

namespace CommanderControlLib.Wizards.HashWizard
{
    /// <summary>
    /// Страница с описанием мастера
    /// </summary>
    public class AboutPage : CompletionPage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbText;
        private System.Windows.Forms.CheckBox cbSkipPage;

        public AboutPage(WizardType type)
        {
            InitializeComponent();
            this.Title = Common.ResourceManager.GetHeader("HashWizard.AboutPage.Title");
            
            cbSkipPage.Text = Common.ResourceManager.GetHeader("NewCaseWizard.SkipThisPage");
            cbSkipPage.Checked = Common.Config.HashWizardSkipPage;

            // Any type other than Nist or Tallevio keeps the designer placeholder text in lbText.
            if (type == WizardType.Nist)
            {
                // An empty configured path selects the first-install text, and any non-empty path
                // selects the ".Update" text, matching the title the HashWizard constructor picks.
                if (Common.Config.DefaultNistDatabase.Path.Length == 0)
                    lbText.Text = Common.ResourceManager.GetHeaderExt("HashWizard.AboutPage.NistText");
                else
                    lbText.Text = Common.ResourceManager.GetHeaderExt("HashWizard.AboutPage.NistText.Update");
            }
            else if (type == WizardType.Tallevio)
            {
                if (Common.Config.DefaultTallevioDatabase.Path.Length == 0)
                    lbText.Text = Common.ResourceManager.GetHeaderExt("HashWizard.AboutPage.TallevioText");
                else
                    lbText.Text = Common.ResourceManager.GetHeaderExt("HashWizard.AboutPage.TallevioText.Update");
            }
        }

        #region Base Members

        public override void FillData(BaseWizard wizard)
        {
            // The HashWizard constructor checks this flag and, when it is set, calls
            // buttonNext_Click at once to move past this page.
            Common.Config.HashWizardSkipPage = cbSkipPage.Checked;
        }

        #endregion

        /// <summary>
        /// The base class is always disposed, whether or not a components container exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates lbText and cbSkipPage, so it must run before the constructor sets their texts.
        /// The "label1" and "checkBox1" placeholders show only when the constructor leaves them
        /// unset.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbText = new System.Windows.Forms.Label();
            this.cbSkipPage = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lbText
            // 
            this.lbText.Location = new System.Drawing.Point(171, 29);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(285, 187);
            this.lbText.TabIndex = 0;
            this.lbText.Text = "label1";
            // 
            // cbSkipPage
            // 
            this.cbSkipPage.AutoSize = true;
            this.cbSkipPage.Location = new System.Drawing.Point(174, 271);
            this.cbSkipPage.Name = "cbSkipPage";
            this.cbSkipPage.Size = new System.Drawing.Size(80, 17);
            this.cbSkipPage.TabIndex = 1;
            this.cbSkipPage.Text = "checkBox1";
            this.cbSkipPage.UseVisualStyleBackColor = true;
            // 
            // AboutPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbSkipPage);
            this.Controls.Add(this.lbText);
            this.Name = "AboutPage";
            this.Size = new System.Drawing.Size(468, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
