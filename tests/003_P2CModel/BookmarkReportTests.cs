using System;
using System.Collections;
using System.IO;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.Nodes.Bookmarks;
using P2CModel.Nodes.Types;
using P2CModel.NodesLogic;
using P2CModel.Reports;
using Security.Tests.CommanderControlLib;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class BookmarkReportTests
    {
        [Fact]
        public void TheHtmlReportListsAllBookmarksAndExportsAFileBookmarkBesideIt()
        {
            Model model = StartedModel.Get();
            model.InitTaskPool(1);
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            File.WriteAllBytes(Path.Combine(evidence, "red.png"), Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEElEQVR4nGP4z8AARAwQCgAf7gP9i18U1AAAAABJRU5ErkJggg=="));
            INode root = FolderEvidence.Mount(model, dir, evidence).Nodes[0];
            root.Read();
            model.GetActiveCaseThrow(out Case activeCase);
            GetBookmarkInformationDelegate toRoot = (info, cont) =>
            {
                info.Parent = activeCase.RootBookmarkFolderNode;
                info.Description = info.Data = "";
            };
            model.GetBookmarkInformation += toRoot;
            BookmarkFactory.CreateBookmark(root.Nodes[0]);
            model.GetBookmarkInformation -= toRoot;

            ReportBase report = ReportBase.CreateReport(ReportTypes.HTML);
            report.NewReportSettings = new ReportBase.ReportSettings { IncludeBookmarks = Including.All, BookmarksInsertThumbnails = true };
            report.NewReportSettings.BookmarksPropertiesToAdd.Add(model.ResourceManager.GetHeader("Bookmark.Data"));
            report.FolderPath = dir + Path.DirectorySeparatorChar;
            report.InvestigatorInfo = activeCase.Info;
            report.P2cVersion = "P2C v.1";
            report.GenerateReport();
            Assert.Contains("red.png", File.ReadAllText(report.FilePath));
            Assert.True(File.Exists(Path.Combine(dir, "c_files", "red.png")));
            model.ActiveCase = null;
        }

        [Fact]
        public void TheFilesOfAReportAreBookmarkedAsOneBookmark()
        {
            Case activeCase = StartedModel.NewActiveCase();
            Model model = StartedModel.Get();
            var results = new ReportResultsNode(new ArrayList(), activeCase.Provider);
            GetBookmarkInformationDelegate toRoot = (info, cont) =>
            {
                info.Parent = activeCase.RootBookmarkFolderNode;
                info.Description = info.Data = "";
            };
            model.GetBookmarkInformation += toRoot;
            try { BookmarkFactory.CreateBookmark(results); }
            finally { model.GetBookmarkInformation -= toRoot; }
            Assert.Equal(results.Name, ((BookmarkNode)Assert.Single(activeCase.RootBookmarkFolderNode.Nodes)).Name);
            model.ActiveCase = null;
        }
    }
}
