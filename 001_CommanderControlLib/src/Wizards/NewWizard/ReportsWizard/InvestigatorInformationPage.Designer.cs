using System.Windows.Forms;
#region

using CommanderControlLib.Wizards.NewCaseWizard;
using P2CModel.Model;

#endregion

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
  public partial class InvestigatorInformationPage : ReportBasePage
  {
    #region Fields (1) 

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private AdditionalInfoPage infoPage;
    private CheckBox checkBoxSaveForCase;
    #endregion Fields 
    private TableLayoutPanel tablePanel;

    #region Constructors (1) 

    public InvestigatorInformationPage()
    {
      InitializeComponent();
      HeaderTitle = Common.ResourceManager.GetHeader("ReportsWizard.InvestigatorInformationPage.HeaderTitle");
      HeaderText = Common.ResourceManager.GetHeader("ReportsWizard.InvestigatorInformationPage.HeaderText");
      ListViewItemText = Common.ResourceManager.GetHeader("ReportsWizard.InvestigatorInformationPage.HeaderTitle");

      Case activeCase = null;
      Common.Model.GetActiveCaseThrow(out activeCase);
     
      infoPage.SetInvestigatorInformation(activeCase.Info.InvestigatorInformation);
      checkBoxSaveForCase.Text = Common.ResourceManager.GetHeader("ReportsWizard.EditInvestigatorForm.CheckBoxText");
      
    }

    public dorlafen.Interfaces.CaseDB.InvestigatorInformation InvInfo
    {
      get { return infoPage.GetInvestigatorInformation(); }
    }

    public bool SaveToCase
    {
      get
      {
        return checkBoxSaveForCase.Checked;
      }
    }
    #endregion Constructors 

    #region Methods (1) 

    // Protected Methods (1) 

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

    #endregion Methods 

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.infoPage = new CommanderControlLib.Wizards.NewCaseWizard.AdditionalInfoPage();
      this.checkBoxSaveForCase = new System.Windows.Forms.CheckBox();
      tablePanel = new TableLayoutPanel();
      tablePanel.SuspendLayout();
      this.infoPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // InvestigatorInformationPage
      // 
      this.Controls.Add(tablePanel);
      tablePanel.ColumnCount = 3;
      tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
      tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));      
      tablePanel.RowCount = 2;
      tablePanel.Controls.Add(infoPage, 1, 1);
      tablePanel.Controls.Add(checkBoxSaveForCase, 1, 2);
      tablePanel.Dock = DockStyle.Fill;
      tablePanel.Location = new System.Drawing.Point(0, 0);
      tablePanel.Name = "tablePanel";
      tablePanel.Size = new System.Drawing.Size(400, 240);
      infoPage.HeaderHeight = 0;
      infoPage.Location = new System.Drawing.Point(14, 14);
      infoPage.Size = new System.Drawing.Size(400, 250);
      infoPage.Dock = System.Windows.Forms.DockStyle.Fill;
      // 
      // checkBoxSaveForCase
      // 
      checkBoxSaveForCase.Dock = System.Windows.Forms.DockStyle.Left;
      checkBoxSaveForCase.AutoSize = true;
      checkBoxSaveForCase.Checked = true;
      checkBoxSaveForCase.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      checkBoxSaveForCase.CheckState = System.Windows.Forms.CheckState.Checked;
      checkBoxSaveForCase.FlatStyle = System.Windows.Forms.FlatStyle.System;
      checkBoxSaveForCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      checkBoxSaveForCase.Location = new System.Drawing.Point(14, 300);
      checkBoxSaveForCase.Name = "checkBoxSaveForCase";
      checkBoxSaveForCase.Size = new System.Drawing.Size(144, 18);
      checkBoxSaveForCase.TabIndex = 3;
      checkBoxSaveForCase.Text = "checkBoxSaveForCase";
      checkBoxSaveForCase.UseVisualStyleBackColor = true;
      // 
      // InvestigatorInformationPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Name = "InvestigatorInformationPage";
      this.Size = new System.Drawing.Size(420, 323);
      tablePanel.ResumeLayout(false);
      tablePanel.PerformLayout();
      this.infoPage.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
