/*
 * Shows the wizard's localized welcome text and a checkbox whose state is exposed as
 * SaveOptionsAsDefault. All visible strings come from resource keys under the
 * FileSortingWizard.WelcomePage prefix, which replace the placeholder texts set in
 * InitializeComponent.
 */
using System.Windows.Forms;

namespace CommanderControlLib.Wizards.NewWizard.FileSortingWizard
{
    /// <summary>
    /// WelcomePage class.
    /// </summary>
    public class WelcomePage : BasePage
    {
        #region Variables

        private System.ComponentModel.IContainer components;
        private CheckBox saveDefault;
        private Label mainText;

        #endregion

        #region Properties

        /// <summary>
        /// Read live from the checkbox, which the designer leaves unchecked, so the value is false
        /// unless the user ticks it.
        /// </summary>
        public bool SaveOptionsAsDefault
        {
            get { return this.saveDefault.Checked; }
        }

        #endregion

        #region Init

        /// <summary>
        /// Constructor.
        /// </summary>
        public WelcomePage()
        {
            this.InitializeComponent();

            this.HeaderTitle = Common.ResourceManager.GetHeaderExt("FileSortingWizard.WelcomePage" + ".HeaderTitle");
            this.ListViewItemText = Common.ResourceManager.GetHeader("FileSortingWizard.WelcomePage" + ".ListViewItemText");

            this.mainText.Text = Common.ResourceManager.GetHeaderExt("FileSortingWizard.WelcomePage" + ".WelcomeText");
            this.saveDefault.Text = Common.ResourceManager.GetHeader("FileSortingWizard.WelcomePage" + ".saveDefault");
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.saveDefault = new System.Windows.Forms.CheckBox();
            this.mainText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // saveDefault
            // 
            this.saveDefault.AutoSize = true;
            this.saveDefault.Location = new System.Drawing.Point(29, 273);
            this.saveDefault.Name = "saveDefault";
            this.saveDefault.Size = new System.Drawing.Size(83, 17);
            this.saveDefault.TabIndex = 1;
            this.saveDefault.Text = "saveDefault";
            this.saveDefault.UseVisualStyleBackColor = true;
            // 
            // mainText
            // 
            this.mainText.AutoSize = true;
            this.mainText.Location = new System.Drawing.Point(26, 13);
            this.mainText.Name = "mainText";
            this.mainText.Size = new System.Drawing.Size(35, 13);
            this.mainText.TabIndex = 2;
            this.mainText.Text = "label1";
            // 
            // WelcomePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.mainText);
            this.Controls.Add(this.saveDefault);
            this.Name = "WelcomePage";
            this.Size = new System.Drawing.Size(420, 323);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
