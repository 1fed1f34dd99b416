using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Reports;
using P2CModel.Tasks.Helpers;
using P2CTypes;
using Security.Tests.CommanderControlLib;
using Xunit;
using Search = P2CModel.Reports.SearchReportClasses;

namespace Security.Tests.P2CModel
{
    public class ReportTests
    {
        /// <summary>
        /// A report of no case: the tests hand it the keeper or the written XML that its
        /// GenerateReport would build, and it saves them through ReportBase's own save steps.
        /// </summary>
        private class Report : ReportBase
        {
            private readonly Action<Report> generate;

            public Report(string styleSheet, string ext, Action<Report> generate)
            {
                xsltStyleSheet = styleSheet;
                fileExt = ext;
                this.generate = generate;
                FolderPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(FolderPath);
                InvestigatorInfo = new CaseInfo { CaseName = "case1" };
            }

            public override void GenerateReport() => generate(this);
            public void Save(IReportKeeper keeper) => SaveReport(keeper);
            public void SaveWritten() => SaveReportFromGuard();
            public ReportWriter Writer(Stream s) => GetWriter(s, Encoding.Unicode);
        }

        private static Search.ReportKeeper SearchResults()
        {
            var hit = new Search.Hit("secret");
            hit.SingleHits.Add(new Search.SingleHit { TextBefore = "a ", FoundText = "secret", TextAfter = " b" });
            var result = new Search.Result("1 Hit(s) in 1 Place(s) - note.txt") { LinkText = "exported\\note.txt" };
            result.Hits.Add(hit);
            var keeper = new Search.ReportKeeper { DataToSearch = "secret", ProductName = "P2C" };
            keeper.Results.Add(result);
            return keeper;
        }

        [Fact]
        public void ASearchResultReportListsItsHitsInHtmlAndCsvWithItsMd5()
        {
            var html = new Report("html_search_report.xslt", ".html", r => r.Save(SearchResults()));
            html.GenerateReport();
            string text = File.ReadAllText(html.FilePath);
            Assert.Contains("<html>", text);
            Assert.Contains("<td>1 Hit(s) in 1 Place(s) - note.txt</td>", text);
            Assert.Contains("<td>secret</td>", text);
            Assert.Equal(XSLTProcessor.CalcFileMD5(html.FilePath), File.ReadAllText(html.FilePath + ".MD5"));
            Assert.False(File.Exists(html.FolderPath + "report.tmp"));

            var csv = new Report("csv_search_report.xslt", ".csv", r => r.Save(SearchResults()));
            csv.GenerateReport();
            Assert.Equal("secret\r\n1 Hit(s) in 1 Place(s) - note.txt\texported\\note.txt\tsecret\ta \tsecret\t b\r\n",
                File.ReadAllText(csv.FilePath));
        }

        [Fact]
        public void AReportWithoutItsStyleSheetFailsAndLeavesNoTempOrMd5File()
        {
            var report = new Report("missing_report.xslt", ".html", r => r.Save(SearchResults()));
            Assert.ThrowsAny<Exception>(() => report.GenerateReport());
            Assert.False(File.Exists(report.FolderPath + "report.tmp"));
            Assert.False(File.Exists(report.FilePath + ".MD5"));
        }

        [Theory]
        [InlineData("html_report.xslt", ".html", "<th align=\"left\">Name</th><td>note.txt</td>")]
        [InlineData("text_report.xslt", ".txt", "[File]\r\nName:\tnote.txt\r\nSize:\t14 & more\r\n")]
        [InlineData("rtf_report.xslt", ".rtf", "Name:\\tab note.txt\\par")]
        public void TheWrittenInvestigatorReportComesOutWithItsItems(string sheet, string ext, string expected)
        {
            var report = new Report(sheet, ext, r =>
            {
                using (var file = File.Create(r.FolderPath + "report.tmp"))
                using (var writer = r.Writer(file))
                using (var keeper = new ElementGuard(writer, "ReportKeeper"))
                {
                    keeper.WriteElement("Case", "C:\\cases\\case1.p2c");
                    using (var item = new ElementGuard(writer, "File"))
                    {
                        item.WriteElement("Name", "note.txt");
                        item.WriteElement("Size", "14 & more");
                    }
                }
                r.SaveWritten();
            });
            report.GenerateReport();
            string text = File.ReadAllText(report.FilePath);
            Assert.Contains(expected, text);
            if (ext == ".rtf")
                Assert.Contains("C:\\\\cases\\\\case1.p2c", text);
        }

