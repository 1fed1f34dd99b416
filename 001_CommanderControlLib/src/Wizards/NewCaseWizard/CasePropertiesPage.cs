using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using dorlafen.Interfaces.CaseDB;

namespace CommanderControlLib.Wizards.NewCaseWizard
{
    /// <summary>
    /// Case name, investigator name and description of the new case. Each edit goes straight into
    /// the CaseInfo given by SetPropertiesData; an empty name or one with characters a file name
    /// cannot hold is marked.
    /// </summary>
    public class CasePropertiesPage : InteriorPage
    {
        private readonly TextBox textBoxCaseName = new TextBox();
        private readonly TextBox textBoxInvName = new TextBox();
        private readonly TextBox textBoxCaseDesc = new TextBox();
        private readonly ErrorProvider errorProvider = new ErrorProvider();
        private CaseInfo caseInfo = new CaseInfo();

        public CasePropertiesPage()
        {
            Size = new Size(480, 300);
            Title = Common.ResourceManager.GetHeader("NewCaseWizard.CasePropertiesPage.Title");
            Subtitle = Common.ResourceManager.GetHeader("NewCaseWizard.CasePropertiesPage.Subtitle");
            AddRow("labelCaseName", textBoxCaseName, 80);
            AddRow("labelInvName", textBoxInvName, 130);
            AddRow("labelCaseDesc", textBoxCaseDesc, 180);
            textBoxCaseDesc.Multiline = true;
            textBoxCaseDesc.ScrollBars = ScrollBars.Vertical;
            textBoxCaseDesc.Height = 90;
            textBoxCaseName.MaxLength = 100;
            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            textBoxCaseName.TextChanged += delegate { caseInfo.CaseName = textBoxCaseName.Text; CheckName(); };
            textBoxInvName.TextChanged += delegate { caseInfo.InvestigatorName = textBoxInvName.Text; };
            textBoxCaseDesc.TextChanged += delegate { caseInfo.CaseDescription = textBoxCaseDesc.Text; };
        }

        /// <summary>Shows the given case's values; later edits are written into it.</summary>
        public void SetPropertiesData(CaseInfo info)
        {
            caseInfo = info;
            textBoxCaseName.Text = info.CaseName;
            textBoxInvName.Text = info.InvestigatorName;
            textBoxCaseDesc.Text = info.CaseDescription;
            CheckName();
        }

        private void CheckName()
        {
            string error = "";
            if (textBoxCaseName.Text.Trim().Length == 0)
                error = Common.ResourceManager.GetHeader("NewCaseWizard.CasePropertiesPage.errorProviderEmptyCaseName");
            else if (textBoxCaseName.Text.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                error = Common.ResourceManager.GetHeader("NewCaseWizard.CasePropertiesPage.wrongSymbolsError");
            errorProvider.SetError(textBoxCaseName, error);
        }

        private void AddRow(string labelName, TextBox textBox, int top)
        {
            Label label = new Label();
            label.Name = labelName;
            label.Text = Common.ResourceManager.GetHeader("NewCaseWizard.CasePropertiesPage." + labelName);
            label.Location = new Point(17, top);
            label.Size = new Size(440, 16);
            textBox.Location = new Point(17, top + 18);
            textBox.Size = new Size(440, 20);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(label);
            Controls.Add(textBox);
        }
    }
}
