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
    public class IndexTests
    {
        [Fact]
        public void ContentAnalysisOfAFolderStoresItsFilesWithSizeHashAndFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(Path.Combine(evidence, "sub"));
            File.WriteAllText(Path.Combine(evidence, "a.txt"), "hi\n");
            File.WriteAllText(Path.Combine(evidence, "sub", "b.txt"), "hello evidence");

            Model model = Model.MainModel;
            var errors = new List<Exception>();
            model.ProcessException += errors.Add;
            StorageNode root;
            IndexTask task = StartIndexing(model, dir, evidence, null, out root);
            Stopwatch watch = Stopwatch.StartNew();
            while (!TaskStates.IsFinished(task.TaskState) && watch.Elapsed < TimeSpan.FromSeconds(30))
                Thread.Sleep(50);

            Assert.True(task.TaskState == TaskState.tsFinished, task.Info.Progress);
            Assert.Empty(errors);
            Case activeCase;
            model.GetActiveCase(out activeCase);
            var provider = activeCase.Provider;
            // A file is a folder of its own holding its record, as StorageNode and IndexResultNode look it up.
            var a = provider.GetIndexResultData(provider.GetIndexFolderId(root.URL + "/a.txt"), "a.txt");
            Assert.Equal(3, a.Size);
            Assert.Equal("764EFA883DDA1E11DB47671C4A3BBD9E", a.MD5);
            Assert.Equal("55CA6286E3E4F4FBA5D0448333FA99FC5A404A73", a.SHA1);
            Assert.Equal(14, provider.GetIndexResultData(provider.GetFolder(root.URL + "/sub/b.txt").Id, "b.txt").Size);
            Assert.Equal(2, provider.SelectByGroup((int)DetectCategoryType.mgc_Text).Count);
            model.ActiveCase = null;
        }

        [Fact]
        public void AContentAnalysisPausedAndItsCaseClosedResumesWhenTheCaseOpensAndStoresEachFileOnce()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string evidence = Path.Combine(dir, "evidence");
            for (int d = 0; d < 3; d++)
            {
                Directory.CreateDirectory(Path.Combine(evidence, "d" + d));
                for (int f = 0; f < 100; f++)
                    File.WriteAllText(Path.Combine(evidence, "d" + d, "f" + f + ".txt"), "text " + d + " " + f);
            }
            Model model = Model.MainModel;
            StorageNode root;
            IndexTask task = StartIndexing(model, dir, evidence, "ev", out root);
            Case activeCase;
            model.GetActiveCase(out activeCase);
            // Saved as the program saves a case it mounted evidence into, so the evidence is there when it opens.
            activeCase.Save();
            Assert.True(TaskPoolTests.WaitFor(() => activeCase.Provider.SelectByGroup((int)DetectCategoryType.mgc_Text).Count > 0, 30));
            task.Pause();
            Assert.True(TaskPoolTests.WaitFor(() => task.TaskState == TaskState.tsPaused, 30));

            model.ActiveCase = null;
            var reopened = new Case(Path.Combine(dir, "case.p2c"));
            model.ActiveCase = reopened;
            model.TaskPool.AddSaved(reopened, true);

            var restored = model.TaskPool.FindTaskByID(task.Id);
            Assert.True(TaskPoolTests.WaitFor(() => restored.TaskState == TaskState.tsFinished, 30), restored.Info.Progress);
            Assert.Equal(300, reopened.Provider.SelectByGroup((int)DetectCategoryType.mgc_Text).Count);
            model.ActiveCase = null;
        }

        /// <summary>
        /// Starts the model on a case in dir, mounts the evidence folder and gives the task pool an
        /// index task over it, as content analysis does.
        /// </summary>
        internal static IndexTask StartIndexing(Model model, string dir, string evidence, string name, out StorageNode root)
        {
            model.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
            model.InitTaskPool(1);
            MountPointNode mountPoint = FolderEvidence.Mount(model, dir, evidence, name);
            root = (StorageNode)mountPoint.Nodes[0];
            var options = new IndexTask.IndexingOptions { TaskName = "index", IndexFolderPath = dir };
            options.FeatureToProcess.Add(FeatureType.feIndex);
            var task = new IndexTask(root, options);
            task.Sources.Add(root);
            model.TaskPool.Add(task);
            return task;
        }
    }
}
