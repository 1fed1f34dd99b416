using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.ContextMenus;
using P2CModel.Model;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;
using Security.Tests.P2CModel;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class MountPointContextMenuTests
    {
        [Fact]
        public void DeletingAnEvidenceWithYesToBothQuestionsDeletesItsBookmarks()
        {
            Model model = StartedModel.Get();
            model.InitTaskPool(1);
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "ev1");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "letter.txt"), "Dear sir\n");
            MountPointNode mountPoint = FolderEvidence.Mount(model, dir, evidence, "ev1");
            INode root = mountPoint.Nodes[0];
            root.Read();
            model.GetActiveCaseThrow(out Case activeCase);
            activeCase.RootBookmarkFolderNode.AddBookmark("letter.txt", root.Nodes[0].URL, "", "", "Tree Viewer");

            // Each question the menu asks is answered Yes.
            EventHandler yes = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Yes")?.PerformClick();
            };
            Application.Idle += yes;
            try { new MountPointContextMenu(mountPoint).ContextMenu.Items.Cast<ToolStripItem>().Last().PerformClick(); }
            finally { Application.Idle -= yes; }
            Assert.Empty(activeCase.CaseNode.Nodes);
            Assert.Empty(activeCase.Provider.GetAllBookmarks());
            model.ActiveCase = null;
        }
    }
}
