using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using UtilsLib.Utills;

namespace CommanderControlLib.DevExpresscontrol.ApplicationMenu
{
    /// <summary>
    /// The case information tab of the application menu: the active case's name, file, size and
    /// dates, and the investigator's details; it follows the active case and its changes.
    /// </summary>
    public class CaseInformationControl : XtraUserControl
    {
        private const string prefix = "Ribbon.Menu.CaseInformation.";
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(12) };

        public CaseInformationControl()
        {
            Dock = DockStyle.Fill;
            Controls.Add(table);
            Common.ExplorerManager.ActiveCaseChangedGUI += new CaseDelegate(Fill);
            Common.ExplorerManager.CaseDataChangedGUI += new CaseDelegate(Fill);
            Common.SetCommonFormOptions(this);
        }

        private void Fill(Case activeCase)
        {
            try
            {
                table.SuspendLayout();
                table.Controls.Clear();
                table.RowCount = 0;
                if (activeCase != null)
                {
                    CaseInfo info = activeCase.Info;
                    FileInfo file = new FileInfo(activeCase.Path);
                    Header("CaseInfo");
                    Row("CaseName", info.CaseName);
                    Row("CaseDescription", info.CaseDescription);
                    Row("Components", activeCase.Path);
                    if (file.Exists)
                    {
                        Row("Size", NumberWithSeparator.Convert(file.Length));
                        Row("Created", file.CreationTime.ToString(Common.Config.DateTimeFormat));
                        Row("LastModified", file.LastWriteTime.ToString(Common.Config.DateTimeFormat));
                    }
                    Header("InvestigatorInformation");
                    Row("Investigator", info.InvestigatorName);
                    Row("Company", info.AgencyCompany);
                    Row("Address", info.Address);
                    Row("Phone", info.Phone);
                    Row("Fax", info.Fax);
                    Row("Email", info.Email);
                }
                table.ResumeLayout();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void Header(string key)
        {
            Label label = new Label { Text = Common.ResourceManager.GetHeader(prefix + key), AutoSize = true, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold), Margin = new Padding(0, 12, 0, 4) };
            table.Controls.Add(label, 0, table.RowCount);
            table.SetColumnSpan(label, 2);
            table.RowCount++;
        }

        private void Row(string key, string value)
        {
            table.Controls.Add(new Label { Text = Common.ResourceManager.GetHeader(prefix + key), AutoSize = true }, 0, table.RowCount);
            table.Controls.Add(new Label { Text = value ?? "", AutoSize = true }, 1, table.RowCount);
            table.RowCount++;
        }
    }
}
