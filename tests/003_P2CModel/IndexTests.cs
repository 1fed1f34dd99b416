using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using dorlafen.Interfaces.CaseDB;
using P2CDatabase;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Storage;
using P2CTypes;
using UtilsLib.Generic;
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
            model.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
            model.InitTaskPool(1);
            Case activeCase = Case.Create(Path.Combine(dir, "case.p2c"), new CaseInfo { CaseName = "c" });
            model.ActiveCase = activeCase;
            var mountPoint = new ObjectRef<MountPointNode>(null);
            var connection = model.ConnectionManager.LocalConnection;
            activeCase.CaseNode.CreateMountPoint(evidence, null, MountSourceType.FolderStandAlone, connection.IpAddress, connection.Port, null, mountPoint);
            mountPoint.Value.Read();
            var root = (StorageNode)mountPoint.Value.Nodes[0];

            var options = new IndexTask.IndexingOptions { TaskName = "index", IndexFolderPath = dir };
            options.FeatureToProcess.Add(FeatureType.feIndex);
            var task = new IndexTask(root, options);
            task.Sources.Add(root);
            model.TaskPool.Add(task);
            Stopwatch watch = Stopwatch.StartNew();
            while (!TaskStates.IsFinished(task.TaskState) && watch.Elapsed < TimeSpan.FromSeconds(30))
                Thread.Sleep(50);

            Assert.True(task.TaskState == TaskState.tsFinished, task.Info.Progress);
            Assert.Empty(errors);
            var provider = activeCase.Provider;
            var a = provider.GetIndexResultData(provider.GetIndexFolderId(root.URL), "a.txt");
            Assert.Equal(3, a.Size);
            Assert.Equal("764EFA883DDA1E11DB47671C4A3BBD9E", a.MD5);
            Assert.Equal("55CA6286E3E4F4FBA5D0448333FA99FC5A404A73", a.SHA1);
            var sub = provider.GetFolder(root.URL + "/sub");
            Assert.Equal(14, provider.GetIndexResultData(sub.Id, "b.txt").Size);
            Assert.Equal(2, provider.SelectByGroup((int)DetectCategoryType.mgc_Text).Count);
            model.ActiveCase = null;
        }
    }
}
