using System;
using System.Collections.Generic;
using System.IO;
using dorlafen.Interfaces.CaseDB;
using P2CDatabase;
using P2CModel.CounterLogic;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using UtilsLib.Generic;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class EvidenceTests
    {
        [Fact]
        public void AFolderAddedAsEvidenceIsReadBackThroughItsNodesStreamsAndCounters()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(Path.Combine(evidence, "sub"));
            File.WriteAllText(Path.Combine(evidence, "sub", "note.txt"), "hello evidence");

            Model model = Model.MainModel;
            var errors = new List<Exception>();
            model.ProcessException += errors.Add;
            model.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
            model.InitTaskPool(1);
            Assert.Empty(errors);
            Case activeCase = Case.Create(Path.Combine(dir, "case.p2c"), new CaseInfo { CaseName = "c" });
            model.ActiveCase = activeCase;

            var mountPoint = new ObjectRef<MountPointNode>(null);
            var connection = model.ConnectionManager.LocalConnection;
            activeCase.CaseNode.CreateMountPoint(evidence, null, MountSourceType.FolderStandAlone, connection.IpAddress, connection.Port, null, mountPoint);

            Assert.NotNull(mountPoint.Value);
            INode folder = Find(mountPoint.Value, "sub");
            INode file = Find(folder, "note.txt");
            using (var stream = ((IFileStreamNode)file).GetFileRandomStream())
                Assert.Equal("hello evidence", stream.ReadToEndEx());

            var counter = (ICounterContainer)folder;
            counter.ReadMessageCount();
            Assert.Equal(1, counter.MessageCount);
            Assert.Null(Find(mountPoint.Value, "missing.txt"));

            // Opening the folder in a view detects the types of what is in it.
            ((dorlafen.Interfaces.IDetectManagerProvider)folder).DetectManager.StartDetection(false);
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!((IDetectingNode)file).IsDetected && watch.ElapsedMilliseconds < 10000)
                System.Threading.Thread.Sleep(50);
            Assert.True(((IDetectingNode)file).IsDetected);

            // A file added as an image by the folder handling is refused, not added with nothing in it.
            Assert.Throws<global::P2CModel.NativeWrappers.NotSupportedNativeException>(() => activeCase.CaseNode.CreateMountPoint(
                Path.Combine(evidence, "sub", "note.txt"), "f", MountSourceType.FilePath, connection.IpAddress, connection.Port, "partition_plugin", mountPoint));
            model.ActiveCase = null;
        }

        [Fact]
        public void AnEvidenceFolderMovedAwayIsKeptWhenItsCaseOpensAndItsNewSourceIsAskedFor()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string evidence = Path.Combine(dir, "evidence");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "a.txt"), "hi");
            Model model = Model.MainModel;
            model.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
            FolderEvidence.Mount(model, dir, evidence, "ev");
            Case activeCase;
            model.GetActiveCase(out activeCase);
            activeCase.Save();
            model.ActiveCase = null;
            Directory.Move(evidence, evidence + "2");

            var asked = new List<MountPointNode>();
            UpdateEvidenceSourceDelegate ask = asked.Add;
            model.UpdateEvidenceSource += ask;
            try
            {
                var reopened = new Case(Path.Combine(dir, "case.p2c"));
                model.ActiveCase = reopened;
                var kept = Assert.Single(asked);
                Assert.Equal("ev", kept.Name);
                Assert.Same(kept, Assert.Single(reopened.CaseNode.Nodes));
            }
            finally { model.UpdateEvidenceSource -= ask; model.ActiveCase = null; }
        }

        [Fact]
        public void ASkipItemWrittenIsReadBackWithItsFieldsInPlace()
        {
            var ms = new MemoryStream();
            new global::P2CModel.NativeWrappers.SkipItemInfo("id", "ev", "st", "Folder", "d", "Manual", "root").WriteToWriter(new BinaryWriter(ms));
            ms.Position = 0;
            var read = new global::P2CModel.NativeWrappers.SkipItemInfo();
            read.ReadFromReader(new BinaryReader(ms));
            Assert.Equal("id", read.StorageStringId);
            Assert.Equal("ev", read.EvidenceName);
        }

        private static INode Find(INode parent, string name)
        {
            parent.Read();
            foreach (INode child in parent.Nodes)
            {
                if (child.Name == name)
                    return child;
                INode found = Find(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
