using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommanderControlLib.EventProcessors;
using CommanderControlLib.Wizards.NewWizard.ExportWizard;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using Security.Tests.P2CModel;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class ExportEventProcessorTests
    {
        // Export > ExportCheckedFiles asks for the checked data (OnExportData(null, null)); the wizard is finished into a folder.
        [Fact]
        public void TheCheckedExportWritesTheCheckedFilesOnly()
        {
            var model = StartedModel.Get();
            model.InitTaskPool(1);
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "ev1"), exp = Path.Combine(dir, "exp");
            Directory.CreateDirectory(evidence);
            Directory.CreateDirectory(exp);
            foreach (string name in new[] { "letter.txt", "memo.txt", "other.txt" })
                File.WriteAllText(Path.Combine(evidence, name), "text of " + name);
            INode root = FolderEvidence.Mount(model, dir, evidence).Nodes[0];
            root.Read();
            foreach (INode file in root.Nodes)
                if (file.Name != "other.txt")
                    file.UpdateChecks(true);

            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                ExportWizard wizard = Application.OpenForms.OfType<ExportWizard>().FirstOrDefault();
                if (wizard == null) return;
                timer.Stop();
                wizard.Path = exp;
                ((Button)wizard.Controls.Find("btFinish", true)[0]).PerformClick();
            };
            var processor = new ExportEventProcessor(new Form());
            processor.Hook();
            try
            {
                timer.Start();
                global::CommanderControlLib.Common.ExplorerManager.OnExportData(null, null);
            }
            finally
            {
                processor.Unhook();
            }
            Assert.True(TaskPoolTests.WaitFor(() => File.Exists(Path.Combine(exp, "memo.txt")) && model.TaskPool.RunningTasksCount == 0, 30));
            Assert.Equal(new[] { "letter.txt", "memo.txt" }, Directory.GetFiles(exp).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("text of letter.txt", File.ReadAllText(Path.Combine(exp, "letter.txt")));
            model.ActiveCase = null;
        }
    }
}
