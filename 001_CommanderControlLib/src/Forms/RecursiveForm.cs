/*
 * Runs a modal dialog that asks how and where to export: recursively or not, to a folder or to a
 * .p2d container file, and with which password. The constructor localizes every caption, hides the
 * parts not wanted for the given RecursiveFormState, and seeds the path box from Common.Config.
 * The browse and radio handlers switch the path box between a folder and a container file, saving
 * each choice back to Common.Config, and OK checks that a chosen folder exists. The caller reads
 * Recursive, SelectedPath, ToFolder and Password once the dialog closes.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

#endregion

namespace CommanderControlLib.Forms
{
    public class RecursiveForm : Form
    {
        /// <summary>
        /// Chooses which parts of the dialog stay visible: the path row, the recursion choice, or
        /// both.
        /// </summary>
        public enum RecursiveFormState
        {
            PathOnly,
            RecursiveOnly,
            Both
        }

        /// <summary>
        /// Path of the container file last picked or loaded from
        /// Common.Config.LastForensicContainerFolder; it is set only while in container mode.
        /// </summary>
        string filePathContainer;

        public RecursiveForm():this(RecursiveFormState.Both)
        {
        }

        /// <summary>
        /// The order matters: InitializeComponent must create the controls before captions are set,
        /// and DisableControls may change Height after the common form options are applied.
        /// </summary>
        public RecursiveForm(RecursiveFormState state)
        {
            InitializeComponent();

            Text = Common.ResourceManager.GetHeader("RecursiveForm.Title");
            radioButtonRec.Text = Common.ResourceManager.GetHeader("RecursiveForm.radioButtonRec");
            radioButtonNonRec.Text = Common.ResourceManager.GetHeader("RecursiveForm.radioButtonNonRec");
            buttonOK.Text = Common.ResourceManager.GetHeader("RecursiveForm.buttonOK");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonBrowse.Text = Common.ResourceManager.GetHeader("Browse");
            labelDestination.Text = Common.ResourceManager.GetHeader("RecursiveForm.labelDestination");
            groupBox.Text = Common.ResourceManager.GetHeader("RecursiveForm.ExportType");
            groupBox1.Text = Common.ResourceManager.GetHeader("RecursiveForm.ExportTo");
            radioButtonFolder.Text = Common.ResourceManager.GetHeader("RecursiveForm.ExportFolder");
            radioButtonContainer.Text = Common.ResourceManager.GetHeader("RecursiveForm.ExportContainer");
            groupBox2.Text = Common.ResourceManager.GetHeader("RecursiveForm.Destination");
            labelPassword.Text = Common.ResourceManager.GetHeader("Password");
            // The designer checks the folder radio before its CheckedChanged handler is attached,
            // so that handler never runs at startup; the password controls are disabled here
            // instead.
            labelPassword.Enabled = false;
            textBoxPassword.Enabled = false;

            Common.SetCommonFormOptions(this);

            DisableControls(state);

            textBoxPath.Text = Common.Config.AcquiringFolder;
        }

        private void DisableControls(RecursiveFormState state)
        {
            // Both needs no case and leaves every control visible. PathOnly also shrinks the form
            // to 170 pixels high to close the gap left by the hidden group.
            switch (state)
            {
                case RecursiveFormState.RecursiveOnly:
                    textBoxPath.Visible = false;
                    buttonBrowse.Visible = false;
                    labelDestination.Visible = false;
                    break;
                case RecursiveFormState.PathOnly:
                    groupBox.Visible = false;
                    Height = 170;
                    break;
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // In folder mode a folder dialog is shown; otherwise a file dialog restricted to
                // *.p2d is shown.
                if (ToFolder)
                {
                    using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                    {
                        string destination = textBoxPath.Text;
                        // If the typed path is not an existing directory, the dialog opens at the
                        // saved acquiring folder.
                        if (!Directory.Exists(destination))
                        {
                            destination = Common.Config.AcquiringFolder;
                        }
                        dialog.SelectedPath = destination;
                        dialog.Description = Common.ResourceManager.GetMessage("SelectFolderForExport");
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                            string newPath = dialog.SelectedPath;
                            Common.Config.AcquiringFolder = newPath;
                            textBoxPath.Text = newPath;
                            // Keeps the dialog open after browsing, so that only OK or Cancel can
                            // close it.
                            DialogResult = DialogResult.None;
                        }
                    }
                }
                else
                {
                    using (OpenFileDialog dialog = new OpenFileDialog())
                    {
                        string filePath = textBoxPath.Text;
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            // Only the directory part of the current path is used. For example,
                            // C:\exp\case.p2d opens the dialog in C:\exp.
                            dialog.InitialDirectory = Path.GetDirectoryName(filePath);
                        }

                        dialog.Filter = "Forensic storage (*.p2d)|*.p2d";
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                            textBoxPath.Text = filePathContainer = dialog.FileName;
                            // The full file path is saved here, not just its folder.
                            Common.Config.LastForensicContainerFolder = filePathContainer;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every handler in this form sends exceptions here, so a failure never leaves the
                // event handler.
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        public bool Recursive
        {
            get { return radioButtonRec.Checked; }
        }

        public string SelectedPath
        {
            get { return textBoxPath.Text; }
        }

        public bool ToFolder
        {
            get { return radioButtonFolder.Checked; }
        }

        public string Password
        {
            get { return textBoxPassword.Text; }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimming changes the visible text too, so SelectedPath returns the trimmed
                // value.
                textBoxPath.Text = textBoxPath.Text.Trim();

                // Only folder mode is checked; a container path is accepted without checking that
                // it exists.
                if (ToFolder && !Directory.Exists(textBoxPath.Text))
                {
                    MessageBox.Show(this, Common.ResourceManager.GetMessage("RecursiveForm.PathNotExists"), Common.ResourceManager.GetHeader("Warning"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    // buttonOK has DialogResult.OK in the designer, so without this reset a failed
                    // check would still close the dialog.
                    DialogResult = DialogResult.None;
                    return;
                }

                if (ToFolder)
                    Common.Config.AcquiringFolder = textBoxPath.Text;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void radioButtonFolder_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                labelPassword.Enabled = false;
                textBoxPassword.Enabled = false;
                // Replaces whatever path was typed with the saved acquiring folder.
                textBoxPath.Text = Common.Config.AcquiringFolder;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void radioButtonContainer_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                labelPassword.Enabled = true;
                textBoxPassword.Enabled = true;
                // Loads the saved container path so the path box and filePathContainer agree.
                filePathContainer = Common.Config.LastForensicContainerFolder;
                textBoxPath.Text = filePathContainer;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
           
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private Panel panelPage;
        private TableLayoutPanel tableLayoutPanel1;
        private Button buttonBrowse;
        private TextBox textBoxPath;
        private GroupBox groupBox;
        private TableLayoutPanel tableLayoutPanel2;
        private RadioButton radioButtonRec;
        private RadioButton radioButtonNonRec;
        private Label labelDestination;
        private Button buttonOK;
        private Button buttonCancel;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel3;
        private RadioButton radioButtonFolder;
        private RadioButton radioButtonContainer;
        private GroupBox groupBox2;
        private TableLayoutPanel tableLayoutPanel4;
        private Label labelPassword;
        private TextBox textBoxPassword;

        /// <summary>
        /// Releases the designer component container, if one exists, before the base form is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout; every control is created first and layout stays suspended until all
        /// properties are set, then resumes once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            panelPage = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            groupBox = new GroupBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            radioButtonNonRec = new RadioButton();
            radioButtonRec = new RadioButton();
            groupBox1 = new GroupBox();
            tableLayoutPanel3 = new TableLayoutPanel();
            radioButtonFolder = new RadioButton();
            radioButtonContainer = new RadioButton();
            groupBox2 = new GroupBox();
            tableLayoutPanel4 = new TableLayoutPanel();
            labelDestination = new Label();
            textBoxPath = new TextBox();
            buttonBrowse = new Button();
            labelPassword = new Label();
            textBoxPassword = new TextBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            panelPage.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            groupBox.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            groupBox1.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            groupBox2.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            SuspendLayout();
            // 
            // panelPage
            // 
            panelPage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelPage.BackColor = SystemColors.Window;
            panelPage.BorderStyle = BorderStyle.FixedSingle;
            panelPage.Controls.Add(tableLayoutPanel1);
            panelPage.Location = new Point(0, 0);
            panelPage.Name = "panelPage";
            panelPage.Size = new Size(429, 175);
            panelPage.TabIndex = 6;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));
            tableLayoutPanel1.Controls.Add(groupBox, 1, 1);
            tableLayoutPanel1.Controls.Add(groupBox2, 1, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Margin = new Padding(5, 0, 5, 5);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(3);
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 3F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(427, 275);
            tableLayoutPanel1.TabIndex = 6;
            // 
            // groupBox
            // 
            tableLayoutPanel1.SetColumnSpan(groupBox, 2);
            groupBox.Controls.Add(tableLayoutPanel2);
            groupBox.Location = new Point(9, 6);
            groupBox.Margin = new Padding(3, 0, 3, 3);
            groupBox.Name = "groupBox";
            groupBox.Size = new Size(409, 76);
            groupBox.TabIndex = 4;
            groupBox.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(radioButtonNonRec, 0, 1);
            tableLayoutPanel2.Controls.Add(radioButtonRec, 0, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(3, 16);
            tableLayoutPanel2.Margin = new Padding(0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 17F));
            tableLayoutPanel2.Size = new Size(403, 57);
            tableLayoutPanel2.TabIndex = 3;
            // 
            // radioButtonNonRec
            // 
            radioButtonNonRec.Dock = DockStyle.Fill;
            radioButtonNonRec.Location = new Point(3, 30);
            radioButtonNonRec.Margin = new Padding(3, 3, 3, 6);
            radioButtonNonRec.Name = "radioButtonNonRec";
            radioButtonNonRec.Size = new Size(397, 21);
            radioButtonNonRec.TabIndex = 2;
            radioButtonNonRec.Text = "radioButtonNonRec";
            radioButtonNonRec.UseVisualStyleBackColor = true;
            // 
            // radioButtonRec
            // 
            radioButtonRec.Checked = true;
            radioButtonRec.Dock = DockStyle.Fill;
            radioButtonRec.Location = new Point(3, 0);
            radioButtonRec.Margin = new Padding(3, 0, 3, 3);
            radioButtonRec.Name = "radioButtonRec";
            radioButtonRec.Size = new Size(397, 24);
            radioButtonRec.TabIndex = 1;
            radioButtonRec.TabStop = true;
            radioButtonRec.Text = "radioButtonRec";
            radioButtonRec.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            tableLayoutPanel1.SetColumnSpan(groupBox1, 2);
            groupBox1.Controls.Add(tableLayoutPanel3);
            groupBox1.Location = new Point(9, 85);
            groupBox1.Margin = new Padding(3, 0, 3, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(409, 76);
            groupBox1.TabIndex = 11;
            groupBox1.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 1;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Controls.Add(radioButtonFolder, 0, 0);
            tableLayoutPanel3.Controls.Add(radioButtonContainer, 0, 1);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(3, 16);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 2;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 17F));
            tableLayoutPanel3.Size = new Size(403, 57);
            tableLayoutPanel3.TabIndex = 0;
            // 
            // radioButtonFolder
            // 
            radioButtonFolder.AutoSize = true;
            radioButtonFolder.Checked = true;
            radioButtonFolder.Dock = DockStyle.Fill;
            radioButtonFolder.Location = new Point(3, 3);
            radioButtonFolder.Name = "radioButtonFolder";
            radioButtonFolder.Size = new Size(397, 21);
            radioButtonFolder.TabIndex = 0;
            radioButtonFolder.TabStop = true;
            radioButtonFolder.Text = "radioButtonFolder";
            radioButtonFolder.UseVisualStyleBackColor = true;
            radioButtonFolder.CheckedChanged += new EventHandler(radioButtonFolder_CheckedChanged);
            // 
            // radioButtonContainer
            // 
            radioButtonContainer.AutoSize = true;
            radioButtonContainer.Dock = DockStyle.Fill;
            radioButtonContainer.Location = new Point(3, 30);
            radioButtonContainer.Name = "radioButtonContainer";
            radioButtonContainer.Size = new Size(397, 24);
            radioButtonContainer.TabIndex = 1;
            radioButtonContainer.Text = "radioButtonContainer";
            radioButtonContainer.UseVisualStyleBackColor = true;
            radioButtonContainer.CheckedChanged += new EventHandler(radioButtonContainer_CheckedChanged);
            // 
            // groupBox2
            // 
            tableLayoutPanel1.SetColumnSpan(groupBox2, 2);
            groupBox2.Controls.Add(tableLayoutPanel4);
            groupBox2.Dock = DockStyle.Fill;
            groupBox2.Location = new Point(9, 164);
            groupBox2.Margin = new Padding(3, 0, 3, 3);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(409, 75);
            groupBox2.TabIndex = 12;
            groupBox2.TabStop = false;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 81.38958F));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 18.61042F));
            tableLayoutPanel4.Controls.Add(labelDestination, 0, 0);
            tableLayoutPanel4.Controls.Add(textBoxPath, 0, 1);
            tableLayoutPanel4.Controls.Add(buttonBrowse, 1, 1);
            tableLayoutPanel4.Dock = DockStyle.Fill;
            tableLayoutPanel4.Location = new Point(3, 16);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 4;
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.Size = new Size(403, 86);
            tableLayoutPanel4.TabIndex = 0;
            // 
            // labelDestination
            // 
            labelDestination.AutoSize = true;
            tableLayoutPanel4.SetColumnSpan(labelDestination, 2);
            labelDestination.Dock = DockStyle.Fill;
            labelDestination.Location = new Point(3, 0);
            labelDestination.Margin = new Padding(3, 0, 3, 3);
            labelDestination.Name = "labelDestination";
            labelDestination.Size = new Size(397, 13);
            labelDestination.TabIndex = 7;
            labelDestination.Text = "labelDestination";
            // 
            // textBoxPath
            // 
            textBoxPath.Dock = DockStyle.Fill;
            textBoxPath.Location = new Point(3, 19);
            textBoxPath.Name = "textBoxPath";
            textBoxPath.Size = new Size(322, 20);
            textBoxPath.TabIndex = 5;
            // 
            // buttonBrowse
            // 
            buttonBrowse.FlatStyle = FlatStyle.System;
            buttonBrowse.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            buttonBrowse.Location = new Point(331, 19);
            buttonBrowse.Name = "buttonBrowse";
            buttonBrowse.Size = new Size(69, 23);
            buttonBrowse.TabIndex = 10;
            buttonBrowse.Text = "buttonBrowse";
            buttonBrowse.UseVisualStyleBackColor = true;
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            // 
            // labelPassword
            // 
            labelPassword.AutoSize = true;
            labelPassword.Dock = DockStyle.Fill;
            labelPassword.Location = new Point(3, 45);
            labelPassword.Margin = new Padding(3, 0, 3, 3);
            labelPassword.Name = "labelPassword";
            labelPassword.Size = new Size(322, 13);
            labelPassword.TabIndex = 11;
            // 
            // textBoxPassword
            // 
            textBoxPassword.Dock = DockStyle.Fill;
            textBoxPassword.Location = new Point(3, 61);
            textBoxPassword.Margin = new Padding(3, 0, 3, 3);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.PasswordChar = '*';
            textBoxPassword.Size = new Size(322, 20);
            textBoxPassword.TabIndex = 12;
            // 
            // buttonOK
            // 
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.FlatStyle = FlatStyle.System;
            buttonOK.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            buttonOK.Location = new Point(264, 185);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(72, 23);
            buttonOK.TabIndex = 9;
            buttonOK.Text = "buttonOK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.System;
            buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            buttonCancel.Location = new Point(342, 185);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 11;
            buttonCancel.Text = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // RecursiveForm
            // 
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(429, 220);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(panelPage);
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RecursiveForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "RecursiveForm";
            panelPage.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            groupBox.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            groupBox2.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
