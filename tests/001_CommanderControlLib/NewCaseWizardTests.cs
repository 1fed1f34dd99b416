using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommanderControlLib.Wizards.NewCaseWizard;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class NewCaseWizardTests
    {
        // Choosing the file of an existing case asks before recreating it; declining keeps the case as it was.
        [Fact]
        public void DecliningToRecreateAnExistingCaseKeepsItsFile()
        {
            StartedModel.Get();
            string existing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "c1.p2c");
            Directory.CreateDirectory(Path.GetDirectoryName(existing));
            File.WriteAllText(existing, "case data");

            // The save dialog is given the existing case and saved (its own replace question left out, as
            // answered); any other dialog, the wizard's recreate question, is declined.
            var declined = new List<string>();
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    var save = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as SaveFileDialog;
                    if (save == null)
                    {
                        declined.Add(f.Text);
                        f.DialogResult = DialogResult.Cancel;
                        continue;
                    }
                    save.OverwritePrompt = false;
                    ((Control)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(save)).Text = existing;
                    typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(save, new object[] { null, EventArgs.Empty });
                }
            };
            Application.Idle += idle;
            try
            {
                using (var wizard = new NewCaseWizard())
                    Assert.False(wizard.OnFinish());
            }
            finally { Application.Idle -= idle; }

            Assert.NotEmpty(declined);
            Assert.Equal("case data", File.ReadAllText(existing));
        }
    }
}
