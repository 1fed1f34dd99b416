using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CommanderControlLib.Controls;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
using P2CModel.Reports;
using Security.Tests.CommanderControlLib;
using UtilsLib.Generic;
using ViewersLib.Controls;
using ViewerType = ViewersLib.Generic.ViewerType;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class MailTests
    {
        private const string Eml =
            "From: Alice <alice@example.com>\r\nTo: bob@example.org\r\nSubject: =?utf-8?q?Quarterly_report?=\r\n" +
            "Date: Tue, 14 Jan 2025 09:30:00 +0100\r\nContent-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n" +
            "--b1\r\nContent-Type: text/plain; charset=utf-8\r\n\r\nHello Bob\r\n" +
            "--b1\r\nContent-Type: image/png; name=chart.png\r\nContent-Transfer-Encoding: base64\r\n" +
            "Content-Disposition: attachment; filename=\"chart.png\"\r\n\r\n" +
            "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEElEQVR4nGP4z8AARAwQCgAf7gP9i18U1AAAAABJRU5ErkJggg==\r\n--b1--\r\n";

        private static NEMX_MessageNode Message(Model model)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "msg.eml"), Eml);
            MountPointNode mountPoint = FolderEvidence.Mount(model, dir, evidence);
            INode file = mountPoint.Nodes[0];
            file.Read();
            file = file.Nodes[0];
            file.Read();
            var database = (NEMX_DatabaseNode)file.Nodes[0];
            database.Read();
            var folder = (NEMX_FolderNode)database.Nodes[0];
            folder.Read();
            var message = (NEMX_MessageNode)folder.Nodes[0];
            message.Read();
            return message;
        }

        [Fact]
        public void AMessageFileInTheEvidenceOpensAsAMailDatabaseWithItsMessageAndAttachment()
        {
            Model model = StartedModel.Get();
            var errors = new List<Exception>();
            model.ProcessException += errors.Add;
            model.InitTaskPool(1);
            NEMX_MessageNode message = Message(model);
            Assert.Equal("Quarterly report", message.Subject);
            Assert.Equal("chart.png", message.Attachments.Nodes[0].Name);
            Assert.Empty(errors);
            model.ProcessException -= errors.Add;
            model.ActiveCase = null;
        }

        [Fact]
        public void APictureAttachedToAMessageOpensInThePictureViewer()
        {
            Model model = StartedModel.Get();
            model.InitTaskPool(1);
            NEMX_MessageNode message = Message(model);
            INode attachment = message.Attachments.Nodes[0];
            ((IDetectManagerProvider)message.Attachments).DetectManager.StartDetection(true);
            for (var watch = Stopwatch.StartNew(); !((IDetectingNode)attachment).IsDetected && watch.ElapsedMilliseconds < 10000;)
                Thread.Sleep(50);
            using (FileViewerControl viewer = new FileViewerControl())
            {
                viewer.View(attachment);
                Assert.Equal(ViewerType.Image, ((UniViewCtl)viewer.Controls[0]).InternalViewerType);
                viewer.ClearView();
            }
            model.ActiveCase = null;
        }

        [Fact]
        public void TheHtmlReportListsTheMessagesOfAMailDatabaseWhenAllAreIncluded()
        {
            Model model = StartedModel.Get();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), eml = Path.Combine(dir, "msg.eml");
            Directory.CreateDirectory(dir);
            File.WriteAllText(eml, Eml);
            Case activeCase = Case.Create(Path.Combine(dir, "case.p2c"), new CaseInfo { CaseName = "c" });
            model.ActiveCase = activeCase;
            var connection = model.ConnectionManager.LocalConnection;
            activeCase.CaseNode.CreateMountPoint(eml, null, MountSourceType.FilePath, connection.IpAddress, connection.Port, "eml_plugin", new ObjectRef<MountPointNode>(null));
            ReportBase report = ReportBase.CreateReport(ReportTypes.HTML);
            report.NewReportSettings = new ReportBase.ReportSettings { IncludeNEMX = Including.All };
            report.NewReportSettings.MailPropertiesToAdd.Add(model.ResourceManager.GetHeader("Properties.NEMX.subject"));
            report.AddNodes(activeCase.CaseNode.Nodes);
            report.FolderPath = dir + Path.DirectorySeparatorChar;
            report.InvestigatorInfo = activeCase.Info;
            report.P2cVersion = "P2C v.1";
            report.GenerateReport();
            Assert.Contains("Quarterly report", File.ReadAllText(report.FilePath));
            model.ActiveCase = null;
        }

        [Fact]
        public void TheEmailReportGivesTheUnmodifiedFlagOfAMessageAsItIs()
        {
            Model model = StartedModel.Get();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), eml = Path.Combine(dir, "msg.eml");
            Directory.CreateDirectory(dir);
            File.WriteAllText(eml, Eml);
            Case activeCase = Case.Create(Path.Combine(dir, "case.p2c"), new CaseInfo { CaseName = "c" });
            model.ActiveCase = activeCase;
            var connection = model.ConnectionManager.LocalConnection;
            activeCase.CaseNode.CreateMountPoint(eml, null, MountSourceType.FilePath, connection.IpAddress, connection.Port, "eml_plugin", new ObjectRef<MountPointNode>(null));
            ReportBase report = ReportBase.CreateReport(ReportTypes.HTML_Email);
            report.NewReportSettings = new ReportBase.ReportSettings { IncludeNEMX = Including.All };
            report.NewReportSettings.MailPropertiesToAdd.Add(model.ResourceManager.GetHeader("Properties.NEMX.unmodified"));
            report.AddNodes(activeCase.CaseNode.Nodes);
            report.FolderPath = dir + Path.DirectorySeparatorChar;
            report.InvestigatorInfo = activeCase.Info;
            report.P2cVersion = "P2C v.1";
            report.GenerateReport();
            Assert.Contains("<b>unmodified</b>\u00a0no</p>", File.ReadAllText(report.FilePath));
            model.ActiveCase = null;
        }
    }
}