        [Fact]
        public void TheInvestigatorReportGivesEachSortedFileItsSizeUnderSize()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var model = global::P2CModel.Model.Model.MainModel;
            model.Init((global::P2CModel.Model.IConfig)new DefaultSettings(typeof(global::P2CModel.Model.IConfig)).GetTransparentProxy(), null, dir, "h6", dir, global::P2CDatabase.DataProviderManager.Self, null, null, null, null);
            model.ActiveCase = global::P2CModel.Model.Case.Create(Path.Combine(dir, "case.p2c"), new CaseInfo { CaseName = "c" });
            var result = new IndexResultData { Name = "red.png", Size = 277, MD5 = "B97D1FD4", SHA1 = "E8015D92" };
            result.Types.Add(0);
            Type html = typeof(ReportBase).Assembly.GetType("P2CModel.Reports.HTMLReport");
            var files = (List<HTMLReportClasses.File>)html.GetMethod("WriteFilesOfType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Activator.CreateInstance(html, true), new object[] { null, new List<IndexResultData> { result } });
            Assert.Equal("277", files[0].Size.V);
            model.ActiveCase = null;
        }

        [Fact]
        public void TheInvestigatorReportListsASortedFileWithNoDetectedType()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var model = StartedModel.Get();
            model.ActiveCase = global::P2CModel.Model.Case.Create(Path.Combine(dir, "case.p2c"), new CaseInfo { CaseName = "c" });
            // An item the index found no type for.
            var result = new IndexResultData { Name = "data.bin", Size = 3, MD5 = "B97D1FD4", SHA1 = "E8015D92" };
            Type html = typeof(ReportBase).Assembly.GetType("P2CModel.Reports.HTMLReport");
            var files = (List<HTMLReportClasses.File>)html.GetMethod("WriteFilesOfType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Activator.CreateInstance(html, true), new object[] { null, new List<IndexResultData> { result } });
            Assert.Equal("data.bin", files[0].Name);
            model.ActiveCase = null;
        }

        [Fact]
        public void AFileWithinAnAndDateFilterIsListedInTheFileSystemReport()
        {
            var model = StartedModel.Get();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "note.txt"), "hello\n");
            FolderEvidence.Mount(model, dir, evidence).UpdateChecks(true);
            model.GetActiveCaseThrow(out global::P2CModel.Model.Case activeCase);

            ReportBase report = ReportBase.CreateReport(ReportTypes.HTML);
            report.NewReportSettings = new ReportBase.ReportSettings { IncludeFS = Including.Checked, FSUseFilters = true };
            // One "And" filter that every date of the file meets.
            report.NewReportSettings.SearchFilters = new List<DateTimeFilter>
            {
                new DateTimeFilter { OperatorID = (int)eOperators.And, From = new DateTime(2000, 1, 1), To = new DateTime(2100, 1, 1) }
            };
            foreach (DetectCategoryType category in Enum.GetValues(typeof(DetectCategoryType)))
                report.NewReportSettings.FSFilesToAdd[(int)category] = category;
            report.AddNodes(activeCase.CaseNode.Nodes);
            report.FolderPath = dir + Path.DirectorySeparatorChar;
            report.InvestigatorInfo = activeCase.Info;
            report.P2cVersion = "P2C v.1";
            report.GenerateReport();
            Assert.Contains("note.txt", File.ReadAllText(report.FilePath));
            model.ActiveCase = null;
        }

        [Theory]
        [InlineData(Including.All, true)]
        [InlineData(Including.No, false)]
        public void TheFileSystemPageListsEveryFileWithAllAndNoneWithDontInclude(Including include, bool listed)
        {
            var model = StartedModel.Get();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "note.txt"), "hello\n");
            FolderEvidence.Mount(model, dir, evidence);
            model.GetActiveCaseThrow(out global::P2CModel.Model.Case activeCase);

            ReportBase report = ReportBase.CreateReport(ReportTypes.SimpleText);
            report.NewReportSettings = new ReportBase.ReportSettings { IncludeFS = include };
            foreach (DetectCategoryType category in Enum.GetValues(typeof(DetectCategoryType)))
                report.NewReportSettings.FSFilesToAdd[(int)category] = category;
            report.AddNodes(activeCase.CaseNode.Nodes);
            report.FolderPath = dir + Path.DirectorySeparatorChar;
            report.InvestigatorInfo = activeCase.Info;
            report.P2cVersion = "P2C v.1";
            report.GenerateReport();
            string text = File.ReadAllText(report.FilePath);
            // "Don't include" writes no section of the evidence, nor its file.
            Assert.Equal(listed, text.Contains(evidence));
            Assert.Equal(listed, text.Contains("note.txt"));
            model.ActiveCase = null;
        }

        [Fact]
        public void AGridExportWritesItsRowsAsTabSeparatedLinesOrFailsOnABadPath()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
            var export = new GridExport(new List<string> { "Name", "Size" });
            export.AddRow(new object[] { "a<b>.txt", 14 });
            Assert.True(export.GenerateFile(path));
            Assert.Equal("Name\tSize\r\nab.txt\t14\r\n", File.ReadAllText(path));
            Assert.False(export.GenerateFile(Path.Combine(path + ".missing", "x.csv")));
        }
    }
}
