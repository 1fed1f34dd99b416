using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using mm.GUI;
using UtilsLib.Mount;
using Xunit;

namespace Security.Tests.mmGUI
{
    /// <summary>The mount manager over the mount library of the P2C preset (a folder is the evidence).</summary>
    public class MountManagerTests : IDisposable
    {
        readonly MountManager manager = new MountManager("P2CNative", null, true, RegisterType.Full);
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            manager.UnmountAlAnyway();
            manager.Dispose();
            Directory.Delete(dir, true);
        }

        List<string> Mounted()
        {
            var res = new List<string>();
            manager.QueryMountedDisk((mp, id, dt, st, rel, desc, total, free, plugin) => res.Add(mp + " " + st + " " + desc));
            return res;
        }

        static string Md5(byte[] data) => BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "");

        [Fact]
        public void MountingAFolderListsItUntilItIsUnmounted()
        {
            var added = new List<string>(); var deleted = new List<string>(); var logged = new List<string>();
            manager.AddDisk += (mp, id, dt, st, rel, desc, total, free, plugin) => added.Add(mp);
            manager.DeleteDisk += mp => deleted.Add(mp);
            manager.MountLog += i => logged.Add("mount " + i.mountPoint + " " + i.imageName);
            manager.UnMountLog += i => logged.Add("unmount " + i.mountPoint);
            var info = new Md5Calculator.ImageInfo();

            manager.Mount(dir, "", "E:", "", false, info);
            Assert.Equal(new[] { "E:" }, added);
            Assert.NotEqual(-1, info.diskId);
            Assert.Equal(new[] { "E: Plugin " + dir }, Mounted());
            Assert.False(manager.CanProvideLog(info.diskId));

            manager.Unmount("E:", info.diskId);
            Assert.Equal(new[] { "E:" }, deleted);
            Assert.Empty(Mounted());
            Assert.Equal(new[] { "mount E: " + dir, "unmount E:" }, logged);
        }

        [Fact]
        public void MountingOnABusyDriveOrAMissingSourceFailsAndLogsNothing()
        {
            manager.Mount(dir, "", "E:", "", false, null);
            int logs = 0;
            manager.MountLog += i => logs++;
            Assert.Equal("The mount point is already in use", Assert.Throws<ComplexException>(() => manager.Mount(dir, "", "E:", "", false, null)).Reson);
            Assert.Equal("The source is not found", Assert.Throws<ComplexException>(() => manager.Mount(dir + "/none", "", "G:", "", false, null)).Reson);
            Assert.Throws<ComplexException>(() => manager.ReadLog("E:", 0, 10));
            Assert.Equal(0, logs);
        }

        [Fact]
        public void ForensicStorageLogFormListsTheFilesPutIntoIt()
        {
            string storage = Path.Combine(dir, "case.p2s");
            MountManager.MountLogInfo created = null;
            manager.CreateForensicStorageLog += i => created = i;
            using (var form = new Form())
                manager.Create(form, storage, "F:", "secret", 1 << 20);
            Assert.Equal(MountManager.ObjectType.ForensicStorage, created.objectType);
            Assert.True(manager.CanProvideLog(created.diskId));
            byte[] content = { 1, 2, 3, 4 };
            File.WriteAllBytes(Path.Combine(storage, "a.txt"), content);

            using (var form = new StorageLogForm("F:", manager, "p2c"))
            {
                form.Show();   // Load reads and parses the log
                var lists = form.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(p => p.Controls.OfType<ListView>().Single()).ToArray();
                ListView files = lists[0], log = lists[1];
                Assert.Equal(2, log.Items.Count);
                Assert.Single(files.Items);
                Assert.Equal(new[] { "F:\\a.txt", Md5(content), "4" },
                    new[] { files.Items[0].SubItems[1].Text, files.Items[0].SubItems[3].Text, files.Items[0].SubItems[5].Text });
            }

            manager.Unmount("F:", created.diskId);
            Assert.Equal("Wrong password", Assert.Throws<ComplexException>(() => manager.Mount(storage, "other", "F:", "", false, null)).Reson);
            manager.Mount(storage, "secret", "F:", "", false, null);
            Assert.Contains("F: Storage " + storage, Mounted());
        }

        [Fact]
        public void Md5OfAnImageChangesWhenTheImageChanges()
        {
            string image = Path.Combine(dir, "image.dd");
            File.WriteAllBytes(image, new byte[] { 9, 8, 7 });
            var progress = new List<int>();
            byte[] first = manager.CalculateMD5(image, p => progress.Add(p));
            Assert.Equal(Md5(new byte[] { 9, 8, 7 }), BitConverter.ToString(first).Replace("-", ""));
            Assert.Equal(100, progress.Last());

            File.WriteAllBytes(image, new byte[] { 9, 8, 6 });
            Assert.NotEqual(first, manager.CalculateMD5(image, null));
            Assert.Equal("The image is not found", Assert.Throws<ComplexException>(() => manager.CalculateMD5(image + ".missing", null)).Reson);
        }
    }
}
