namespace CommanderControlLib.Wizards.EmailExportWizard
{
  partial class SettingsPage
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
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.panelSettings = new System.Windows.Forms.Panel();
      this.groupBoxOptions = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanelSettings = new System.Windows.Forms.TableLayoutPanel();
      this.cbLimitFileNames = new System.Windows.Forms.CheckBox();
      this.cbMD5Filenames = new System.Windows.Forms.CheckBox();
      this.nudLimitFileNames = new System.Windows.Forms.NumericUpDown();
      this.labelChars = new System.Windows.Forms.Label();
      this.cbBookmarkMessagesWithErrors = new System.Windows.Forms.CheckBox();
      this.nudBookmarkMessages = new System.Windows.Forms.NumericUpDown();
      this.cbToSepFiles = new System.Windows.Forms.CheckBox();
      this.cbSaveFoldersHier = new System.Windows.Forms.CheckBox();
      this.panelSettingsAll = new System.Windows.Forms.Panel();
      this.groupBoxDuplicateMessages = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanelDuplicateMessages = new System.Windows.Forms.TableLayoutPanel();
      this.rbExportAllMessages = new System.Windows.Forms.RadioButton();
      this.rbUniqueToFolder = new System.Windows.Forms.RadioButton();
      this.rbUniqueToMailbox = new System.Windows.Forms.RadioButton();
      this.rbUniqueToStorage = new System.Windows.Forms.RadioButton();
      this.groupBoxAttachments = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanelAttachments = new System.Windows.Forms.TableLayoutPanel();
      this.cbSaveAttachments = new System.Windows.Forms.CheckBox();
      this.panelSettings.SuspendLayout();
      this.groupBoxOptions.SuspendLayout();
      this.tableLayoutPanelSettings.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudLimitFileNames)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudBookmarkMessages)).BeginInit();
      this.panelSettingsAll.SuspendLayout();
      this.groupBoxDuplicateMessages.SuspendLayout();
      this.tableLayoutPanelDuplicateMessages.SuspendLayout();
      this.groupBoxAttachments.SuspendLayout();
      this.tableLayoutPanelAttachments.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelSettings
      // 
      this.panelSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelSettings.Controls.Add(this.groupBoxOptions);
      this.panelSettings.Controls.Add(this.panelSettingsAll);
      this.panelSettings.Location = new System.Drawing.Point(0, 66);
      this.panelSettings.Name = "panelSettings";
      this.panelSettings.Size = new System.Drawing.Size(500, 258);
      this.panelSettings.TabIndex = 1;
      // 
      // groupBoxOptions
      // 
      this.groupBoxOptions.Controls.Add(this.tableLayoutPanelSettings);
      this.groupBoxOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBoxOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.groupBoxOptions.Location = new System.Drawing.Point(8, 6);
      this.groupBoxOptions.Name = "groupBoxOptions";
      this.groupBoxOptions.Size = new System.Drawing.Size(482, 118);
      this.groupBoxOptions.TabIndex = 0;
      this.groupBoxOptions.TabStop = false;
      this.groupBoxOptions.Text = "groupBoxOptions";
      // 
      // tableLayoutPanelSettings
      // 
      this.tableLayoutPanelSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanelSettings.ColumnCount = 7;
      this.tableLayoutPanelSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
      this.tableLayoutPanelSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanelSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanelSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelSettings.Controls.Add(this.cbLimitFileNames, 1, 2);
      this.tableLayoutPanelSettings.Controls.Add(this.cbMD5Filenames, 1, 3);
      this.tableLayoutPanelSettings.Controls.Add(this.nudLimitFileNames, 3, 2);
      this.tableLayoutPanelSettings.Controls.Add(this.labelChars, 5, 2);
      this.tableLayoutPanelSettings.Controls.Add(this.cbBookmarkMessagesWithErrors, 1, 4);
      this.tableLayoutPanelSettings.Controls.Add(this.nudBookmarkMessages, 3, 4);
      this.tableLayoutPanelSettings.Controls.Add(this.cbToSepFiles, 3, 1);
      this.tableLayoutPanelSettings.Controls.Add(this.cbSaveFoldersHier, 1, 1);
      this.tableLayoutPanelSettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelSettings.Location = new System.Drawing.Point(3, 16);
      this.tableLayoutPanelSettings.Name = "tableLayoutPanelSettings";
      this.tableLayoutPanelSettings.RowCount = 6;
      this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelSettings.Size = new System.Drawing.Size(476, 99);
      this.tableLayoutPanelSettings.TabIndex = 2;
      // 
      // cbLimitFileNames
      // 
      this.cbLimitFileNames.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbLimitFileNames.AutoSize = true;
      this.cbLimitFileNames.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cbLimitFileNames.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.cbLimitFileNames.Location = new System.Drawing.Point(11, 32);
      this.cbLimitFileNames.Name = "cbLimitFileNames";
      this.cbLimitFileNames.Size = new System.Drawing.Size(189, 20);
      this.cbLimitFileNames.TabIndex = 4;
      this.cbLimitFileNames.Text = "cbLimitFileNames";
      this.cbLimitFileNames.UseVisualStyleBackColor = true;
      this.cbLimitFileNames.Visible = false;
      this.cbLimitFileNames.CheckedChanged += new System.EventHandler(this.cbLimitFileNames_CheckedChanged);
      // 
      // cbMD5Filenames
      // 
      this.cbMD5Filenames.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.tableLayoutPanelSettings.SetColumnSpan(this.cbMD5Filenames, 5);
      this.cbMD5Filenames.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cbMD5Filenames.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.cbMD5Filenames.Location = new System.Drawing.Point(11, 58);
      this.cbMD5Filenames.Name = "cbMD5Filenames";
      this.cbMD5Filenames.Size = new System.Drawing.Size(189, 18);
      this.cbMD5Filenames.TabIndex = 4;
      this.cbMD5Filenames.Text = "cbMD5Filenames";
      this.cbMD5Filenames.UseVisualStyleBackColor = true;
      // 
      // nudLimitFileNames
      // 
      this.nudLimitFileNames.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.nudLimitFileNames.Enabled = false;
      this.nudLimitFileNames.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.nudLimitFileNames.Location = new System.Drawing.Point(211, 32);
      this.nudLimitFileNames.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
      this.nudLimitFileNames.Name = "nudLimitFileNames";
      this.nudLimitFileNames.Size = new System.Drawing.Size(119, 20);
      this.nudLimitFileNames.TabIndex = 5;
      this.nudLimitFileNames.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
      this.nudLimitFileNames.Visible = false;
      // 
      // labelChars
      // 
      this.labelChars.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.labelChars.AutoSize = true;
      this.labelChars.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.labelChars.Location = new System.Drawing.Point(341, 35);
      this.labelChars.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
      this.labelChars.Name = "labelChars";
      this.labelChars.Size = new System.Drawing.Size(56, 20);
      this.labelChars.TabIndex = 6;
      this.labelChars.Text = "labelChars";
      this.labelChars.Visible = false;
      // 
      // cbBookmarkMessagesWithErrors
      // 
      this.cbBookmarkMessagesWithErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbBookmarkMessagesWithErrors.AutoSize = true;
      this.cbBookmarkMessagesWithErrors.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cbBookmarkMessagesWithErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.cbBookmarkMessagesWithErrors.Location = new System.Drawing.Point(11, 82);
      this.cbBookmarkMessagesWithErrors.Name = "cbBookmarkMessagesWithErrors";
      this.cbBookmarkMessagesWithErrors.Size = new System.Drawing.Size(189, 20);
      this.cbBookmarkMessagesWithErrors.TabIndex = 4;
      this.cbBookmarkMessagesWithErrors.Text = "cbBookmarkMessagesWithErrors";
      this.cbBookmarkMessagesWithErrors.UseVisualStyleBackColor = true;
      this.cbBookmarkMessagesWithErrors.CheckedChanged += new System.EventHandler(this.cbBookmarkMessagesWithErrors_CheckedChanged);
      // 
      // nudBookmarkMessages
      // 
      this.nudBookmarkMessages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.tableLayoutPanelSettings.SetColumnSpan(this.nudBookmarkMessages, 3);
      this.nudBookmarkMessages.Enabled = false;
      this.nudBookmarkMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.nudBookmarkMessages.Location = new System.Drawing.Point(211, 82);
      this.nudBookmarkMessages.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
      this.nudBookmarkMessages.Name = "nudBookmarkMessages";
      this.nudBookmarkMessages.Size = new System.Drawing.Size(119, 20);
      this.nudBookmarkMessages.TabIndex = 5;
      this.nudBookmarkMessages.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
      // 
      // cbToSepFiles
      // 
      this.cbToSepFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbToSepFiles.AutoSize = true;
      this.tableLayoutPanelSettings.SetColumnSpan(this.cbToSepFiles, 4);
      this.cbToSepFiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cbToSepFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.cbToSepFiles.Location = new System.Drawing.Point(211, 8);
      this.cbToSepFiles.Name = "cbToSepFiles";
      this.cbToSepFiles.Size = new System.Drawing.Size(262, 18);
      this.cbToSepFiles.TabIndex = 4;
      this.cbToSepFiles.Text = "cbToSepFiles";
      this.cbToSepFiles.UseVisualStyleBackColor = true;
      // 
      // cbSaveFoldersHier
      // 
      this.cbSaveFoldersHier.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbSaveFoldersHier.AutoSize = true;
      this.cbSaveFoldersHier.Location = new System.Drawing.Point(11, 8);
      this.cbSaveFoldersHier.Name = "cbSaveFoldersHier";
      this.cbSaveFoldersHier.Size = new System.Drawing.Size(189, 18);
      this.cbSaveFoldersHier.TabIndex = 7;
      this.cbSaveFoldersHier.Text = "cbSaveFoldesHier";
      this.cbSaveFoldersHier.UseVisualStyleBackColor = true;
      // 
      // panelSettingsAll
      // 
      this.panelSettingsAll.Controls.Add(this.groupBoxDuplicateMessages);
      this.panelSettingsAll.Controls.Add(this.groupBoxAttachments);
      this.panelSettingsAll.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelSettingsAll.Location = new System.Drawing.Point(0, 0);
      this.panelSettingsAll.Name = "panelSettingsAll";
      this.panelSettingsAll.Size = new System.Drawing.Size(500, 258);
      this.panelSettingsAll.TabIndex = 1;
      // 
      // groupBoxDuplicateMessages
      // 
      this.groupBoxDuplicateMessages.Controls.Add(this.tableLayoutPanelDuplicateMessages);
      this.groupBoxDuplicateMessages.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBoxDuplicateMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.groupBoxDuplicateMessages.Location = new System.Drawing.Point(230, 126);
      this.groupBoxDuplicateMessages.Name = "groupBoxDuplicateMessages";
      this.groupBoxDuplicateMessages.Size = new System.Drawing.Size(260, 118);
      this.groupBoxDuplicateMessages.TabIndex = 1;
      this.groupBoxDuplicateMessages.TabStop = false;
      this.groupBoxDuplicateMessages.Text = "groupBoxDuplicateMessages";
      // 
      // tableLayoutPanelDuplicateMessages
      // 
      this.tableLayoutPanelDuplicateMessages.ColumnCount = 3;
      this.tableLayoutPanelDuplicateMessages.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDuplicateMessages.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelDuplicateMessages.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelDuplicateMessages.Controls.Add(this.rbExportAllMessages, 1, 1);
      this.tableLayoutPanelDuplicateMessages.Controls.Add(this.rbUniqueToFolder, 1, 2);
      this.tableLayoutPanelDuplicateMessages.Controls.Add(this.rbUniqueToMailbox, 1, 3);
      this.tableLayoutPanelDuplicateMessages.Controls.Add(this.rbUniqueToStorage, 1, 4);
      this.tableLayoutPanelDuplicateMessages.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelDuplicateMessages.Location = new System.Drawing.Point(3, 16);
      this.tableLayoutPanelDuplicateMessages.Name = "tableLayoutPanelDuplicateMessages";
      this.tableLayoutPanelDuplicateMessages.RowCount = 6;
      this.tableLayoutPanelDuplicateMessages.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelDuplicateMessages.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelDuplicateMessages.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelDuplicateMessages.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelDuplicateMessages.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelDuplicateMessages.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelDuplicateMessages.Size = new System.Drawing.Size(254, 99);
      this.tableLayoutPanelDuplicateMessages.TabIndex = 0;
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
      this.rbExportAllMessages.Location = new System.Drawing.Point(13, 8);
      this.rbExportAllMessages.Name = "rbExportAllMessages";
      this.rbExportAllMessages.Size = new System.Drawing.Size(228, 18);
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
      this.rbUniqueToFolder.Location = new System.Drawing.Point(13, 32);
      this.rbUniqueToFolder.Name = "rbUniqueToFolder";
      this.rbUniqueToFolder.Size = new System.Drawing.Size(228, 18);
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
      this.rbUniqueToMailbox.Location = new System.Drawing.Point(13, 56);
      this.rbUniqueToMailbox.Name = "rbUniqueToMailbox";
      this.rbUniqueToMailbox.Size = new System.Drawing.Size(228, 18);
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
      this.rbUniqueToStorage.Location = new System.Drawing.Point(13, 80);
      this.rbUniqueToStorage.Name = "rbUniqueToStorage";
      this.rbUniqueToStorage.Size = new System.Drawing.Size(228, 18);
      this.rbUniqueToStorage.TabIndex = 0;
      this.rbUniqueToStorage.TabStop = true;
      this.rbUniqueToStorage.Text = "rbUniqueToStorage";
      this.rbUniqueToStorage.UseVisualStyleBackColor = true;
      // 
      // groupBoxAttachments
      // 
      this.groupBoxAttachments.Controls.Add(this.tableLayoutPanelAttachments);
      this.groupBoxAttachments.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBoxAttachments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.groupBoxAttachments.Location = new System.Drawing.Point(8, 126);
      this.groupBoxAttachments.Name = "groupBoxAttachments";
      this.groupBoxAttachments.Size = new System.Drawing.Size(214, 118);
      this.groupBoxAttachments.TabIndex = 0;
      this.groupBoxAttachments.TabStop = false;
      this.groupBoxAttachments.Text = "groupBoxAttachments";
      // 
      // tableLayoutPanelAttachments
      // 
      this.tableLayoutPanelAttachments.ColumnCount = 3;
      this.tableLayoutPanelAttachments.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelAttachments.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelAttachments.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      this.tableLayoutPanelAttachments.Controls.Add(this.cbSaveAttachments, 1, 2);
      this.tableLayoutPanelAttachments.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelAttachments.Location = new System.Drawing.Point(3, 16);
      this.tableLayoutPanelAttachments.Name = "tableLayoutPanelAttachments";
      this.tableLayoutPanelAttachments.RowCount = 3;
      this.tableLayoutPanelAttachments.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelAttachments.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelAttachments.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelAttachments.Size = new System.Drawing.Size(208, 99);
      this.tableLayoutPanelAttachments.TabIndex = 0;
      // 
      // cbSaveAttachments
      // 
      this.cbSaveAttachments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbSaveAttachments.AutoSize = true;
      this.cbSaveAttachments.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cbSaveAttachments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.cbSaveAttachments.Location = new System.Drawing.Point(13, 8);
      this.cbSaveAttachments.Name = "cbSaveAttachments";
      this.cbSaveAttachments.Size = new System.Drawing.Size(182, 18);
      this.cbSaveAttachments.TabIndex = 4;
      this.cbSaveAttachments.Text = "cbSaveAttachments";
      this.cbSaveAttachments.UseVisualStyleBackColor = true;
      // 
      // SettingsPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panelSettings);
      this.Name = "SettingsPage";
      this.Controls.SetChildIndex(this.panelSettings, 0);
      this.panelSettings.ResumeLayout(false);
      this.groupBoxOptions.ResumeLayout(false);
      this.tableLayoutPanelSettings.ResumeLayout(false);
      this.tableLayoutPanelSettings.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudLimitFileNames)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudBookmarkMessages)).EndInit();
      this.panelSettingsAll.ResumeLayout(false);
      this.groupBoxDuplicateMessages.ResumeLayout(false);
      this.tableLayoutPanelDuplicateMessages.ResumeLayout(false);
      this.tableLayoutPanelDuplicateMessages.PerformLayout();
      this.groupBoxAttachments.ResumeLayout(false);
      this.tableLayoutPanelAttachments.ResumeLayout(false);
      this.tableLayoutPanelAttachments.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel panelSettings;
    private System.Windows.Forms.GroupBox groupBoxOptions;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSettings;
    private System.Windows.Forms.CheckBox cbLimitFileNames;
    private System.Windows.Forms.CheckBox cbMD5Filenames;
    private System.Windows.Forms.NumericUpDown nudLimitFileNames;
    private System.Windows.Forms.Label labelChars;
    private System.Windows.Forms.Panel panelSettingsAll;
    private System.Windows.Forms.GroupBox groupBoxAttachments;
    private System.Windows.Forms.CheckBox cbBookmarkMessagesWithErrors;
    private System.Windows.Forms.NumericUpDown nudBookmarkMessages;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelAttachments;
    private System.Windows.Forms.CheckBox cbSaveAttachments;
    private System.Windows.Forms.GroupBox groupBoxDuplicateMessages;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDuplicateMessages;
    private System.Windows.Forms.RadioButton rbExportAllMessages;
    private System.Windows.Forms.RadioButton rbUniqueToFolder;
    private System.Windows.Forms.RadioButton rbUniqueToMailbox;
    private System.Windows.Forms.RadioButton rbUniqueToStorage;
    private System.Windows.Forms.CheckBox cbToSepFiles;
    private System.Windows.Forms.CheckBox cbSaveFoldersHier;
  }
}
