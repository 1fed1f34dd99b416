using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CommanderControlLib;
using CommanderControlLib.Wizards;
using CommanderControlLib.Wizards.NewWizard;
using CommanderControlLib.Wizards.NewWizard.ReportsWizard;
using P2CModel.Reports;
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

        // Every page loads the saved defaults and gives them back on Finish, also where the case holds no data of its kind.
        [Fact]
        public void FinishingTheWizardKeepsTheSavedReportDefaults()
        {
            var activeCase = StartedModel.NewActiveCase();
            string outDir = Path.GetDirectoryName(activeCase.Path);
            string registryPath = StartedModel.Get().ResourceManager.GetHeader("Properties.Registry.path");
            var saved = new ReportBase.ReportSettings { FSShowByTypes = true };
            saved.RegistryKeyPropertiesToAdd.Add(registryPath);
            Common.Config.ReportSettings = saved;
            try
            {
                using (var wizard = new ReportsWizard(new ReportWizardSettings()))
                {
                    wizard.GeneralOptionsPage.Controls.Find("textBoxDest", true)[0].Text = outDir;
                    typeof(WizardBase).GetMethod("OnFinished", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });

                    Assert.Equal(DialogResult.OK, wizard.DialogResult);
                    Assert.True(wizard.ReportSettings.FSShowByTypes);
                    Assert.Equal(new[] { registryPath }, wizard.ReportSettings.RegistryKeyPropertiesToAdd);
                }
            }
            finally
            {
                Common.Config.ReportSettings = null;
                StartedModel.Get().ActiveCase = null;
            }
        }
    }
}
