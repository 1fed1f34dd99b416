using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.Views;
using dorlafen.Interfaces.CaseDB;
using P2CDatabase;
using P2CModel.Model;
using P2CModel.Nodes.Hashes;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Types;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Storage;
using P2CTypes;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class HashesTests
    {
        [Fact]
        public void AHashDatabaseCreatedAtAPathOfThisSystemIsListedWithItsGroupsAndLinksTheFilesOfItsGroupsListedUnderTheirType()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string evidence = Path.Combine(dir, "ev");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "letter.txt"), "Dear Bob\n");
            File.WriteAllText(Path.Combine(evidence, "note.txt"), "not known\n");
            Model model = Model.MainModel;
            model.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
            model.InitTaskPool(1);
            var root = (StorageNode)FolderEvidence.Mount(model, dir, evidence).Nodes[0];
            var options = new IndexTask.IndexingOptions { TaskName = "index", IndexFolderPath = dir };
            options.FeatureToProcess.Add(FeatureType.feIndex);
            var index = new IndexTask(root, options);
            index.Sources.Add(root);
            Run(model, index);
            Case activeCase;
            model.GetActiveCase(out activeCase);

            // As the save dialog gives it here: '/' separators, in a folder not there yet.
            string path = dir + "/hashes/hashes1.fdb";
            activeCase.HashesRootNode.CreateDatabase(path, DatabaseType.HashSet_DB);
            Assert.True(File.Exists(path));
            var database = Assert.IsType<TablesRootNode>(Assert.Single(activeCase.HashesRootNode.Nodes));
            Assert.Equal(path, database.AttachedHash.Path);
            string letterMd5 = activeCase.Provider.SelectByGroup((int)DetectCategoryType.mgc_Text).Find(r => r.Name == "letter.txt").MD5;
            using (IDataProvider hashes = DataProviderManager.Self.Open(path))
            {
                hashes.AddGroup("known");
                hashes.AddGroupMD5("known", letterMd5, "the letter");
            }
            // The database lists its groups (where their menus add and delete).
            database.Read();
            Assert.Equal("known", Assert.IsType<TableNode>(Assert.Single(database.Nodes)).Name);

            Run(model, new IndexLinkingTask(0, new[] { database }, IndexLinkingTask.LinkingMode.FullUpdate));
            // The Types navigation lists the group's files with their links (IndexResultNode's colour).
            activeCase.TypesRootNode.ReRead();
            using (var view = new TypesGroupNodeView(activeCase.TypesRootNode.GetGroupNodeById((int)DetectCategoryType.mgc_Text, false)))
            {
                view.CreateControl();
                view.LoadContent();
                var rows = ((DataTable)((Elegant.Grid.BoundGridControl)view.Controls["grid"]).DataSource).Rows;
                Assert.Equal(2, rows.Count);
                foreach (DataRow row in rows)
                {
                    var file = (IndexResultNode)((DataValue)row[0]).GridItem.Node;
                    Assert.Equal(file.Name == "letter.txt" ? 1 << database.AttachedHash.Id : 0, file.IndexResult.ExternalLink);
                }
            }
            model.ActiveCase = null;
        }

        private static void Run(Model model, ITask task)
        {
            model.TaskPool.Add(task);
            Stopwatch watch = Stopwatch.StartNew();
            while (!TaskStates.IsFinished(task.TaskState) && watch.Elapsed.TotalSeconds < 30)
                Thread.Sleep(50);
            Assert.Equal(TaskState.tsFinished, task.TaskState);
        }
    }
}
