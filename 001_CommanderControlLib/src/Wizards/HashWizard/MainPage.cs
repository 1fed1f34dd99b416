/*
 * Lets the user pick a source hash database file and a destination for the converted copy, with
 * labels, titles and dialog filters chosen by the wizard type. The constructor reads the type's
 * default database path from config. An empty path means a first install, and the destination is
 * prefilled with the install path plus a resource-defined part. A non-empty path means an update:
 * the destination is prefilled with that path and locked. The browse buttons only fill the text
 * boxes, and FillData copies both boxes into HashWizard, whose OnFinish rejects empty values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tarpan.Common;

namespace CommanderControlLib.Wizards.HashWizard
{
    /// <summary>
    /// Главная страница мастера
    /// </summary>
    public class MainPage : InteriorPage
    {
        /// <summary>
        /// Holds the configured path from construction, used only to choose between first-install
        /// and update mode. The path handed to the wizard always comes from tbDestPath.
        /// </summary>
        private string databasePath;
        /// <summary>
        /// Chooses the file filters in both browse handlers after construction.
        /// </summary>
        private WizardType type;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbDestination;
        private System.Windows.Forms.Label lbDestPathLabel;
        private System.Windows.Forms.Button btBrowseDestPath;
        private System.Windows.Forms.TextBox tbDestPath;
        private System.Windows.Forms.TextBox tbSourcePath;
        private System.Windows.Forms.Button btBrowseSource;
        private System.Windows.Forms.Label lbSourceLabel;
        private System.Windows.Forms.GroupBox gbSource;
        private System.Windows.Forms.Label lbDescription;

        public MainPage(WizardType type)
        {
            InitializeComponent();
            // Fill docking stretches the page over the area its host gives it.
            this.Dock = DockStyle.Fill;
            this.type = type;

            if (type == WizardType.Nist)
            {
                databasePath = Common.Config.DefaultNistDatabase.Path;

                lbSourceLabel.Text = Common.ResourceManager.GetHeader("HashWizard.MainPage.lbNistSourceLabel");
                lbDestPathLabel.Text = Common.ResourceManager.GetHeader("HashWizard.MainPage.lbNistDestination");
                lbDescription.Text = Common.ResourceManager.GetHeader("HashWizard.MainPage.NistDescriprion");

                if (databasePath.Length == 0)
                {
                    Title = Common.ResourceManager.GetHeader("HashWizard.MainPage.NistTitle");
                    Subtitle = Common.ResourceManager.GetHeader("HashWizard.MainPage.NistSubtitle");
                    // Plain string concatenation, so no separator is inserted between InstallPath
                    // and NistPath.
                    tbDestPath.Text = Common.Config.InstallPath + Common.ResourceManager.NistPath;
                }
                else
                {
                    Title = Common.ResourceManager.GetHeader("HashWizard.MainPage.NistTitle.Update");
                    Subtitle = Common.ResourceManager.GetHeader("HashWizard.MainPage.NistSubtitle.Update");
                    // Prefills the existing database path, which becomes the destination because
                    // the group is disabled below.
                    tbDestPath.Text = databasePath;
                }
            }
            else if (type == WizardType.Tallevio)
            {
                databasePath = Common.Config.DefaultTallevioDatabase.Path;

                lbSourceLabel.Text = Common.ResourceManager.GetHeader("HashWizard.MainPage.lbTallevioSourceLabel");
                lbDestPathLabel.Text = Common.ResourceManager.GetHeader("HashWizard.MainPage.lbTallevioDestination");
                lbDescription.Text = Common.ResourceManager.GetHeader("HashWizard.MainPage.TallevioDescriprion");

                if (databasePath.Length == 0)
                {
                    Title = Common.ResourceManager.GetHeader("HashWizard.MainPage.TallevioTitle");
                    Subtitle = Common.ResourceManager.GetHeader("HashWizard.MainPage.TallevioSubtitle");
                    // Built the same way as the Nist default, by concatenation with no separator
                    // added.
                    tbDestPath.Text = Common.Config.InstallPath + Common.ResourceManager.TallevioPath;
                }
                else
                {
                    Title = Common.ResourceManager.GetHeader("HashWizard.MainPage.TallevioTitle.Update");
                    Subtitle = Common.ResourceManager.GetHeader("HashWizard.MainPage.TallevioSubtitle.Update");
                    tbDestPath.Text = databasePath;
                }
            }

            gbDestination.Text = Common.ResourceManager.GetHeader("HashWizard.MainPage.gbDestination");
            gbSource.Text = Common.ResourceManager.GetHeader("HashWizard.MainPage.gbSource");
            btBrowseDestPath.Text = Common.ResourceManager.GetHeader("Browse");
            // The source button reuses the "Browse" text just loaded, so both buttons always show
            // the same caption.
            btBrowseSource.Text = btBrowseDestPath.Text;

            // In update mode the destination group is disabled, so the converted copy always
            // overwrites the configured database path. databasePath is null here for types other
            // than Nist or Tallevio.
            if(databasePath.Length != 0)
                gbDestination.Enabled = false;
        }

        /// <summary>
        /// Only picks a path. Nothing is written until the wizard finishes. For types other than
        /// Nist or Tallevio the filter stays empty.
        /// </summary>
        private void btBrowseDestPath_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            if (type == WizardType.Nist)
                dlg.Filter = "NIST/FOCH Converted (*.nst)|*.nst";
            else if (type == WizardType.Tallevio)
                dlg.Filter = "TalleVio Gargoyle Converted (*.wts)|*.wts";

            // Cancel leaves the typed or prefilled destination unchanged.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                tbDestPath.Text = dlg.FileName;
            }
        }

        private void btBrowseSource_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // "Any files" lets a NIST source without a .txt extension be chosen. Its format is
            // checked only in HashWizard.OnFinish via NISTParser.CheckNISTFile. Tallevio sources
            // get no such check.
            if (type == WizardType.Nist)
                dlg.Filter = "NIST/FOCH Database Files (*.txt)|*.txt|Any files (*.*)|*.*";
            else if (type == WizardType.Tallevio)
                dlg.Filter = "Tallevio Gargoyle Database File (*.mdb)|*.mdb|Any files (*.*)|*.*";

            // Cancel keeps the current source text.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                tbSourcePath.Text = dlg.FileName;
            }
        }

        #region Base Members

        /// <summary>
        /// Throws a plain Exception when the given wizard is not a HashWizard. Copies both boxes as
        /// typed, with no trimming or existence check.
        /// </summary>
        public override void FillData(BaseWizard wizard)
        {
            HashWizard hashWizard = wizard as HashWizard;

            if (hashWizard == null)
                throw new Exception("Wrong wizard type");

            // In update mode tbDestPath cannot be edited, so this is the configured database path.
            hashWizard.DatabasePath = tbDestPath.Text;
            hashWizard.SourcePath = tbSourcePath.Text;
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

        /// <summary>
        /// Each text box and browse button pair has TabIndex 1 and 2 inside its own group box. The
        /// source group sits above the destination group, at y 77 and y 166.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbDestination = new System.Windows.Forms.GroupBox();
            this.lbDescription = new System.Windows.Forms.Label();
            this.lbDestPathLabel = new System.Windows.Forms.Label();
            this.btBrowseDestPath = new System.Windows.Forms.Button();
            this.tbDestPath = new System.Windows.Forms.TextBox();
            this.tbSourcePath = new System.Windows.Forms.TextBox();
            this.btBrowseSource = new System.Windows.Forms.Button();
            this.lbSourceLabel = new System.Windows.Forms.Label();
            this.gbSource = new System.Windows.Forms.GroupBox();
            this.gbDestination.SuspendLayout();
            this.gbSource.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbDestination
            // 
            this.gbDestination.Controls.Add(this.lbDescription);
            this.gbDestination.Controls.Add(this.lbDestPathLabel);
            this.gbDestination.Controls.Add(this.btBrowseDestPath);
            this.gbDestination.Controls.Add(this.tbDestPath);
            this.gbDestination.Location = new System.Drawing.Point(17, 166);
            this.gbDestination.Name = "gbDestination";
            this.gbDestination.Size = new System.Drawing.Size(459, 99);
            this.gbDestination.TabIndex = 0;
            this.gbDestination.TabStop = false;
            this.gbDestination.Text = "groupBox1";
            // 
            // lbDescription
            // 
            this.lbDescription.AutoSize = true;
            this.lbDescription.Location = new System.Drawing.Point(6, 16);
            this.lbDescription.MaximumSize = new System.Drawing.Size(430, 0);
            this.lbDescription.MinimumSize = new System.Drawing.Size(430, 25);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(430, 25);
            this.lbDescription.TabIndex = 5;
            this.lbDescription.Text = "label1";
            // 
            // lbDestPathLabel
            // 
            this.lbDestPathLabel.AutoSize = true;
            this.lbDestPathLabel.Location = new System.Drawing.Point(6, 49);
            this.lbDestPathLabel.Name = "lbDestPathLabel";
            this.lbDestPathLabel.Size = new System.Drawing.Size(35, 13);
            this.lbDestPathLabel.TabIndex = 4;
            this.lbDestPathLabel.Text = "label2";
            // 
            // btBrowseDestPath
            // 
            this.btBrowseDestPath.Location = new System.Drawing.Point(372, 62);
            this.btBrowseDestPath.Name = "btBrowseDestPath";
            this.btBrowseDestPath.Size = new System.Drawing.Size(75, 23);
            this.btBrowseDestPath.TabIndex = 2;
            this.btBrowseDestPath.Text = "button1";
            this.btBrowseDestPath.UseVisualStyleBackColor = true;
            this.btBrowseDestPath.Click += new System.EventHandler(this.btBrowseDestPath_Click);
            // 
            // tbDestPath
            // 
            this.tbDestPath.Location = new System.Drawing.Point(6, 65);
            this.tbDestPath.Name = "tbDestPath";
            this.tbDestPath.Size = new System.Drawing.Size(347, 20);
            this.tbDestPath.TabIndex = 1;
            // 
            // tbSourcePath
            // 
            this.tbSourcePath.Location = new System.Drawing.Point(6, 40);
            this.tbSourcePath.Name = "tbSourcePath";
            this.tbSourcePath.Size = new System.Drawing.Size(347, 20);
            this.tbSourcePath.TabIndex = 1;
            // 
            // btBrowseSource
            // 
            this.btBrowseSource.Location = new System.Drawing.Point(372, 37);
            this.btBrowseSource.Name = "btBrowseSource";
            this.btBrowseSource.Size = new System.Drawing.Size(75, 23);
            this.btBrowseSource.TabIndex = 2;
            this.btBrowseSource.Text = "button2";
            this.btBrowseSource.UseVisualStyleBackColor = true;
            this.btBrowseSource.Click += new System.EventHandler(this.btBrowseSource_Click);
            // 
            // lbSourceLabel
            // 
            this.lbSourceLabel.AutoSize = true;
            this.lbSourceLabel.Location = new System.Drawing.Point(6, 24);
            this.lbSourceLabel.Name = "lbSourceLabel";
            this.lbSourceLabel.Size = new System.Drawing.Size(35, 13);
            this.lbSourceLabel.TabIndex = 3;
            this.lbSourceLabel.Text = "label3";
            // 
            // gbSource
            // 
            this.gbSource.Controls.Add(this.lbSourceLabel);
            this.gbSource.Controls.Add(this.btBrowseSource);
            this.gbSource.Controls.Add(this.tbSourcePath);
            this.gbSource.Location = new System.Drawing.Point(17, 77);
            this.gbSource.Name = "gbSource";
            this.gbSource.Size = new System.Drawing.Size(459, 74);
            this.gbSource.TabIndex = 4;
            this.gbSource.TabStop = false;
            this.gbSource.Text = "groupBox1";
            // 
            // MainPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbSource);
            this.Controls.Add(this.gbDestination);
            this.Name = "MainPage";
            this.Size = new System.Drawing.Size(489, 289);
            this.gbDestination.ResumeLayout(false);
            this.gbDestination.PerformLayout();
            this.gbSource.ResumeLayout(false);
            this.gbSource.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
