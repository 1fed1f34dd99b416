using System;
using System.Collections.Generic;
using System.IO;
using P2CDatabase;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage;
using P2CModel.Tasks.Storage;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class ForensicContainerTests
    {
        [Fact]
        public void AnAcquisitionIntoAContainerCopiesTheEvidenceAndItsPasswordIsCheckedOnOpen()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string evidence = Path.Combine(dir, "evidence"), container = Path.Combine(dir, "fc.p2d");
            Directory.CreateDirectory(Path.Combine(evidence, "sub"));
            File.WriteAllText(Path.Combine(evidence, "sub", "note.txt"), "hello container");

            Model model = Model.MainModel;
            model.Init((IConfig)new DefaultSettings(typeof(IConfig)).GetTransparentProxy(), null, dir, "h6", dir, DataProviderManager.Self, null, null, null, null);
            model.InitTaskPool(1);
            MountPointNode mountPoint = FolderEvidence.Mount(model, dir, evidence);

            var processor = new ForensicContainerProcessor();
            StorageContainerInfo info = processor.CreateForensicContainerInfo(container, "pw");
            var task = new DataAcquisitionTask(mountPoint.Nodes[0].URL, container, info.selfForensicStorage, true);
            task.Start();
            string copied = Path.Combine(container, "sub", "note.txt");
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!(File.Exists(copied) && File.ReadAllText(copied) == "hello container") && watch.ElapsedMilliseconds < 10000)
                System.Threading.Thread.Sleep(50);
            Assert.Equal("hello container", File.ReadAllText(copied));
            Assert.Contains("File added: sub/note.txt", File.ReadAllText(Path.Combine(container, "fc.p2d")));

            processor.Dispose();
            Assert.Throws<WrongPasswordException>(() => new ForensicContainerProcessor().OpenForensicContainer(container, "wrong"));
            model.ActiveCase = null;
        }
    }
}
