using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommanderControlLib.Forms;
using P2CDatabase;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage;
using P2CModel.Tasks.Storage;
using Security.Tests.CommanderControlLib;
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

        // Overwriting a file with passwords that do not match keeps the file: nothing is made.
        [Fact]
        public void AContainerFileToOverwriteStaysWhenThePasswordsDoNotMatch()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), old = Path.Combine(dir, "old.p2d");
            Directory.CreateDirectory(dir);
            File.WriteAllText(old, "old");
            PressOK(old, "password123", "password999");
            Assert.True(File.Exists(old));
        }

        // Overwriting a container deletes its own files, not the user's files that share its name.
        [Fact]
        public void OverwritingAContainerKeepsOtherFilesOfTheSameName()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), old = Path.Combine(dir, "report.p2d");
            Directory.CreateDirectory(dir);
            File.WriteAllText(old, "old");
            File.WriteAllText(Path.Combine(dir, "report.txt"), "mine");
            PressOK(old, "password123", "password123");
            Assert.True(File.Exists(Path.Combine(dir, "report.txt")));
            Assert.True(Directory.Exists(old));
        }

        // A container already at the path (a folder here) is kept, not wiped by the write test.
        [Fact]
        public void AnExistingContainerFolderIsKeptByTheCreateDialog()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), container = Path.Combine(dir, "fc.p2d");
            Directory.CreateDirectory(dir);
            ForensicContainerProcessor.CreateForensicContainer(container, "old");
            PressOK(container, "password123", "password123");
            Assert.Equal("old", File.ReadAllLines(Path.Combine(container, ".password"))[0]);
        }

        // Presses the create dialog's OK on the given path and passwords; each message box is answered Yes (or OK).
        private static void PressOK(string path, string password, string confirm)
        {
            StartedModel.Get();
            using (var form = new CreateForensicStorageForm(null, null))
            {
                form.Show();
                form.Controls["text_path"].Text = path;
                form.Controls["textOldPassword"].Text = password;
                form.Controls["textBox_confirm"].Text = confirm;
                EventHandler idle = (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f != form)
                            f.DialogResult = DialogResult.Yes;
                };
                Application.Idle += idle;
                try { ((Button)form.Controls["btOK"]).PerformClick(); }
                finally { Application.Idle -= idle; }
            }
        }
    }
}
