using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraviDex.Forms;
using mm.GUI;
using mm.GUI.Views;
using Xunit;
using Disk = mm.GUI.MountControler.DiskColection.Disk;

namespace Security.Tests.BraviDex
{
    /// <summary>The mount table of the native stand-in is one for the process: run alone.</summary>
    [CollectionDefinition("Mount table", DisableParallelization = true)]
    public class MountTableCollection { }

    [Collection("Mount table")]
    public class MountStorageFormTests
    {
        [Fact]
        public void TheFormOpensTheDiskViewListingAFolderMountedThroughTheMountManager()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var manager = new MountManager("P2CNative", null, true, RegisterType.Full);
            try
            {
                manager.Mount(dir, "", "K:", "", false, null);
                using (var form = new MountStorageForm())
                {
                    form.Show();   // Load opens the mounted disk view
                    var view = form.GetOpenView<LogicalDiskView>("LogicalDiskView", false);
                    Assert.NotNull(view);
                    Func<Disk[]> disks = () => view.ListDisk.Rows.Select(r => r.Tag).OfType<Disk>().ToArray();
                    for (var end = DateTime.Now.AddSeconds(10); DateTime.Now < end && !disks().Any(d => d.sourceType == SourceType.Plugin);)
                        Application.DoEvents();
                    Disk k = disks().Single(d => d.sourceType == SourceType.Plugin);
                    Assert.Equal("K:", k.mountPoint);
                    Assert.Equal(dir, k.desc);
                }
            }
            finally
            {
                manager.UnmountAlAnyway();
                manager.Dispose();
                MountManagerLoader.Dispose();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TheLoaderCountsADiskMountedBeforeItStarted()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var manager = new MountManager("P2CNative", null, true, RegisterType.Full);
            try
            {
                manager.Mount(dir, "", "K:", "", false, null);
                using (var form = new MountStorageForm())
                    Assert.Equal(1, new MountManagerLoader(form, true).MountedDiskCount);   // its first refresh counts it
            }
            finally
            {
                manager.UnmountAlAnyway();
                manager.Dispose();
                MountManagerLoader.Dispose();
                Directory.Delete(dir, true);
            }
        }
    }
}
