using System.IO;
using dorlafen.Interfaces.CaseDB;
using P2CDatabase;
using P2CModel.Model;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class HashesTests
    {
        [Fact]
        public void AHashDatabaseIsCreatedAndAttachedAtAPathOfThisSystemInANewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Model model = Model.MainModel;
            model.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
            Case activeCase = Case.Create(Path.Combine(dir, "case.p2c"), new CaseInfo { CaseName = "c" });
            model.ActiveCase = activeCase;

            // As the save dialog gives it here: '/' separators.
            string path = dir + "/hashes/hashes1.fdb";
            activeCase.HashesRootNode.CreateDatabase(path, DatabaseType.HashSet_DB);
            Assert.True(File.Exists(path));
            Assert.Equal(path, Assert.Single(activeCase.Provider.GetAttachedHashes()).Path);
            model.ActiveCase = null;
        }
    }
}
