/*
 * Shows a modal dialog that collects search-report options: HTML or CSV format, whether to export
 * data and include info, EML or MHT export type, context counts before and after, and a
 * destination folder. The constructor fills control texts from the resource manager and prepares a
 * default Reports folder under the cases folder. When Generate succeeds, a uniquely named folder
 * for the active case is created and DialogResult becomes OK. The caller then reads the choices
 * through the read-only properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using UtilsLib.Utills;
using P2CModel.Reports;
using P2CModel.Model;
using P2CModel.NodesLogic;
using CommanderControlLib.Wizards.NewWizard.ExportWizard;

namespace CommanderControlLib.Forms
{
    public class SearchReportForm : Form
    {
        public SearchReportForm(bool emailExportEnabled)
        {
            InitializeComponent();

            // Name is assigned inside InitializeComponent, so the key here is
            // "SearchReportForm.Header" only because InitializeComponent runs first.
            Text = Common.ResourceManager.GetHeader(Name + ".Header");

            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonBrowse.Text = Common.ResourceManager.GetHeader("Browse");

            // Each listed control gets the text stored under "SearchReportForm." plus its own
            // name, e.g. "SearchReportForm.buttonGenerate"; Cancel and Browse use shared keys
            // instead.
            GetAllHeaders(Name + ".", new Control[]
                                          {
                                              groupBoxExportType, groupBoxReportType, groupBoxDestination,
                                              groupBoxContext, labelContextAfter, labelContextBefore,
                                              buttonGenerate,
                                              radioButtonHtml, radioButtonCsv, checkBoxExport, checkBoxInvInfo,
                                              radioButtonEmlExport, radioButtonMhtExport
                                          });

            // A cases folder containing ".p2c" is cut back to its last backslash, e.g.
            // "C:\Cases\x.p2c" becomes "C:\Cases"; the shortened value is written back into the
            // shared config.
            if (Common.Config.CasesFolder.Contains(".p2c"))
            {
                Common.Config.CasesFolder = Common.Config.CasesFolder.Substring(0,
                                                                                 Common.Config.CasesFolder.LastIndexOf(
                                                                                     "\\"));
            }
            string destPath = Common.Config.CasesFolder + "\\Reports\\";
            textBoxDest.Text = destPath;
            // The default Reports folder is created here, so it exists even if the user cancels.
            if (!Directory.Exists(destPath)) Directory.CreateDirectory(destPath);

            checkBoxExport.CheckedChanged += new EventHandler(checkBoxExport_CheckedChanged);

            Common.SetCommonFormOptions(this);

            // Chained assignment: both export-type radios are hidden unless email export is
            // enabled.
            radioButtonEmlExport.Visible
                = radioButtonMhtExport.Visible
                    = emailExportEnabled;
        }

        private void checkBoxExport_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The EML and MHT choices are usable only while data export is checked; both start
                // checked and enabled.
                radioButtonEmlExport.Enabled = checkBoxExport.Checked;
                radioButtonMhtExport.Enabled = checkBoxExport.Checked;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Sets each control's Text from the header stored under the prefix plus the control's
        /// Name.
        /// </summary>
        private void GetAllHeaders(string pref, Control[] controls)
        {
            foreach (Control control in controls)
            {
                control.Text = Common.ResourceManager.GetHeader(pref + control.Name);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonGenerate_Click(object sender, EventArgs e)
        {
            try
            {
                // The trimmed text is written back so the checks and concatenations below all use
                // the same string.
                textBoxDest.Text = textBoxDest.Text.Trim();
                if (textBoxDest.Text == "")
                {
                    MessageBox.Show(this, Common.ResourceManager.GetMessage("Reports.PathEmpty"),
                                    Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return;
                }

                // The trailing backslash makes the case folder name below a child of the chosen
                // folder.
                if (!textBoxDest.Text.EndsWith("\\")) textBoxDest.Text += "\\";

                // The MHT-specific path check runs only for MHT; a false result leaves the dialog
                // open without setting OK.
                if (ExportType.MHT == ExportType &&
                    !SourcePage.CheckMhtDestinationPath(textBoxDest.Text))
                {
                    return;
                }

                // Only the chosen parent folder must already exist; a missing one gets an error
                // message and the dialog stays open.
                if (Directory.Exists(textBoxDest.Text))
                {
                    string folderName = "Report";

                    Case activeCase = null;
                    Model.MainModel.GetActiveCaseThrow(out activeCase);

                    // The initial "Report" value is always replaced by the active case node's
                    // path.
                    folderName = ((BaseContainerNode)activeCase.CaseNode).Path;

                    // The unique name returned replaces the text, and a trailing backslash is
                    // added back, so DestinationPath ends with one.
                    textBoxDest.Text = NameChecker.CreateUniqueDirName(textBoxDest.Text + folderName);
                    textBoxDest.Text += "\\";
                }
                else
                {
                    MessageBox.Show(this, Common.ResourceManager.GetMessage("Reports.PathNotValid"),
                                    Common.ResourceManager.GetHeader("Error"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Directory.CreateDirectory(textBoxDest.Text);
                // Setting DialogResult closes the modal dialog; it is the last step, so any
                // earlier failure leaves the dialog open.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Exceptions, including any from getting the active case or creating folders, are
                // passed to the explorer manager instead of propagating.
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                if (fbd.ShowDialog(this) == DialogResult.OK)
                {
                    if (textBoxDest.Text != fbd.SelectedPath)
                    {
                        // A picked folder replaces the text with a trailing backslash appended,
                        // matching the form's other path values.
                        textBoxDest.Text = fbd.SelectedPath + "\\";
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        public bool ExportData
        {
            get { return checkBoxExport.Checked; }
        }

        public bool IncludeInfo
        {
            get { return checkBoxInvInfo.Checked; }
        }

        public string DestinationPath
        {
            // After a successful Generate, this is the newly created case folder, e.g.
            // "...\Reports\<case path>\".
            get { return textBoxDest.Text.Trim(); }
        }

        public ReportTypes ReportType
        {
            get
            {
                // Any state where HTML is not checked maps to CSV.
                if (radioButtonHtml.Checked)
                    return ReportTypes.HTML_REPORT;
                else
                    return ReportTypes.CSV_REPORT;
            }
        }

        public ExportType ExportType
        {
            get
            {
                // EML is the fallback, which includes the case where both radios are hidden.
                if (radioButtonMhtExport.Checked)
                    return ExportType.MHT;
                else
                    return ExportType.EML;
            }
        }

        public int ContextBefore
        {
            get
            {
                // The control's minimum is 5 and its default is 20; the decimal value is cast to
                // int.
                return ((int) numericUpDownBefore.Value);
            }
        }

        public int ContextAfter
        {
            get
            {
                return ((int) numericUpDownAfter.Value);
            }
        }

        private IContainer components;
        private Button buttonCancel;
        private Button buttonGenerate;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel3;
        private GroupBox groupBoxReportType;
        private RadioButton radioButtonHtml;
        private RadioButton radioButtonCsv;
        private GroupBox groupBoxExportType;
        private TableLayoutPanel exportOptionsTableLayout;
        private CheckBox checkBoxInvInfo;
        private CheckBox checkBoxExport;
        private RadioButton radioButtonMhtExport;
        private TableLayoutPanel tableLayoutPanel5;
        private RadioButton radioButtonEmlExport;
        private GroupBox groupBoxDestination;
        private TableLayoutPanel tableLayoutPanel4;
        private Button buttonBrowse;
        private TextBox textBoxDest;
        private GroupBox groupBoxContext;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelContextBefore;
        private NumericUpDown numericUpDownBefore;
        private Label labelContextAfter;
        private NumericUpDown numericUpDownAfter;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout with the report type, export options, context and destination boxes
        /// stacked in one column. It sets the defaults: HTML, export checked, info checked and EML.
        /// The placeholder texts are replaced by the constructor's lookups.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new Button();
            this.buttonGenerate = new Button();
            this.panel1 = new Panel();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.groupBoxReportType = new GroupBox();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.radioButtonCsv = new RadioButton();
            this.radioButtonHtml = new RadioButton();
            this.groupBoxExportType = new GroupBox();
            this.exportOptionsTableLayout = new TableLayoutPanel();
            this.checkBoxInvInfo = new CheckBox();
            this.radioButtonMhtExport = new RadioButton();
            this.checkBoxExport = new CheckBox();
            this.radioButtonEmlExport = new RadioButton();
            this.groupBoxDestination = new GroupBox();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.buttonBrowse = new Button();
            this.textBoxDest = new TextBox();
            this.groupBoxContext = new GroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.labelContextBefore = new Label();
            this.numericUpDownBefore = new NumericUpDown();
            this.labelContextAfter = new Label();
            this.numericUpDownAfter = new NumericUpDown();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBoxReportType.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.groupBoxExportType.SuspendLayout();
            this.exportOptionsTableLayout.SuspendLayout();
            this.groupBoxDestination.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.groupBoxContext.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownBefore)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownAfter)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.Location = new Point(331, 280);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 25);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonGenerate.Location = new Point(247, 280);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new Size(75, 25);
            this.buttonGenerate.TabIndex = 4;
            this.buttonGenerate.Text = "buttonGenerate";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new EventHandler(this.buttonGenerate_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = SystemColors.Window;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.tableLayoutPanel3);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(415, 263);
            this.panel1.TabIndex = 15;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.groupBoxReportType, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.groupBoxExportType, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.groupBoxDestination, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.groupBoxContext, 0, 2);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.Size = new Size(413, 261);
            this.tableLayoutPanel3.TabIndex = 22;
            // 
            // groupBoxReportType
            // 
            this.groupBoxReportType.Controls.Add(this.tableLayoutPanel5);
            this.groupBoxReportType.Dock = DockStyle.Fill;
            this.groupBoxReportType.Location = new Point(3, 3);
            this.groupBoxReportType.Name = "groupBoxReportType";
            this.groupBoxReportType.Size = new Size(407, 55);
            this.groupBoxReportType.TabIndex = 22;
            this.groupBoxReportType.TabStop = false;
            this.groupBoxReportType.Text = "groupBoxReportType";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel5.Controls.Add(this.radioButtonCsv, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.radioButtonHtml, 0, 1);
            this.tableLayoutPanel5.Dock = DockStyle.Fill;
            this.tableLayoutPanel5.Location = new Point(3, 16);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel5.Size = new Size(401, 36);
            this.tableLayoutPanel5.TabIndex = 3;
            // 
            // radioButtonCsv
            // 
            this.radioButtonCsv.AutoSize = true;
            this.radioButtonCsv.BackColor = SystemColors.Window;
            this.radioButtonCsv.CheckAlign = ContentAlignment.MiddleCenter;
            this.radioButtonCsv.Dock = DockStyle.Fill;
            this.radioButtonCsv.FlatStyle = FlatStyle.System;
            this.radioButtonCsv.Location = new Point(203, 3);
            this.radioButtonCsv.Name = "radioButtonCsv";
            this.radioButtonCsv.Size = new Size(195, 30);
            this.radioButtonCsv.TabIndex = 1;
            this.radioButtonCsv.Text = "radioButtonCsv";
            this.radioButtonCsv.UseVisualStyleBackColor = true;
            // 
            // radioButtonHtml
            // 
            this.radioButtonHtml.AutoSize = true;
            this.radioButtonHtml.BackColor = SystemColors.Window;
            this.radioButtonHtml.Checked = true;
            this.radioButtonHtml.Dock = DockStyle.Fill;
            this.radioButtonHtml.FlatStyle = FlatStyle.System;
            this.radioButtonHtml.Location = new Point(3, 3);
            this.radioButtonHtml.Name = "radioButtonHtml";
            this.radioButtonHtml.Size = new Size(194, 30);
            this.radioButtonHtml.TabIndex = 0;
            this.radioButtonHtml.TabStop = true;
            this.radioButtonHtml.Text = "radioButtonHtml";
            this.radioButtonHtml.UseVisualStyleBackColor = true;
            // 
            // groupBoxExportType
            // 
            this.groupBoxExportType.Controls.Add(this.exportOptionsTableLayout);
            this.groupBoxExportType.Dock = DockStyle.Fill;
            this.groupBoxExportType.Location = new Point(3, 64);
            this.groupBoxExportType.Name = "groupBoxExportType";
            this.groupBoxExportType.Size = new Size(407, 78);
            this.groupBoxExportType.TabIndex = 24;
            this.groupBoxExportType.TabStop = false;
            this.groupBoxExportType.Text = "groupBoxExportType";
            // 
            // exportOptionsTableLayout
            // 
            this.exportOptionsTableLayout.ColumnCount = 2;
            this.exportOptionsTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.exportOptionsTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.exportOptionsTableLayout.Controls.Add(this.checkBoxInvInfo, 0, 0);
            this.exportOptionsTableLayout.Controls.Add(this.radioButtonMhtExport, 1, 2);
            this.exportOptionsTableLayout.Controls.Add(this.checkBoxExport, 0, 1);
            this.exportOptionsTableLayout.Controls.Add(this.radioButtonEmlExport, 0, 2);
            this.exportOptionsTableLayout.Dock = DockStyle.Fill;
            this.exportOptionsTableLayout.Location = new Point(3, 16);
            this.exportOptionsTableLayout.Name = "exportOptionsTableLayout";
            this.exportOptionsTableLayout.RowCount = 3;
            this.exportOptionsTableLayout.RowStyles.Add(new RowStyle());
            this.exportOptionsTableLayout.RowStyles.Add(new RowStyle());
            this.exportOptionsTableLayout.RowStyles.Add(new RowStyle());
            this.exportOptionsTableLayout.Size = new Size(401, 59);
            this.exportOptionsTableLayout.TabIndex = 20;
            // 
            // checkBoxInvInfo
            // 
            this.checkBoxInvInfo.BackColor = SystemColors.Window;
            this.checkBoxInvInfo.Checked = true;
            this.checkBoxInvInfo.CheckState = CheckState.Checked;
            this.exportOptionsTableLayout.SetColumnSpan(this.checkBoxInvInfo, 2);
            this.checkBoxInvInfo.Dock = DockStyle.Fill;
            this.checkBoxInvInfo.FlatStyle = FlatStyle.System;
            this.checkBoxInvInfo.Location = new Point(3, 3);
            this.checkBoxInvInfo.Name = "checkBoxInvInfo";
            this.checkBoxInvInfo.Size = new Size(395, 12);
            this.checkBoxInvInfo.TabIndex = 14;
            this.checkBoxInvInfo.Text = "checkBoxInvInfo";
            this.checkBoxInvInfo.UseVisualStyleBackColor = false;
            // 
            // radioButtonMhtExport
            // 
            this.radioButtonMhtExport.Dock = DockStyle.Fill;
            this.radioButtonMhtExport.FlatStyle = FlatStyle.System;
            this.radioButtonMhtExport.Location = new Point(203, 39);
            this.radioButtonMhtExport.Name = "radioButtonMhtExport";
            this.radioButtonMhtExport.Size = new Size(195, 19);
            this.radioButtonMhtExport.TabIndex = 23;
            this.radioButtonMhtExport.Text = "radioButtonMhtExport";
            this.radioButtonMhtExport.UseVisualStyleBackColor = true;
            // 
            // checkBoxExport
            // 
            this.checkBoxExport.BackColor = SystemColors.Window;
            this.checkBoxExport.Checked = true;
            this.checkBoxExport.CheckState = CheckState.Checked;
            this.exportOptionsTableLayout.SetColumnSpan(this.checkBoxExport, 2);
            this.checkBoxExport.Dock = DockStyle.Fill;
            this.checkBoxExport.FlatStyle = FlatStyle.System;
            this.checkBoxExport.Location = new Point(3, 21);
            this.checkBoxExport.Name = "checkBoxExport";
            this.checkBoxExport.Size = new Size(395, 12);
            this.checkBoxExport.TabIndex = 9;
            this.checkBoxExport.Text = "checkBoxExport";
            this.checkBoxExport.UseVisualStyleBackColor = false;
            // 
            // radioButtonEmlExport
            // 
            this.radioButtonEmlExport.Checked = true;
            this.radioButtonEmlExport.Dock = DockStyle.Fill;
            this.radioButtonEmlExport.FlatStyle = FlatStyle.System;
            this.radioButtonEmlExport.Location = new Point(3, 39);
            this.radioButtonEmlExport.Name = "radioButtonEmlExport";
            this.radioButtonEmlExport.Size = new Size(194, 19);
            this.radioButtonEmlExport.TabIndex = 24;
            this.radioButtonEmlExport.TabStop = true;
            this.radioButtonEmlExport.Text = "radioButtonEmlExport";
            this.radioButtonEmlExport.UseVisualStyleBackColor = true;
            // 
            // groupBoxDestination
            // 
            this.groupBoxDestination.Controls.Add(this.tableLayoutPanel4);
            this.groupBoxDestination.Dock = DockStyle.Fill;
            this.groupBoxDestination.Location = new Point(3, 204);
            this.groupBoxDestination.Name = "groupBoxDestination";
            this.groupBoxDestination.Size = new Size(407, 54);
            this.groupBoxDestination.TabIndex = 27;
            this.groupBoxDestination.TabStop = false;
            this.groupBoxDestination.Text = "groupBoxDestination";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.buttonBrowse, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.textBoxDest, 0, 0);
            this.tableLayoutPanel4.Dock = DockStyle.Fill;
            this.tableLayoutPanel4.Location = new Point(3, 16);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel4.Size = new Size(401, 35);
            this.tableLayoutPanel4.TabIndex = 27;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.FlatStyle = FlatStyle.System;
            this.buttonBrowse.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.buttonBrowse.Location = new Point(323, 3);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(75, 25);
            this.buttonBrowse.TabIndex = 6;
            this.buttonBrowse.Text = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxDest
            // 
            this.textBoxDest.Dock = DockStyle.Fill;
            this.textBoxDest.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.textBoxDest.Location = new Point(3, 3);
            this.textBoxDest.Name = "textBoxDest";
            this.textBoxDest.Size = new Size(314, 20);
            this.textBoxDest.TabIndex = 7;
            // 
            // groupBoxContext
            // 
            this.groupBoxContext.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxContext.Dock = DockStyle.Fill;
            this.groupBoxContext.Location = new Point(3, 148);
            this.groupBoxContext.Name = "groupBoxContext";
            this.groupBoxContext.Size = new Size(407, 50);
            this.groupBoxContext.TabIndex = 28;
            this.groupBoxContext.TabStop = false;
            this.groupBoxContext.Text = "groupBoxContext";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.labelContextBefore, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.numericUpDownBefore, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelContextAfter, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.numericUpDownAfter, 3, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(401, 31);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // labelContextBefore
            // 
            this.labelContextBefore.AutoSize = true;
            this.labelContextBefore.Dock = DockStyle.Fill;
            this.labelContextBefore.Location = new Point(3, 0);
            this.labelContextBefore.Name = "labelContextBefore";
            this.labelContextBefore.Size = new Size(128, 31);
            this.labelContextBefore.TabIndex = 0;
            this.labelContextBefore.Text = "labelContextBefore";
            this.labelContextBefore.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numericUpDownBefore
            // 
            this.numericUpDownBefore.Dock = DockStyle.Fill;
            this.numericUpDownBefore.Location = new Point(137, 3);
            this.numericUpDownBefore.Maximum = new decimal(new int[] { -1, 0, 0, 0 });
            this.numericUpDownBefore.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDownBefore.Name = "numericUpDownBefore";
            this.numericUpDownBefore.Size = new Size(60, 20);
            this.numericUpDownBefore.TabIndex = 2;
            this.numericUpDownBefore.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // labelContextAfter
            // 
            this.labelContextAfter.AutoSize = true;
            this.labelContextAfter.Dock = DockStyle.Fill;
            this.labelContextAfter.Location = new Point(203, 0);
            this.labelContextAfter.Name = "labelContextAfter";
            this.labelContextAfter.Size = new Size(128, 31);
            this.labelContextAfter.TabIndex = 1;
            this.labelContextAfter.Text = "labelContextAfter";
            this.labelContextAfter.TextAlign = ContentAlignment.MiddleRight;
            // 
            // numericUpDownAfter
            // 
            this.numericUpDownAfter.Dock = DockStyle.Fill;
            this.numericUpDownAfter.Location = new Point(337, 3);
            this.numericUpDownAfter.Maximum = new decimal(new int[] { -1, 0, 0, 0 });
            this.numericUpDownAfter.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDownAfter.Name = "numericUpDownAfter";
            this.numericUpDownAfter.Size = new Size(61, 20);
            this.numericUpDownAfter.TabIndex = 3;
            this.numericUpDownAfter.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // SearchReportForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.ClientSize = new Size(414, 315);
            this.Controls.Add(this.buttonGenerate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchReportForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SearchReportForm";
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.groupBoxReportType.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.groupBoxExportType.ResumeLayout(false);
            this.exportOptionsTableLayout.ResumeLayout(false);
            this.groupBoxDestination.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.groupBoxContext.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.numericUpDownBefore)).EndInit();
            ((ISupportInitialize)(this.numericUpDownAfter)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
