using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using dorlafen.Interfaces;
using CommanderControlLib.NodeControls.ContextMenus;
using P2CDatabase;
using P2CModel.Model;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;
using P2CTypes;
using Security.Tests.P2CModel;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class ClearIndexingTests
    {
        [Fact]
        public void ClearIndexingOfAnAnalysedFolderTakesItsFilesOutOfTheSortedFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            Model model = Model.MainModel;
            model.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
            model.InitTaskPool(1);
            File.WriteAllText(Path.Combine(evidence, "a.txt"), "hi\n");
            var root = (StorageNode)FolderEvidence.Mount(model, dir, evidence).Nodes[0];
            var options = new IndexTask.IndexingOptions { TaskName = "index", IndexFolderPath = dir };
            options.FeatureToProcess.Add(FeatureType.feIndex);
            var task = new IndexTask(root, options);
            task.Sources.Add(root);
            model.TaskPool.Add(task);
            for (var watch = Stopwatch.StartNew(); !TaskStates.IsFinished(task.TaskState) && watch.Elapsed < TimeSpan.FromSeconds(30);)
                Thread.Sleep(50);
            Case activeCase;
            model.GetActiveCase(out activeCase);
            Assert.Equal(1, activeCase.Provider.SelectByGroup((int)DetectCategoryType.mgc_Text).Count);

            // The main window reads the Types tree again on the model's HashesDatabaseChanged (the index task raises it too,
            // later, from a pool thread).
            bool typesReadAgain = false;
            Thread caller = Thread.CurrentThread;
            model.HashesDatabaseChanged += updateGrid => typesReadAgain |= Thread.CurrentThread == caller;
            new StorageContextMenu(root).ClearIndexing(null, EventArgs.Empty);
            Assert.Equal(0, activeCase.Provider.SelectByGroup((int)DetectCategoryType.mgc_Text).Count);
            Assert.True(typesReadAgain);
            model.ActiveCase = null;
        }

        [Fact]
        public void AClearIndexTaskStoredInTheCaseRunsToItsEndWhenTheCaseOpens()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "a.txt"), "hi\n");
            Model model = Model.MainModel;
            model.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
            model.InitTaskPool(1);
            var root = (StorageNode)FolderEvidence.Mount(model, dir, evidence).Nodes[0];
            Case activeCase;
            model.GetActiveCase(out activeCase);
            var info = new ClearIndexTask.ClearIndexTaskSerInfo { BaseNodeURL = root.URL, Info = new TaskInfo { Destination = activeCase.GetIndexFolderPath(), TaskState = TaskState.tsPaused } };
            info.RootNodesURLs.Add(root.URL);
            int id = activeCase.Provider.AddTask("s", typeof(ClearIndexTask).FullName, Serializer<ClearIndexTask.ClearIndexTaskSerInfo>.Serialize(info));

            model.TaskPool.AddSaved(activeCase, true);
            ITask task = model.TaskPool.FindTaskByID(id);
            Assert.True(TaskPoolTests.WaitFor(() => task.TaskState == TaskState.tsFinished || task.TaskState == TaskState.tsError, 30));
            Assert.Equal(TaskState.tsFinished, task.TaskState);
            model.ActiveCase = null;
        }
    }
}
