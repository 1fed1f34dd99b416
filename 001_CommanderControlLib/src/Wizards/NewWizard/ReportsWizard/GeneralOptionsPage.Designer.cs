namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    partial class GeneralOptionsPage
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
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.labelDestinationFolder = new System.Windows.Forms.Label();
			this.textBoxDest = new System.Windows.Forms.TextBox();
			this.saveDefault = new System.Windows.Forms.CheckBox();
			this.checkBoxOpenReportOnFinish = new System.Windows.Forms.CheckBox();
			this.checkBoxIncludeVfs = new System.Windows.Forms.CheckBox();
			this.mainTable = new System.Windows.Forms.TableLayoutPanel();
			this.labelTypes = new System.Windows.Forms.Label();
			this.typeReportTable = new System.Windows.Forms.TableLayoutPanel();
			this.lnkSimpleReport = new System.Windows.Forms.LinkLabel();
			this.radioButtonSimpleTextReport = new System.Windows.Forms.RadioButton();
			this.lnkHTMLReport = new System.Windows.Forms.LinkLabel();
			this.radioButtonHTMLReport = new System.Windows.Forms.RadioButton();
			this.radioButtonEmailReport = new System.Windows.Forms.RadioButton();
			this.lnkEmailReport = new System.Windows.Forms.LinkLabel();
			this.lnkSummaryReport = new System.Windows.Forms.LinkLabel();
			this.radioButtonSummaryReport = new System.Windows.Forms.RadioButton();
			this.lnkCSVReport = new System.Windows.Forms.LinkLabel();
			this.radioButtonCsvReport = new System.Windows.Forms.RadioButton();
			this.radioButtonRTFSimpleTextReport = new System.Windows.Forms.RadioButton();
			this.lnkRTFSimpleReport = new System.Windows.Forms.LinkLabel();
			this.optionsTable = new System.Windows.Forms.TableLayoutPanel();
			this.browseTable = new System.Windows.Forms.TableLayoutPanel();
			this.tableSeparator = new System.Windows.Forms.TableLayoutPanel();
			this.radioButtonMalwareScanResultsReport = new System.Windows.Forms.RadioButton();
			this.lnkMalwareScanResultsReport = new System.Windows.Forms.LinkLabel();
			this.mainTable.SuspendLayout();
			this.typeReportTable.SuspendLayout();
			this.optionsTable.SuspendLayout();
			this.browseTable.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonBrowse.Location = new System.Drawing.Point( 326, 3 );
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size( 79, 25 );
			this.buttonBrowse.TabIndex = 4;
			this.buttonBrowse.Text = "buttonBrowse";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new System.EventHandler( this.buttonBrowse_Click );
			// 
			// labelDestinationFolder
			// 
			this.labelDestinationFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.labelDestinationFolder.AutoSize = true;
			this.labelDestinationFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelDestinationFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelDestinationFolder.Location = new System.Drawing.Point( 3, 23 );
			this.labelDestinationFolder.Margin = new System.Windows.Forms.Padding( 3, 3, 3, 0 );
			this.labelDestinationFolder.Name = "labelDestinationFolder";
			this.labelDestinationFolder.Size = new System.Drawing.Size( 408, 17 );
			this.labelDestinationFolder.TabIndex = 3;
			this.labelDestinationFolder.Text = "labelDestinationFolder";
			// 
			// textBoxDest
			// 
			this.textBoxDest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxDest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.textBoxDest.Location = new System.Drawing.Point( 3, 6 );
			this.textBoxDest.Margin = new System.Windows.Forms.Padding( 3, 0, 3, 3 );
			this.textBoxDest.Name = "textBoxDest";
			this.textBoxDest.Size = new System.Drawing.Size( 317, 20 );
			this.textBoxDest.TabIndex = 5;
			// 
			// saveDefault
			// 
			this.saveDefault.AutoSize = true;
			this.saveDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.saveDefault.Location = new System.Drawing.Point( 3, 101 );
			this.saveDefault.Name = "saveDefault";
			this.saveDefault.Size = new System.Drawing.Size( 89, 18 );
			this.saveDefault.TabIndex = 25;
			this.saveDefault.Text = "saveDefault";
			this.saveDefault.UseVisualStyleBackColor = true;
			// 
			// checkBoxOpenReportOnFinish
			// 
			this.checkBoxOpenReportOnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxOpenReportOnFinish.AutoSize = true;
			this.checkBoxOpenReportOnFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxOpenReportOnFinish.Location = new System.Drawing.Point( 3, 82 );
			this.checkBoxOpenReportOnFinish.Name = "checkBoxOpenReportOnFinish";
			this.checkBoxOpenReportOnFinish.Size = new System.Drawing.Size( 179, 13 );
			this.checkBoxOpenReportOnFinish.TabIndex = 6;
			this.checkBoxOpenReportOnFinish.Text = "checkBoxOpenReportOnFinish";
			this.checkBoxOpenReportOnFinish.UseVisualStyleBackColor = true;
			// 
			// checkBoxIncludeVfs
			// 
			this.checkBoxIncludeVfs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxIncludeVfs.AutoSize = true;
			this.checkBoxIncludeVfs.Checked = true;
			this.checkBoxIncludeVfs.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxIncludeVfs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxIncludeVfs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.checkBoxIncludeVfs.Location = new System.Drawing.Point( 3, 2 );
			this.checkBoxIncludeVfs.Margin = new System.Windows.Forms.Padding( 3, 0, 3, 0 );
			this.checkBoxIncludeVfs.Name = "checkBoxIncludeVfs";
			this.checkBoxIncludeVfs.Size = new System.Drawing.Size( 408, 18 );
			this.checkBoxIncludeVfs.TabIndex = 13;
			this.checkBoxIncludeVfs.Text = "checkBoxIncludeVfs";
			this.checkBoxIncludeVfs.UseVisualStyleBackColor = true;
			this.checkBoxIncludeVfs.CheckedChanged += new System.EventHandler( this.checkBoxIncludeVfs_CheckedChanged );
			// 
			// mainTable
			// 
			this.mainTable.ColumnCount = 1;
			this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.mainTable.Controls.Add(this.labelTypes, 0, 0);
			this.mainTable.Controls.Add(this.typeReportTable, 0, 1);
			this.mainTable.Controls.Add(this.optionsTable, 0, 3);
			this.mainTable.Controls.Add(this.tableSeparator, 0, 2);
			this.mainTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTable.Location = new System.Drawing.Point(0, 0);
			this.mainTable.Margin = new System.Windows.Forms.Padding(6);
			this.mainTable.Name = "mainTable";
			this.mainTable.RowCount = 4;
			this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.750798F));
			this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45.36741F));
			this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
			this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.88179F));
			this.mainTable.Size = new System.Drawing.Size(420, 323);
			this.mainTable.TabIndex = 4;
			// 
			// labelTypes
			// 
			this.labelTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelTypes.AutoSize = true;
			this.labelTypes.Location = new System.Drawing.Point(0, 2);
			this.labelTypes.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.labelTypes.Name = "labelTypes";
			this.labelTypes.Size = new System.Drawing.Size(417, 13);
			this.labelTypes.TabIndex = 12;
			this.labelTypes.Text = "labelTypes";
			// 
			// typeReportTable
			// 
			this.typeReportTable.ColumnCount = 2;
			this.typeReportTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51.69082F));
			this.typeReportTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48.30918F));
			this.typeReportTable.Controls.Add(this.lnkSimpleReport, 1, 1);
			this.typeReportTable.Controls.Add(this.radioButtonSimpleTextReport, 0, 1);
			this.typeReportTable.Controls.Add(this.lnkHTMLReport, 1, 0);
			this.typeReportTable.Controls.Add(this.radioButtonHTMLReport, 0, 0);
			this.typeReportTable.Controls.Add(this.radioButtonEmailReport, 0, 5);
			this.typeReportTable.Controls.Add(this.lnkEmailReport, 1, 5);
			this.typeReportTable.Controls.Add(this.radioButtonMalwareScanResultsReport, 0, 6);
			this.typeReportTable.Controls.Add(this.lnkMalwareScanResultsReport, 1, 6);
			this.typeReportTable.Controls.Add(this.lnkSummaryReport, 1, 4);
			this.typeReportTable.Controls.Add(this.radioButtonSummaryReport, 0, 4);
			this.typeReportTable.Controls.Add(this.lnkCSVReport, 1, 3);
			this.typeReportTable.Controls.Add(this.radioButtonCsvReport, 0, 3);
			this.typeReportTable.Controls.Add(this.radioButtonRTFSimpleTextReport, 0, 2);
			this.typeReportTable.Controls.Add(this.lnkRTFSimpleReport, 1, 2);
			this.typeReportTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.typeReportTable.Location = new System.Drawing.Point(3, 20);
			this.typeReportTable.Name = "typeReportTable";
			this.typeReportTable.RowCount = 7;
			this.typeReportTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this.typeReportTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this.typeReportTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this.typeReportTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this.typeReportTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this.typeReportTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this.typeReportTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
			this.typeReportTable.Size = new System.Drawing.Size(414, 135);
			this.typeReportTable.TabIndex = 13;
			// 
			// lnkSimpleReport
			// 
			this.lnkSimpleReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lnkSimpleReport.AutoSize = true;
			this.lnkSimpleReport.Location = new System.Drawing.Point( 216, 26 );
			this.lnkSimpleReport.Name = "lnkSimpleReport";
			this.lnkSimpleReport.Size = new System.Drawing.Size( 195, 13 );
			this.lnkSimpleReport.TabIndex = 15;
			this.lnkSimpleReport.TabStop = true;
			this.lnkSimpleReport.Text = "lnkSimpleReport";
			// 
			// radioButtonSimpleTextReport
			// 
			this.radioButtonSimpleTextReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.radioButtonSimpleTextReport.AutoSize = true;
			this.radioButtonSimpleTextReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonSimpleTextReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.radioButtonSimpleTextReport.Location = new System.Drawing.Point( 3, 25 );
			this.radioButtonSimpleTextReport.Name = "radioButtonSimpleTextReport";
			this.radioButtonSimpleTextReport.Size = new System.Drawing.Size( 207, 16 );
			this.radioButtonSimpleTextReport.TabIndex = 2;
			this.radioButtonSimpleTextReport.Text = "radioButtonSimpleTextReport";
			this.radioButtonSimpleTextReport.UseVisualStyleBackColor = true;
			this.radioButtonSimpleTextReport.CheckedChanged += new System.EventHandler( this.radioButtonSummaryReport_CheckedChanged );
			// 
			// lnkHTMLReport
			// 
			this.lnkHTMLReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lnkHTMLReport.AutoSize = true;
			this.lnkHTMLReport.Location = new System.Drawing.Point( 216, 4 );
			this.lnkHTMLReport.Name = "lnkHTMLReport";
			this.lnkHTMLReport.Size = new System.Drawing.Size( 195, 13 );
			this.lnkHTMLReport.TabIndex = 14;
			this.lnkHTMLReport.TabStop = true;
			this.lnkHTMLReport.Text = "lnkHTMLReport";
			// 
			// radioButtonHTMLReport
			// 
			this.radioButtonHTMLReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.radioButtonHTMLReport.AutoSize = true;
			this.radioButtonHTMLReport.Checked = true;
			this.radioButtonHTMLReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonHTMLReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.radioButtonHTMLReport.Location = new System.Drawing.Point( 3, 3 );
			this.radioButtonHTMLReport.Name = "radioButtonHTMLReport";
			this.radioButtonHTMLReport.Size = new System.Drawing.Size( 207, 16 );
			this.radioButtonHTMLReport.TabIndex = 2;
			this.radioButtonHTMLReport.TabStop = true;
			this.radioButtonHTMLReport.Text = "radioButtonHTMLReport";
			this.radioButtonHTMLReport.UseVisualStyleBackColor = true;
			this.radioButtonHTMLReport.CheckedChanged += new System.EventHandler( this.radioButtonSummaryReport_CheckedChanged );
			// 
			// radioButtonEmailReport
			// 
			this.radioButtonEmailReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.radioButtonEmailReport.AutoSize = true;
			this.radioButtonEmailReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonEmailReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.radioButtonEmailReport.Location = new System.Drawing.Point( 3, 113 );
			this.radioButtonEmailReport.Name = "radioButtonEmailReport";
			this.radioButtonEmailReport.Size = new System.Drawing.Size( 207, 19 );
			this.radioButtonEmailReport.TabIndex = 0;
			this.radioButtonEmailReport.Text = "radioButtonEmailReport";
			this.radioButtonEmailReport.UseVisualStyleBackColor = true;
			this.radioButtonEmailReport.CheckedChanged += new System.EventHandler( this.radioButtonSummaryReport_CheckedChanged );
			// 
			// lnkEmailReport
			// 
			this.lnkEmailReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lnkEmailReport.AutoSize = true;
			this.lnkEmailReport.Location = new System.Drawing.Point( 216, 116 );
			this.lnkEmailReport.Name = "lnkEmailReport";
			this.lnkEmailReport.Size = new System.Drawing.Size( 195, 13 );
			this.lnkEmailReport.TabIndex = 17;
			this.lnkEmailReport.TabStop = true;
			this.lnkEmailReport.Text = "lnkEmailReport";
			// 
			// lnkSummaryReport
			// 
			this.lnkSummaryReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lnkSummaryReport.AutoSize = true;
			this.lnkSummaryReport.Location = new System.Drawing.Point( 216, 92 );
			this.lnkSummaryReport.Name = "lnkSummaryReport";
			this.lnkSummaryReport.Size = new System.Drawing.Size( 195, 13 );
			this.lnkSummaryReport.TabIndex = 17;
			this.lnkSummaryReport.TabStop = true;
			this.lnkSummaryReport.Text = "lnkSummaryReport";
			// 
			// radioButtonSummaryReport
			// 
			this.radioButtonSummaryReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.radioButtonSummaryReport.AutoSize = true;
			this.radioButtonSummaryReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonSummaryReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.radioButtonSummaryReport.Location = new System.Drawing.Point( 3, 91 );
			this.radioButtonSummaryReport.Name = "radioButtonSummaryReport";
			this.radioButtonSummaryReport.Size = new System.Drawing.Size( 207, 16 );
			this.radioButtonSummaryReport.TabIndex = 0;
			this.radioButtonSummaryReport.Text = "radioButtonSummaryReport";
			this.radioButtonSummaryReport.UseVisualStyleBackColor = true;
			this.radioButtonSummaryReport.CheckedChanged += new System.EventHandler( this.radioButtonSummaryReport_CheckedChanged );
			// 
			// lnkCSVReport
			// 
			this.lnkCSVReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lnkCSVReport.AutoSize = true;
			this.lnkCSVReport.Location = new System.Drawing.Point( 216, 70 );
			this.lnkCSVReport.Name = "lnkCSVReport";
			this.lnkCSVReport.Size = new System.Drawing.Size( 195, 13 );
			this.lnkCSVReport.TabIndex = 16;
			this.lnkCSVReport.TabStop = true;
			this.lnkCSVReport.Text = "lnkCSVReport";
			// 
			// radioButtonCsvReport
			// 
			this.radioButtonCsvReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.radioButtonCsvReport.AutoSize = true;
			this.radioButtonCsvReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonCsvReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.radioButtonCsvReport.Location = new System.Drawing.Point( 3, 69 );
			this.radioButtonCsvReport.Name = "radioButtonCsvReport";
			this.radioButtonCsvReport.Size = new System.Drawing.Size( 207, 16 );
			this.radioButtonCsvReport.TabIndex = 2;
			this.radioButtonCsvReport.Text = "radioButtonCsvReport";
			this.radioButtonCsvReport.UseVisualStyleBackColor = true;
			this.radioButtonCsvReport.CheckedChanged += new System.EventHandler( this.radioButtonSummaryReport_CheckedChanged );
			// 
			// radioButtonRTFSimpleTextReport
			// 
			this.radioButtonRTFSimpleTextReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.radioButtonRTFSimpleTextReport.AutoSize = true;
			this.radioButtonRTFSimpleTextReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonRTFSimpleTextReport.Location = new System.Drawing.Point( 3, 47 );
			this.radioButtonRTFSimpleTextReport.Name = "radioButtonRTFSimpleTextReport";
			this.radioButtonRTFSimpleTextReport.Size = new System.Drawing.Size( 207, 16 );
			this.radioButtonRTFSimpleTextReport.TabIndex = 18;
			this.radioButtonRTFSimpleTextReport.Text = "radioButtonRTFSimplePeport";
			this.radioButtonRTFSimpleTextReport.UseVisualStyleBackColor = true;
			this.radioButtonRTFSimpleTextReport.CheckedChanged += new System.EventHandler( this.radioButtonSummaryReport_CheckedChanged );
			// 
			// lnkRTFSimpleReport
			// 
			this.lnkRTFSimpleReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lnkRTFSimpleReport.AutoSize = true;
			this.lnkRTFSimpleReport.Location = new System.Drawing.Point( 216, 48 );
			this.lnkRTFSimpleReport.Name = "lnkRTFSimpleReport";
			this.lnkRTFSimpleReport.Size = new System.Drawing.Size( 195, 13 );
			this.lnkRTFSimpleReport.TabIndex = 19;
			this.lnkRTFSimpleReport.TabStop = true;
			this.lnkRTFSimpleReport.Text = "lnkRTFSimpleReport";
			// 
			// optionsTable
			// 
			this.optionsTable.ColumnCount = 1;
			this.optionsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.optionsTable.Controls.Add(this.checkBoxIncludeVfs, 0, 0);
			this.optionsTable.Controls.Add(this.labelDestinationFolder, 0, 1);
			this.optionsTable.Controls.Add(this.saveDefault, 0, 4);
			this.optionsTable.Controls.Add(this.checkBoxOpenReportOnFinish, 0, 3);
			this.optionsTable.Controls.Add(this.browseTable, 0, 2);
			this.optionsTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.optionsTable.Location = new System.Drawing.Point(3, 173);
			this.optionsTable.Name = "optionsTable";
			this.optionsTable.RowCount = 5;
			this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
			this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
			this.optionsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this.optionsTable.Size = new System.Drawing.Size(414, 147);
			this.optionsTable.TabIndex = 14;
			// 
			// browseTable
			// 
			this.browseTable.ColumnCount = 2;
			this.browseTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.58881F));
			this.browseTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.41119F));
			this.browseTable.Controls.Add(this.textBoxDest, 0, 0);
			this.browseTable.Controls.Add(this.buttonBrowse, 1, 0);
			this.browseTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browseTable.Location = new System.Drawing.Point(0, 40);
			this.browseTable.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
			this.browseTable.Name = "browseTable";
			this.browseTable.RowCount = 1;
			this.browseTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
			this.browseTable.Size = new System.Drawing.Size(411, 36);
			this.browseTable.TabIndex = 26;
			// 
			// tableSeparator
			// 
			this.tableSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tableSeparator.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
			this.tableSeparator.ColumnCount = 1;
			this.tableSeparator.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableSeparator.Location = new System.Drawing.Point(6, 163);
			this.tableSeparator.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
			this.tableSeparator.Name = "tableSeparator";
			this.tableSeparator.RowCount = 1;
			this.tableSeparator.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableSeparator.Size = new System.Drawing.Size(408, 2);
			this.tableSeparator.TabIndex = 15;
			// 
			// radioButtonMalwareScanResultsReport
			// 
			this.radioButtonMalwareScanResultsReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.radioButtonMalwareScanResultsReport.AutoSize = true;
			this.radioButtonMalwareScanResultsReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonMalwareScanResultsReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.radioButtonMalwareScanResultsReport.Location = new System.Drawing.Point(3, 117);
			this.radioButtonMalwareScanResultsReport.Name = "radioButtonMalwareScanResultsReport";
			this.radioButtonMalwareScanResultsReport.Size = new System.Drawing.Size(207, 15);
			this.radioButtonMalwareScanResultsReport.TabIndex = 20;
			this.radioButtonMalwareScanResultsReport.Text = "radioButtonMalwareScanResultsReport";
			this.radioButtonMalwareScanResultsReport.UseVisualStyleBackColor = true;
			this.radioButtonMalwareScanResultsReport.CheckedChanged += new System.EventHandler(this.radioButtonSummaryReport_CheckedChanged);
			// 
			// lnkMalwareScanResultsReport
			// 
			this.lnkMalwareScanResultsReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.lnkMalwareScanResultsReport.AutoSize = true;
			this.lnkMalwareScanResultsReport.Location = new System.Drawing.Point(216, 118);
			this.lnkMalwareScanResultsReport.Name = "lnkMalwareScanResultsReport";
			this.lnkMalwareScanResultsReport.Size = new System.Drawing.Size(195, 13);
			this.lnkMalwareScanResultsReport.TabIndex = 21;
			this.lnkMalwareScanResultsReport.TabStop = true;
			this.lnkMalwareScanResultsReport.Text = "lnkMalwareScanResultsReport";
			// 
			// GeneralOptionsPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.mainTable);
			this.Name = "GeneralOptionsPage";
			this.Size = new System.Drawing.Size(420, 323);
			this.mainTable.ResumeLayout(false);
			this.mainTable.PerformLayout();
			this.typeReportTable.ResumeLayout(false);
			this.typeReportTable.PerformLayout();
			this.optionsTable.ResumeLayout(false);
			this.optionsTable.PerformLayout();
			this.browseTable.ResumeLayout(false);
			this.browseTable.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label labelDestinationFolder;
        private System.Windows.Forms.TextBox textBoxDest;
        private System.Windows.Forms.CheckBox checkBoxOpenReportOnFinish;

        public bool OpenReportOnFinish;
        public bool IncludeInvInfo = true;
        public bool IncludeVfs = true;
        private System.Windows.Forms.CheckBox checkBoxIncludeVfs;

		 const string sampleReportHTML = "\\Samples\\Reports\\HTML\\case.html";
		 const string sampleReportTXT = "\\Samples\\Reports\\TXT\\case.txt";
		 const string sampleReportCSV = "\\Samples\\Reports\\CSV\\case.xls";
		 const string sampleReportSummary = "\\Samples\\Reports\\Summary Report\\case.html";
		 const string sampleRTFSimpleReport = "\\Samples\\Reports\\RTF\\case.rtf";
         const string sampleReportHTMLEmail = "\\Samples\\Reports\\HTML Email Report\\case.html";
         const string sampleReportMalwareScan = "\\Samples\\Reports\\CSV\\malwarescan.csv";

        private System.Windows.Forms.CheckBox saveDefault;
        private System.Windows.Forms.TableLayoutPanel mainTable;
        private System.Windows.Forms.Label labelTypes;
        private System.Windows.Forms.TableLayoutPanel typeReportTable;
		 private System.Windows.Forms.RadioButton radioButtonEmailReport;
        private System.Windows.Forms.RadioButton radioButtonMalwareScanResultsReport;
        private System.Windows.Forms.LinkLabel lnkMalwareScanResultsReport;
		private System.Windows.Forms.LinkLabel lnkSummaryReport;
        private System.Windows.Forms.LinkLabel lnkEmailReport;
		private System.Windows.Forms.RadioButton radioButtonSummaryReport;
		 private System.Windows.Forms.LinkLabel lnkCSVReport;
        private System.Windows.Forms.RadioButton radioButtonCsvReport;
		 private System.Windows.Forms.LinkLabel lnkSimpleReport;
        private System.Windows.Forms.RadioButton radioButtonSimpleTextReport;
		 private System.Windows.Forms.LinkLabel lnkHTMLReport;
        private System.Windows.Forms.RadioButton radioButtonHTMLReport;
		private System.Windows.Forms.RadioButton radioButtonRTFSimpleTextReport;
		private System.Windows.Forms.LinkLabel lnkRTFSimpleReport;
        private System.Windows.Forms.TableLayoutPanel optionsTable;
        private System.Windows.Forms.TableLayoutPanel browseTable;
        private System.Windows.Forms.TableLayoutPanel tableSeparator;
    }
}
