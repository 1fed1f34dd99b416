using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using P2CDatabase;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Storage;
using P2CTypes;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class TaskPoolTests
    {
        [Fact]
        public void QueuedTasksRunOneAfterAnotherUpToTheLimit()
        {
            var pool = new TaskPool(1);
            int added = 0;
            pool.TaskAdded += () => added++;
            var first = new TestTask("first", -495);
            var second = new TestTask("second", 0);

            pool.Add(first, second);

            Assert.Equal(2, added);
            Assert.Equal(1, pool.RunningTasksCount);
            Assert.Equal(TaskState.tsQueuedToRun, second.TaskState);
            Assert.Same(second, pool.FindTaskByID(second.Id));
            Assert.True(WaitFor(() => first.TaskState == TaskState.tsFinished && TaskStates.IsRunning(second.TaskState)));

            pool.Stop(second);
            Assert.True(WaitFor(() => second.TaskState == TaskState.tsStopped && pool.RunningTasksCount == 0));
            var completed = new List<ITask>();
            pool.CompletedTasksInterlockedAccess((tasks, filter) => completed.AddRange(tasks), null);
            Assert.Equal(new ITask[] { first, second }, completed);
        }

        [Fact]
        public void AWaitingTaskStoppedOrDeletedNeverStarts()
        {
            var pool = new TaskPool(1);
            var running = new TestTask("running", 0);
            var waiting = new TestTask("waiting", 0);
            var deleted = new List<int>();
            pool.TaskDeleted += id => deleted.Add(id);
            pool.Add(running, waiting);

            pool.Stop(waiting);
            Assert.Equal(TaskState.tsStopped, waiting.TaskState);
            pool.Delete(waiting);
            Assert.Equal(new[] { waiting.Id }, deleted);
            Assert.Null(pool.FindTaskByID(waiting.Id));
            Assert.False(pool.CheckRunningIndexTasks());

            pool.Dispose();
            Assert.True(WaitFor(() => running.TaskState == TaskState.tsStopped));
            Assert.Equal(TaskState.tsStopped, waiting.TaskState);
        }

        [Fact]
        public void AnIndexTaskStoredInTheCaseComesBackThroughItsCreatorWhenTheCaseOpens()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "a.txt"), "hi\n");
            Model model = Model.MainModel;
            StorageNode root;
            IndexTask task = IndexTests.StartIndexing(model, dir, evidence, null, out root);
            Assert.True(WaitFor(() => task.TaskState == TaskState.tsFinished && task.Id >= 0));

            model.ActiveCase = null;
            var reopened = new Case(Path.Combine(dir, "case.p2c"));
            model.ActiveCase = reopened;
            model.TaskPool.AddSaved(reopened, true);

            var restored = (IndexTask)model.TaskPool.FindTaskByID(task.Id);
            Assert.Equal(root.URL, restored.URL);
            Assert.Equal(TaskState.tsFinished, restored.TaskState);
            var completed = new List<ITask>();
            model.TaskPool.CompletedTasksInterlockedAccess((tasks, filter) => completed.AddRange(tasks), null);
            Assert.Equal(new ITask[] { restored }, completed);
            model.ActiveCase = null;
        }

        [Fact]
        public void AQueueWhoseLastTaskThrowsStillEmpties()
        {
            var queue = new TaskQueue();
            queue.QueueTask(data => { throw new InvalidOperationException("broken progress"); });
            var wait = new Thread(queue.WaitForFinish) { IsBackground = true };
            wait.Start();
            Assert.True(wait.Join(TimeSpan.FromSeconds(10)));
            queue.Dispose();
        }

        internal static bool WaitFor(Func<bool> condition, int seconds = 10)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(seconds))
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
