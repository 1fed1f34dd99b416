/*
 * Shows a wizard page where the user picks, for OLE data, archives and SQLite, whether a report
 * includes only checked items, all data or nothing. LoadSettings copies saved report settings into
 * the radio buttons. SetActiveStatus enables only the groups whose sources were chosen earlier and
 * marks the page inactive when none were. FillData reads the buttons back into the public
 * Including fields. Each group's options exclude one another because they share one layout panel,
 * while the OLE general/all sub-choice sits in a nested panel and forms its own radio group.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RennoVia.Controls;

using P2CModel;
using P2CModel.Reports;
using Tarpan.Common;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
  public class OthersPage : ReportBasePage
  {
    /// <summary>
    /// Written only by FillData from the radio buttons; until it runs these keep their default
    /// values.
    /// </summary>
    public Including IncludeOle;
    /// <summary>
    /// True when the OLE general-info sub-option is checked, read even while that button is
    /// disabled.
    /// </summary>
    public bool IncludeGeneralInfo;
    public Including IncludeArchive;
    /// <summary>
    /// Always given the same value as IncludeOle, since the OLE buttons serve both sources.
    /// </summary>
    public Including IncludeFileStorage;
    public Including IncludeSQLite;


    private System.ComponentModel.IContainer components;
    private TableLayoutPanel tableLayoutMain;
    private TableLayoutPanel tableLayoutOle;
    private TableLayoutPanel tableLayoutOleData;
    private RadioButton radioButtonOleGeneral;
    private RadioButton radioButtonOleIncludeAll;
      private Label labelOle;
      private RadioButton radioButtonOleChecked;
    private RadioButton radioButtonOleAll;
    private RadioButton radioButtonDontInclude;
      private Label labelOleData;
      private TableLayoutPanel tableLayoutSeparatorOleArh;
      private TableLayoutPanel tableLayoutArh;
      private RadioButton radioButtonArchDont;
      private RadioButton radioButtonArchAll;
      private Label labelArch;
      private RadioButton radioButtonArchChecked;
      private TableLayoutPanel tableLayoutSeparatorArhSQLite;
      private TableLayoutPanel tableLayoutSQLite;
      private RadioButton radioButtonSQLiteDont;
      private RadioButton radioButtonSQLiteAll;
      private Label labelSQLite;
      private RadioButton radioButtonSQLiteChecked;


    public OthersPage()
    {
      InitializeComponent();

      HeaderTitle = Common.ResourceManager.GetHeader("ReportsWizard.OthersPage.HeaderTitle");
      HeaderText = Common.ResourceManager.GetHeader("ReportsWizard.OthersPage.HeaderText");
      ListViewItemText = Common.ResourceManager.GetHeader("ReportsWizard.OthersPage.HeaderTitle");

      // получаем заголовки контрола
      Common.GetHeaderFromResources("ReportsWizard.OthersPage.", new Control[] { labelOle, radioButtonOleAll, radioButtonOleChecked, radioButtonDontInclude, labelOleData, radioButtonOleGeneral, radioButtonOleIncludeAll, radioButtonArchAll, radioButtonArchChecked, radioButtonArchDont, labelArch, labelSQLite, radioButtonSQLiteChecked, radioButtonSQLiteAll, radioButtonSQLiteDont });
    }

    public override void LoadSettings()
    {
      if (reportWizard != null && reportWizard.ReportSettings != null)
      {
        // A Check setting matches no branch here, so the designer default, the Checked button,
        // stays selected.
        if (reportWizard.ReportSettings.IncludeOle == Including.AllData) radioButtonOleIncludeAll.Checked = true;
        else if (reportWizard.ReportSettings.IncludeOle == Including.DontInclude)
        {
          // Checking this fires radioButtonDontInclude_CheckedChanged, which also disables
          // labelOleData.
          radioButtonDontInclude.Checked = true;
          radioButtonOleGeneral.Enabled = radioButtonOleAll.Enabled = false;
        }
        // OleGeneral false selects the all-data sub-option; when true, radioButtonOleAll is
        // cleared and radioButtonOleGeneral keeps its current state, checked by the designer at
        // first.
        radioButtonOleAll.Checked = !reportWizard.ReportSettings.OleGeneral;
        if (reportWizard.ReportSettings.IncludeArchive == Including.AllData) radioButtonArchAll.Checked = true;
        else if (reportWizard.ReportSettings.IncludeArchive == Including.DontInclude) radioButtonArchDont.Checked = true;

        if (reportWizard.ReportSettings.IncludeSQLite == Including.AllData) radioButtonSQLiteAll.Checked = true;
        else if (reportWizard.ReportSettings.IncludeSQLite == Including.DontInclude) radioButtonSQLiteDont.Checked = true;
      }
    }


    /// <summary>
    /// The flags tell which sources were chosen earlier in the wizard; FilePropertyStorage is
    /// handled by the OLE group.
    /// </summary>
    public void SetActiveStatus(bool Ole, bool Archive,bool SQLite, bool FilePropertyStorage)
    {
      // если не установлен мастер
      if (reportWizard == null) reportWizard = wizard as ReportsWizard;

      // если не выбрана ни одна опция, то перейти на эту страницу будет нельзя
      if (!Ole && !Archive && !FilePropertyStorage && !SQLite)
      {
        active = false;
        // this.Controls holds only tableLayoutMain, so this greys out the whole page, while the
        // children's own Enabled flags stay as they were for the else branch.
        foreach (Control control in this.Controls) control.Enabled = false;
      }
      else
      {
        // если есть хоть одна активная, активировать кнопку "next"
        active = true;
        foreach (Control control in this.Controls) control.Enabled = true;

        // отключить лишние элементы
        radioButtonOleAll.Enabled = radioButtonDontInclude.Enabled = radioButtonOleChecked.Enabled =
          radioButtonOleIncludeAll.Enabled = radioButtonOleGeneral.Enabled = labelOle.Enabled = labelOleData.Enabled = (Ole || FilePropertyStorage);

        // Example: Ole false and FilePropertyStorage true first enable the OLE group, then this
        // condition disables the general/all sub-options and both OLE labels, leaving checked, all
        // and don't-include selectable.
        if ((reportWizard.ReportSettings != null && reportWizard.ReportSettings.IncludeOle == Including.DontInclude) || (FilePropertyStorage && !Ole))
          radioButtonOleAll.Enabled = radioButtonOleGeneral.Enabled = labelOle.Enabled = labelOleData.Enabled = false;

        radioButtonArchAll.Enabled = radioButtonArchChecked.Enabled = radioButtonArchDont.Enabled = labelArch.Enabled = Archive;
        radioButtonSQLiteAll.Enabled = radioButtonSQLiteChecked.Enabled = radioButtonSQLiteDont.Enabled = labelSQLite.Enabled = SQLite;
      }
      // Receives the same any-source-chosen flag that set active.
      SetControlEnabling((Ole || Archive || SQLite || FilePropertyStorage));
    }

    /// <summary>
    /// Each group maps its all-data button to AllData and its checked button to Check, and anything
    /// else gives DontInclude.
    /// </summary>
    public override void FillData()
    {
      // включение оле
      if (radioButtonOleIncludeAll.Checked) IncludeOle = Including.AllData;
      else if (radioButtonOleChecked.Checked) IncludeOle = Including.Check;
      else IncludeOle = Including.DontInclude;
      IncludeFileStorage = IncludeOle;

      // включение архива
      if (radioButtonArchAll.Checked) IncludeArchive = Including.AllData;
      else if (radioButtonArchChecked.Checked) IncludeArchive = Including.Check;
      else IncludeArchive = Including.DontInclude;

      if (radioButtonSQLiteAll.Checked) IncludeSQLite = Including.AllData;
      else if (radioButtonSQLiteChecked.Checked) IncludeSQLite = Including.Check;
      else IncludeSQLite = Including.DontInclude;

      IncludeGeneralInfo = radioButtonOleGeneral.Checked;
    }

    /// <summary>
    /// Enables the OLE sub-options only while OLE data is included; flags set here are overwritten
    /// by the next SetActiveStatus call, and the other way round.
    /// </summary>
    private void radioButtonDontInclude_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        radioButtonOleGeneral.Enabled = radioButtonOleAll.Enabled = labelOleData.Enabled = !radioButtonDontInclude.Checked;
      }
      catch (Exception ex)
      {
        // Exceptions go to the shared handler so they do not escape the event.
        Common.ExplorerManager.OnProcessException(ex);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The main table stacks five rows: OLE 130 px, separator 10, archive 85, separator 10 and
    /// SQLite 85, which adds up to the panel's 320 px height. The separators are 2 px panels whose
    /// inset cell borders draw horizontal rules, and tableLayoutOleData indents its two sub-options
    /// with a 20 px first column.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutMain = new TableLayoutPanel();
      this.tableLayoutOle = new TableLayoutPanel();
      this.tableLayoutOleData = new TableLayoutPanel();
      this.radioButtonOleGeneral = new RadioButton();
      this.radioButtonOleIncludeAll = new RadioButton();
      this.labelOle = new Label();
      this.radioButtonOleChecked = new RadioButton();
      this.radioButtonOleAll = new RadioButton();
      this.radioButtonDontInclude = new RadioButton();
      this.labelOleData = new Label();
      this.tableLayoutSeparatorOleArh = new TableLayoutPanel();
      this.tableLayoutArh = new TableLayoutPanel();
      this.radioButtonArchDont = new RadioButton();
      this.radioButtonArchAll = new RadioButton();
      this.labelArch = new Label();
      this.radioButtonArchChecked = new RadioButton();
      this.tableLayoutSeparatorArhSQLite = new TableLayoutPanel();
      this.tableLayoutSQLite = new TableLayoutPanel();
      this.radioButtonSQLiteDont = new RadioButton();
      this.radioButtonSQLiteAll = new RadioButton();
      this.labelSQLite = new Label();
      this.radioButtonSQLiteChecked = new RadioButton();
      this.tableLayoutMain.SuspendLayout();
      this.tableLayoutOle.SuspendLayout();
      this.tableLayoutOleData.SuspendLayout();
      this.tableLayoutArh.SuspendLayout();
      this.tableLayoutSQLite.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutMain
      // 
      this.tableLayoutMain.ColumnCount = 1;
      this.tableLayoutMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tableLayoutMain.Controls.Add(this.tableLayoutOle, 0, 0);
      this.tableLayoutMain.Controls.Add(this.tableLayoutSeparatorOleArh, 0, 1);
      this.tableLayoutMain.Controls.Add(this.tableLayoutArh, 0, 2);
      this.tableLayoutMain.Controls.Add(this.tableLayoutSeparatorArhSQLite, 0, 3);
      this.tableLayoutMain.Controls.Add(this.tableLayoutSQLite, 0, 4);
      this.tableLayoutMain.Location = new Point(0, 0);
      this.tableLayoutMain.Name = "tableLayoutMain";
      this.tableLayoutMain.RowCount = 5;
      this.tableLayoutMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 130F));
      this.tableLayoutMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
      this.tableLayoutMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 85F));
      this.tableLayoutMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
      this.tableLayoutMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 85F));
      this.tableLayoutMain.Size = new Size(420, 320);
      this.tableLayoutMain.TabIndex = 0;
      // 
      // tableLayoutOle
      // 
      this.tableLayoutOle.ColumnCount = 1;
      this.tableLayoutOle.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tableLayoutOle.Controls.Add(this.tableLayoutOleData, 0, 5);
      this.tableLayoutOle.Controls.Add(this.labelOle, 0, 0);
      this.tableLayoutOle.Controls.Add(this.radioButtonOleChecked, 0, 1);
      this.tableLayoutOle.Controls.Add(this.radioButtonOleIncludeAll, 0, 2);
      this.tableLayoutOle.Controls.Add(this.radioButtonDontInclude, 0, 3);
      this.tableLayoutOle.Controls.Add(this.labelOleData, 0, 4);
      this.tableLayoutOle.Location = new Point(3, 3);
      this.tableLayoutOle.Name = "tableLayoutOle";
      this.tableLayoutOle.RowCount = 6;
      this.tableLayoutOle.RowStyles.Add(new RowStyle());
      this.tableLayoutOle.RowStyles.Add(new RowStyle());
      this.tableLayoutOle.RowStyles.Add(new RowStyle());
      this.tableLayoutOle.RowStyles.Add(new RowStyle());
      this.tableLayoutOle.RowStyles.Add(new RowStyle());
      this.tableLayoutOle.RowStyles.Add(new RowStyle());
      this.tableLayoutOle.Size = new Size(414, 121);
      this.tableLayoutOle.TabIndex = 0;
      // 
      // tableLayoutOleData
      // 
      this.tableLayoutOleData.ColumnCount = 3;
      this.tableLayoutOleData.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
      this.tableLayoutOleData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      this.tableLayoutOleData.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      this.tableLayoutOleData.Controls.Add(this.radioButtonOleGeneral, 1, 0);
      this.tableLayoutOleData.Controls.Add(this.radioButtonOleAll, 2, 0);
      this.tableLayoutOleData.Location = new Point(3, 98);
      this.tableLayoutOleData.Name = "tableLayoutOleData";
      this.tableLayoutOleData.RowCount = 1;
      this.tableLayoutOleData.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.tableLayoutOleData.Size = new Size(408, 23);
      this.tableLayoutOleData.TabIndex = 0;
      // 
      // radioButtonOleGeneral
      // 
      this.radioButtonOleGeneral.AutoSize = true;
      this.radioButtonOleGeneral.Checked = true;
      this.radioButtonOleGeneral.Location = new Point(23, 3);
      this.radioButtonOleGeneral.Name = "radioButtonOleGeneral";
      this.radioButtonOleGeneral.Size = new Size(132, 17);
      this.radioButtonOleGeneral.TabIndex = 0;
      this.radioButtonOleGeneral.TabStop = true;
      this.radioButtonOleGeneral.Text = "radioButtonOleGeneral";
      this.radioButtonOleGeneral.UseVisualStyleBackColor = true;
      // 
      // radioButtonOleAll
      // 
      this.radioButtonOleAll.AutoSize = true;
      this.radioButtonOleAll.Location = new Point(217, 3);
      this.radioButtonOleAll.Name = "radioButtonOleAll";
      this.radioButtonOleAll.Size = new Size(106, 17);
      this.radioButtonOleAll.TabIndex = 1;
      this.radioButtonOleAll.TabStop = true;
      this.radioButtonOleAll.Text = "radioButtonOleAll";
      this.radioButtonOleAll.UseVisualStyleBackColor = true;
      // 
      // labelOle
      // 
      this.labelOle.AutoSize = true;
      this.labelOle.Location = new Point(3, 0);
      this.labelOle.Name = "labelOle";
      this.labelOle.Size = new Size(45, 13);
      this.labelOle.TabIndex = 1;
      this.labelOle.Text = "labelOle";
      // 
      // radioButtonOleChecked
      // 
      this.radioButtonOleChecked.AutoSize = true;
      this.radioButtonOleChecked.Checked = true;
      this.radioButtonOleChecked.Location = new Point(3, 16);
      this.radioButtonOleChecked.Name = "radioButtonOleChecked";
      this.radioButtonOleChecked.Size = new Size(138, 17);
      this.radioButtonOleChecked.TabIndex = 2;
      this.radioButtonOleChecked.TabStop = true;
      this.radioButtonOleChecked.Text = "radioButtonOleChecked";
      this.radioButtonOleChecked.UseVisualStyleBackColor = true;
      // 
      // radioButtonOleIncludeAll
      // 
      this.radioButtonOleIncludeAll.AutoSize = true;
      this.radioButtonOleIncludeAll.Location = new Point(3, 39);
      this.radioButtonOleIncludeAll.Name = "radioButtonOleIncludeAll";
      this.radioButtonOleIncludeAll.Size = new Size(141, 17);
      this.radioButtonOleIncludeAll.TabIndex = 3;
      this.radioButtonOleIncludeAll.Text = "radioButtonOleIncludeAll";
      this.radioButtonOleIncludeAll.UseVisualStyleBackColor = true;
      // 
      // radioButtonDontInclude
      // 
      this.radioButtonDontInclude.AutoSize = true;
      this.radioButtonDontInclude.Location = new Point(3, 62);
      this.radioButtonDontInclude.Name = "radioButtonDontInclude";
      this.radioButtonDontInclude.Size = new Size(137, 17);
      this.radioButtonDontInclude.TabIndex = 4;
      this.radioButtonDontInclude.Text = "radioButtonDontInclude";
      this.radioButtonDontInclude.UseVisualStyleBackColor = true;
      this.radioButtonDontInclude.CheckedChanged += new EventHandler(this.radioButtonDontInclude_CheckedChanged);
      // 
      // labelOleData
      // 
      this.labelOleData.AutoSize = true;
      this.labelOleData.Location = new Point(3, 82);
      this.labelOleData.Name = "labelOleData";
      this.labelOleData.Size = new Size(68, 13);
      this.labelOleData.TabIndex = 5;
      this.labelOleData.Text = "labelOleData";
      // 
      // tableLayoutSeparatorOleArh
      // 
      this.tableLayoutSeparatorOleArh.CellBorderStyle = TableLayoutPanelCellBorderStyle.Inset;
      this.tableLayoutSeparatorOleArh.ColumnCount = 1;
      this.tableLayoutSeparatorOleArh.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      this.tableLayoutSeparatorOleArh.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      this.tableLayoutSeparatorOleArh.Location = new Point(3, 133);
      this.tableLayoutSeparatorOleArh.Name = "tableLayoutSeparatorOleArh";
      this.tableLayoutSeparatorOleArh.RowCount = 1;
      this.tableLayoutSeparatorOleArh.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
      this.tableLayoutSeparatorOleArh.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
      this.tableLayoutSeparatorOleArh.Size = new Size(404, 2);
      this.tableLayoutSeparatorOleArh.TabIndex = 1;
      // 
      // tableLayoutArh
      // 
      this.tableLayoutArh.ColumnCount = 1;
      this.tableLayoutArh.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tableLayoutArh.Controls.Add(this.radioButtonArchDont, 0, 3);
      this.tableLayoutArh.Controls.Add(this.radioButtonArchAll, 0, 2);
      this.tableLayoutArh.Controls.Add(this.labelArch, 0, 0);
      this.tableLayoutArh.Controls.Add(this.radioButtonArchChecked, 0, 1);
      this.tableLayoutArh.Location = new Point(3, 143);
      this.tableLayoutArh.Name = "tableLayoutArh";
      this.tableLayoutArh.RowCount = 4;
      this.tableLayoutArh.RowStyles.Add(new RowStyle());
      this.tableLayoutArh.RowStyles.Add(new RowStyle());
      this.tableLayoutArh.RowStyles.Add(new RowStyle());
      this.tableLayoutArh.RowStyles.Add(new RowStyle());
      this.tableLayoutArh.Size = new Size(414, 79);
      this.tableLayoutArh.TabIndex = 2;
      // 
      // radioButtonArchDont
      // 
      this.radioButtonArchDont.AutoSize = true;
      this.radioButtonArchDont.Location = new Point(3, 62);
      this.radioButtonArchDont.Name = "radioButtonArchDont";
      this.radioButtonArchDont.Size = new Size(124, 17);
      this.radioButtonArchDont.TabIndex = 3;
      this.radioButtonArchDont.Text = "radioButtonArchDont";
      this.radioButtonArchDont.UseVisualStyleBackColor = true;
      // 
      // radioButtonArchAll
      // 
      this.radioButtonArchAll.AutoSize = true;
      this.radioButtonArchAll.Location = new Point(3, 39);
      this.radioButtonArchAll.Name = "radioButtonArchAll";
      this.radioButtonArchAll.Size = new Size(112, 17);
      this.radioButtonArchAll.TabIndex = 2;
      this.radioButtonArchAll.Text = "radioButtonArchAll";
      this.radioButtonArchAll.UseVisualStyleBackColor = true;
      // 
      // labelArch
      // 
      this.labelArch.AutoSize = true;
      this.labelArch.Location = new Point(3, 0);
      this.labelArch.Name = "labelArch";
      this.labelArch.Size = new Size(51, 13);
      this.labelArch.TabIndex = 0;
      this.labelArch.Text = "labelArch";
      // 
      // radioButtonArchChecked
      // 
      this.radioButtonArchChecked.AutoSize = true;
      this.radioButtonArchChecked.Checked = true;
      this.radioButtonArchChecked.Location = new Point(3, 16);
      this.radioButtonArchChecked.Name = "radioButtonArchChecked";
      this.radioButtonArchChecked.Size = new Size(144, 17);
      this.radioButtonArchChecked.TabIndex = 1;
      this.radioButtonArchChecked.TabStop = true;
      this.radioButtonArchChecked.Text = "radioButtonArchChecked";
      this.radioButtonArchChecked.UseVisualStyleBackColor = true;
      // 
      // tableLayoutSeparatorArhSQLite
      // 
      this.tableLayoutSeparatorArhSQLite.CellBorderStyle = TableLayoutPanelCellBorderStyle.Inset;
      this.tableLayoutSeparatorArhSQLite.ColumnCount = 1;
      this.tableLayoutSeparatorArhSQLite.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tableLayoutSeparatorArhSQLite.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
      this.tableLayoutSeparatorArhSQLite.Location = new Point(3, 228);
      this.tableLayoutSeparatorArhSQLite.Name = "tableLayoutSeparatorArhSQLite";
      this.tableLayoutSeparatorArhSQLite.RowCount = 1;
      this.tableLayoutSeparatorArhSQLite.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.tableLayoutSeparatorArhSQLite.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
      this.tableLayoutSeparatorArhSQLite.Size = new Size(404, 2);
      this.tableLayoutSeparatorArhSQLite.TabIndex = 3;
      // 
      // tableLayoutSQLite
      // 
      this.tableLayoutSQLite.ColumnCount = 1;
      this.tableLayoutSQLite.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tableLayoutSQLite.Controls.Add(this.radioButtonSQLiteDont, 0, 3);
      this.tableLayoutSQLite.Controls.Add(this.radioButtonSQLiteAll, 0, 2);
      this.tableLayoutSQLite.Controls.Add(this.labelSQLite, 0, 0);
      this.tableLayoutSQLite.Controls.Add(this.radioButtonSQLiteChecked, 0, 1);
      this.tableLayoutSQLite.Location = new Point(3, 238);
      this.tableLayoutSQLite.Name = "tableLayoutSQLite";
      this.tableLayoutSQLite.RowCount = 4;
      this.tableLayoutSQLite.RowStyles.Add(new RowStyle());
      this.tableLayoutSQLite.RowStyles.Add(new RowStyle());
      this.tableLayoutSQLite.RowStyles.Add(new RowStyle());
      this.tableLayoutSQLite.RowStyles.Add(new RowStyle());
      this.tableLayoutSQLite.Size = new Size(414, 79);
      this.tableLayoutSQLite.TabIndex = 4;
      // 
      // radioButtonSQLiteDont
      // 
      this.radioButtonSQLiteDont.AutoSize = true;
      this.radioButtonSQLiteDont.Location = new Point(3, 62);
      this.radioButtonSQLiteDont.Name = "radioButtonSQLiteDont";
      this.radioButtonSQLiteDont.Size = new Size(117, 17);
      this.radioButtonSQLiteDont.TabIndex = 3;
      this.radioButtonSQLiteDont.Text = "radioButtonSQLiteDont";
      this.radioButtonSQLiteDont.UseVisualStyleBackColor = true;
      // 
      // radioButtonSQLiteAll
      // 
      this.radioButtonSQLiteAll.AutoSize = true;
      this.radioButtonSQLiteAll.Location = new Point(3, 39);
      this.radioButtonSQLiteAll.Name = "radioButtonSQLiteAll";
      this.radioButtonSQLiteAll.Size = new Size(105, 17);
      this.radioButtonSQLiteAll.TabIndex = 2;
      this.radioButtonSQLiteAll.Text = "radioButtonSQLiteAll";
      this.radioButtonSQLiteAll.UseVisualStyleBackColor = true;
      // 
      // labelSQLite
      // 
      this.labelSQLite.AutoSize = true;
      this.labelSQLite.Location = new Point(3, 0);
      this.labelSQLite.Name = "labelSQLite";
      this.labelSQLite.Size = new Size(44, 13);
      this.labelSQLite.TabIndex = 0;
      this.labelSQLite.Text = "labelSQLite";
      // 
      // radioButtonSQLiteChecked
      // 
      this.radioButtonSQLiteChecked.AutoSize = true;
      this.radioButtonSQLiteChecked.Checked = true;
      this.radioButtonSQLiteChecked.Location = new Point(3, 16);
      this.radioButtonSQLiteChecked.Name = "radioButtonSQLiteChecked";
      this.radioButtonSQLiteChecked.Size = new Size(137, 17);
      this.radioButtonSQLiteChecked.TabIndex = 1;
      this.radioButtonSQLiteChecked.TabStop = true;
      this.radioButtonSQLiteChecked.Text = "radioButtonSQLiteChecked";
      this.radioButtonSQLiteChecked.UseVisualStyleBackColor = true;
      // 
      // OthersPage
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = SystemColors.Window;
      this.Controls.Add(this.tableLayoutMain);
      this.Name = "OthersPage";
      this.Size = new Size(420, 323);
      this.tableLayoutMain.ResumeLayout(false);
      this.tableLayoutOle.ResumeLayout(false);
      this.tableLayoutOle.PerformLayout();
      this.tableLayoutOleData.ResumeLayout(false);
      this.tableLayoutOleData.PerformLayout();
      this.tableLayoutArh.ResumeLayout(false);
      this.tableLayoutArh.PerformLayout();
      this.tableLayoutSQLite.ResumeLayout(false);
      this.tableLayoutSQLite.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
