using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommanderControlLib.Controls.Search.Tabs;
using CommanderControlLib.Wizards.NewWizard;
using CommanderControlLib.Wizards.SearchWizard;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class SearchWizardTests
    {
        [Fact]
        public void FinishSearchesTheFolderAndExportsTheFilesWithAHitOnce()
        {
            var model = StartedModel.Get();
            model.InitTaskPool(1);
            model.ManyResultSearchReached += model.TaskPool.Resume;   // these settings allow no hit before asking
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), src = Path.Combine(dir, "src"), dest = Path.Combine(dir, "dest");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            File.WriteAllText(Path.Combine(src, "letter.txt"), "secret");
            File.WriteAllText(Path.Combine(src, "other.txt"), "nothing here");
            File.WriteAllText(Path.Combine(src, "sub", "note.txt"), "a secret note");

            var wizard = new SearchWizard(false);
            var pages = (List<BasePage>)typeof(WizardBase).GetField("pages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard);
            BasePage source = pages.OfType<SourcePage>().Single(), search = pages.OfType<SearchPage>().Single(), output = pages.OfType<OutputPage>().Single();
            typeof(SourcePage).GetMethod("AddSource", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(source, new object[] { src, SourceItem.SourceType.Folder });
            search.Controls.OfType<StCommon>().Single().SetData(new SearchInfo { SearchData = Encoding.Unicode.GetBytes("secret") });
            output.Controls.Find("tbOutput", true)[0].Text = dest;
            _ = wizard.Handle;   // the processing page reports to the wizard through its window
            typeof(WizardBase).GetMethod("OnFinished", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
            var watch = Stopwatch.StartNew();
            while (!wizard.isSearchComplete && watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }

            Assert.True(wizard.isSearchComplete);
            string outDir = Assert.Single(Directory.GetDirectories(dest));
            var written = Directory.GetFiles(outDir, "*", SearchOption.AllDirectories).Select(f => f.Substring(outDir.Length + 1)).ToList();
            Assert.Equal(new[] { "src/letter.txt", "src/sub/note.txt" }, written.OrderBy(f => f));
            Assert.Equal("secret", File.ReadAllText(Path.Combine(outDir, "src", "letter.txt")));
        }
    }
}
