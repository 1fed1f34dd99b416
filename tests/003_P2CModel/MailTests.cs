using System;
using System.Collections.Generic;
using System.IO;
using P2CDatabase;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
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

        [Fact]
        public void AMessageFileInTheEvidenceOpensAsAMailDatabaseWithItsMessageAndAttachment()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "msg.eml"), Eml);

            Model model = Model.MainModel;
            var errors = new List<Exception>();
            model.ProcessException += errors.Add;
            model.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h22", dir, DataProviderManager.Self, null, null, null, null);
            model.InitTaskPool(1);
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
            Assert.Equal("Quarterly report", message.Subject);
            Assert.Equal("chart.png", message.Attachments.Nodes[0].Name);
            Assert.Empty(errors);
            model.ActiveCase = null;
        }
    }
}
