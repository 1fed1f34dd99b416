using System.IO;
using CommanderControlLib;
using UtilsLib.Generic;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class AppFolderConfigTests
    {
        [Fact]
        public void SavedRegExTemplatesAreReadBackFromTheChosenFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "local.config");
            var config = new AppFolderConfig(path);
            config.UserRegExTemplates = new ClonableList<RegExTemplate> { new RegExTemplate("mail", @"\w+@\w+") };
            config.Save();

            Assert.True(File.Exists(path));
            ClonableList<RegExTemplate> read = new AppFolderConfig(path).UserRegExTemplates;
            Assert.Equal(@"\w+@\w+", Assert.Single(read).template);
        }
    }
}
