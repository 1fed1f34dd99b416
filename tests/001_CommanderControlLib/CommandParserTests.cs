using System.Collections.Generic;
using System.IO;
using System.Text;
using CommanderControlLib.CmdProcessing;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class CommandParserTests
    {
        public CommandParserTests() { StartedModel.Get(); }

        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ArgumentsGiveTheEvidenceToMountAndTheSearchToStart()
        {
            string dir = NewFolder();
            Directory.CreateDirectory(Path.Combine(dir, "mail", "deep"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "mail", "deep", "b.txt"), "b");
            File.WriteAllText(Path.Combine(dir, "c.doc"), "c");

            var parser = new CommandParser(new[] { "P2C.exe", "/ns", "/mountfolders", "+" + dir + "\\*.txt", "\"" + dir + "\\mail\"",
                "/f=\"invoice AND {daterange} 2020/01/01..2020/02/01\"" });

            Assert.False(parser.ShowSplash);
            Assert.True(parser.IsMountFolders);
            var found = new List<string>();
            var processor = new FileProcessor();
            processor.FileFound += found.Add;
            processor.DirectoryFound += path => found.Add("dir:" + path);
            processor.StartProcessing(parser.ToOpen);
            Assert.Equal(new[] { Path.Combine(dir, "a.txt"), Path.Combine(dir, "mail", "deep", "b.txt"), "dir:" + Path.Combine(dir, "mail") }, found);

            Assert.Equal("invoice", Encoding.Unicode.GetString(parser.SearchOptions.SearchInfo.SearchData));
            var range = Assert.Single(parser.SearchOptions.SearchInfo.NEMXParams.NEMX_dateTimeFilters);
            Assert.Equal(new System.DateTime(2020, 1, 1), range.From);
            Assert.Equal(new System.DateTime(2020, 2, 1), range.To);
        }

        [Fact]
        public void OneStringLineKeepsQuotedPathsAsGivenAndNeverOverwritesACaseFile()
        {
            string dir = NewFolder();
            string existing = Path.Combine(dir, "case.p2c");
            File.WriteAllText(existing, "");

            var parser = new CommandParser("P2C.exe /wait /NoAsk /create=" + existing + " /user=" + dir + " \"+" + dir + "\\Ev1\\*.txt\" /f=");

            Assert.True(parser.PassiveMode);
            Assert.True(parser.CreateCase);
            Assert.NotEqual(existing, parser.CasePath);
            Assert.Equal(dir, Path.GetDirectoryName(parser.CasePath));
            Assert.Equal(dir, parser.TempFolder);
            SourceItem item = Assert.Single(parser.ToOpen);
            Assert.True(item.isRecursive);
            Assert.Equal(dir + "\\Ev1\\*.txt", item.SourcePath);
            Assert.Null(parser.SearchOptions);
        }

        [Fact]
        public void AnEmptyQuotedArgumentLeavesTheFollowingSwitchesApart()
        {
            var parser = new CommandParser("P2C.exe \"\" /ns /noask");

            Assert.False(parser.ShowSplash);
            Assert.True(parser.PassiveMode);
        }

        [Fact]
        public void SourcesWithoutAFolderAndMaskAreSkipped()
        {
            string dir = NewFolder();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            var found = new List<string>();
            var processor = new FileProcessor();
            processor.FileFound += found.Add;
            processor.StartProcessing(new List<SourceItem> { new SourceItem("a.txt", false), new SourceItem(dir + "\\", false),
                new SourceItem(dir + "-missing\\*", false) });
            Assert.Empty(found);
        }
    }
}
