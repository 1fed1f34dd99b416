using System.Collections.Generic;
using System.IO;
using System.Threading;
using CommanderControlLib.CmdProcessing;
using dorlafen.Interfaces;
using P2CModel.Tasks.Helpers;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class CommandLineSearchTests
    {
        [Fact]
        public void EvidenceAndTheSearchGivenAtStartAreParsedBeforeTheModelIsSetUp()
        {
            string ev = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "ev1");
            Directory.CreateDirectory(ev);
            // The program parses its command line before Model.Init; a failed parse waits on a warning box.
            CommandParser parser = null;
            var parse = new Thread(() => parser = new CommandParser(new[] { "P2CGui.exe", "+" + ev, "/f=secret", "/noask" })) { IsBackground = true };
            parse.Start();
            Assert.True(parse.Join(20000), "the parse stopped at a warning");
            Assert.True(parser.PassiveMode);
            var found = new List<string>();
            var processor = new FileProcessor();
            processor.DirectoryFound += found.Add;
            processor.StartProcessing(parser.ToOpen);
            Assert.Equal(new[] { ev }, found);

            StartedModel.Get();
            SearchInfo info = parser.SearchOptions.SearchInfo;
            Assert.Equal("secret", info.SearchString);
            // The search panel's tabs add their settings before the task saves its state.
            info.RegSearchParams.SearchKeyNames = false;
            info.FSParams.FS_FileSlack = true;
            SearchInfo saved = Serializer<SearchInfo>.Deserialize(Serializer<SearchInfo>.Serialize(info));
            Assert.False(saved.RegSearchParams.SearchKeyNames);
            Assert.True(saved.FSParams.FS_FileSlack);
        }
    }
}
