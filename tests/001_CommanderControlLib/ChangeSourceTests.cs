using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.ContextMenus;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using UtilsLib.Generic;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class ChangeSourceTests
    {
        [Fact]
        public void AFolderEvidenceTakesANewFolderAndListsItsFiles()
        {
            Case activeCase = StartedModel.NewActiveCase();
            string dir = Path.GetDirectoryName(activeCase.Path), ev1 = Path.Combine(dir, "ev1"), ev1b = Path.Combine(dir, "ev1b");
            Directory.CreateDirectory(ev1);
            Directory.CreateDirectory(ev1b);
            File.WriteAllText(Path.Combine(ev1, "letter.txt"), "letter");
            File.WriteAllText(Path.Combine(ev1b, "new.txt"), "new");
            var mountPoint = new ObjectRef<MountPointNode>(null);
            var connection = StartedModel.Get().ConnectionManager.LocalConnection;
            // Mounted as the command line mounts a folder.
            activeCase.CaseNode.CreateMountPoint(ev1, "ev1", MountSourceType.Disk, connection.IpAddress, connection.Port, null, mountPoint);

            // A folder dialog is given ev1b; any other dialog is cancelled.
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    var folders = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as FolderBrowserDialog;
                    if (folders != null)
                        folders.SelectedPath = ev1b;
                    f.DialogResult = folders != null ? DialogResult.OK : DialogResult.Cancel;
                }
            };
            Application.Idle += idle;
            try { new MountPointContextMenu(mountPoint.Value).ChangeSource(); }
            finally { Application.Idle -= idle; }

            Assert.Equal(ev1b, mountPoint.Value.Source);
            Assert.Contains("new.txt", Names(mountPoint.Value));
            StartedModel.Get().ActiveCase = null;
        }

        private static List<string> Names(INode parent)
        {
            var names = new List<string>();
            parent.Read();
            foreach (INode child in parent.Nodes)
            {
                names.Add(child.Name);
                names.AddRange(Names(child));
            }
            return names;
        }
    }
}
