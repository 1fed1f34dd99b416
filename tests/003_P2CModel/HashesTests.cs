using System.Diagnostics;
using System.IO;
using System.Threading;
using dorlafen.Interfaces.CaseDB;
using P2CDatabase;
using P2CModel.Model;
using P2CModel.Nodes.Hashes;
using P2CModel.Tasks;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class HashesTests
    {
        [Fact]
        public void AHashDatabaseCreatedAtAPathOfThisSystemIsListedAndLinked()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Model model = Model.MainModel;
            model.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
            model.InitTaskPool(1);
            Case activeCase = Case.Create(Path.Combine(dir, "case.p2c"), new CaseInfo { CaseName = "c" });
            model.ActiveCase = activeCase;

            // As the save dialog gives it here: '/' separators, in a folder not there yet.
            string path = dir + "/hashes/hashes1.fdb";
            activeCase.HashesRootNode.CreateDatabase(path, DatabaseType.HashSet_DB);
            Assert.True(File.Exists(path));
            var database = Assert.IsType<TablesRootNode>(Assert.Single(activeCase.HashesRootNode.Nodes));
            Assert.Equal(path, database.AttachedHash.Path);

            var task = new IndexLinkingTask(0, new[] { database }, IndexLinkingTask.LinkingMode.FullUpdate);
            model.TaskPool.Add(task);
            Stopwatch watch = Stopwatch.StartNew();
            while (!TaskStates.IsFinished(task.TaskState) && watch.Elapsed.TotalSeconds < 30)
                Thread.Sleep(50);
            Assert.Equal(TaskState.tsFinished, task.TaskState);
            model.ActiveCase = null;
        }
    }
}
