using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.Wizards.NewWizard.ReportsWizard;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class ReportOptionsPageTests
    {
        // The separator row must not take a column of its own, which left the other rows a few pixels.
        [Fact]
        public void TheReportTypesAndOptionsKeepTheWidthOfThePage()
        {
            using (var form = new Form { ClientSize = new Size(420, 323) })
            {
                var page = new GeneralOptionsPage { Dock = DockStyle.Fill };
                form.Controls.Add(page);
                form.Show();
                foreach (string name in new[] { "radioButtonCsvReport", "lnkCSVReport", "textBoxDest", "checkBoxOpenReportOnFinish" })
                    Assert.True(page.Controls.Find(name, true)[0].Width > 100, name);
            }
        }
    }
}
