using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using P2CModel.Model;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Storage;
using Security.Tests.P2CModel;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class TaskListTests
    {
        [Fact]
        public void ACountingStartedAgainFromTheTaskListEndsUnderCompleted()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "ev1");
            Directory.CreateDirectory(Path.Combine(evidence, "sub"));
            File.WriteAllText(Path.Combine(evidence, "letter.txt"), "hi\n");
            File.WriteAllText(Path.Combine(evidence, "sub", "notes.txt"), "hi\n");
            Model model = StartedModel.Get();
            model.InitTaskPool(1);
            var root = (StorageNode)FolderEvidence.Mount(model, dir, evidence).Nodes[0];
            using (var panel = new TaskListControl())
            {
                panel.CreateControl();
                panel.Hook();
                TabControl tabs = panel.Controls.OfType<TabControl>().Single();
                string running = model.ResourceManager.GetHeader("TaskListControl.nodeRunning");
                string completed = model.ResourceManager.GetHeader("TaskListControl.nodeCompleted") + " (1)";
                var task = new ComputingTask(root);
                model.TaskPool.Add(task);
                Assert.True(TaskPoolTests.WaitFor(() => { Application.DoEvents(); return tabs.TabPages[0].Text == running && tabs.TabPages[2].Text == completed; }));

                // Dropped on the running page, the completed task runs again and, finished, is listed as completed again.
                panel.DropTasks(new List<ITask> { task });
                Assert.True(TaskPoolTests.WaitFor(() => { Application.DoEvents(); return task.TaskState == TaskState.tsFinished && tabs.TabPages[0].Text == running && tabs.TabPages[2].Text == completed; }),
                    tabs.TabPages[0].Text + ", " + tabs.TabPages[2].Text);
                panel.Unhook();
            }
            model.ActiveCase = null;
        }

        [Fact]
        public void AContentAnalysisStartedAgainIsListedAsFinishedUnderCompleted()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "ev1");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "letter.txt"), "hi\n");
            StorageNode root;
            IndexTask task = IndexTests.StartIndexing(Model.MainModel, dir, evidence, null, out root);
            using (var panel = new TaskListControl())
            {
                panel.CreateControl();
                panel.Hook();
                ListView completed = ListOf(panel.Controls.OfType<TabControl>().Single().TabPages[2]);
                string finished = TaskStates.ToString(TaskState.tsFinished);
                Func<bool> listedAsFinished = () => { Application.DoEvents(); return completed.Items.Count == 1 && completed.Items[0].SubItems[3].Text == finished; };
                Assert.True(TaskPoolTests.WaitFor(listedAsFinished));

                // Its start reports it queued to the completed page's row, which the page drops as it lists the tasks again.
                panel.DropTasks(new List<ITask> { task });
                Assert.True(TaskPoolTests.WaitFor(() => task.TaskState == TaskState.tsFinished && listedAsFinished()), completed.Items.Count == 1 ? completed.Items[0].SubItems[3].Text : "");
                panel.Unhook();
            }
            Model.MainModel.ActiveCase = null;
        }

        private static ListView ListOf(Control control)
        {
            return control as ListView ?? control.Controls.Cast<Control>().Select(ListOf).FirstOrDefault(list => list != null);
        }
    }
}
