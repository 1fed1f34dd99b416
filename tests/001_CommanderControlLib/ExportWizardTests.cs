using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CommanderControlLib.Wizards.NewWizard.ExportWizard;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using Security.Tests.P2CModel;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class ExportWizardTests
    {
        // The source page is laid out for its own size, not for the base page's as another font scales it.
        [Fact]
        public void TheDestinationFieldKeepsItsHeightOnTheSourcePage()
        {
            var model = StartedModel.Get();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "ev");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "letter.txt"), "secret");
            MountPointNode mountPoint = FolderEvidence.Mount(model, dir, evidence);
            var root = (StorageNode)mountPoint.Nodes[0];

            using (var wizard = new ExportWizard(root, new List<string> { root.URL + "/letter.txt" }))
            {
                wizard.Show();
                Assert.True(wizard.SourcePage.Controls.Find("groupBoxDest", true)[0].Height > 40);
            }
        }

        // The bookmarked export takes the bookmarks of the case's folders and of the folders inside them.
        [Fact]
        public void TheBookmarkedExportTakesTheBookmarksOfASubfolder()
        {
            var model = StartedModel.Get();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), evidence = Path.Combine(dir, "ev");
            Directory.CreateDirectory(evidence);
            File.WriteAllText(Path.Combine(evidence, "letter.txt"), "secret");
            MountPointNode mountPoint = FolderEvidence.Mount(model, dir, evidence);
            var root = (StorageNode)mountPoint.Nodes[0];
            model.GetActiveCaseThrow(out Case activeCase);
            activeCase.RootBookmarkFolderNode.AddBookmarkFolder("letters");
            var folder = (BookmarkFolderNode)activeCase.RootBookmarkFolderNode.Nodes[0];
            folder.AddBookmark("letter.txt", root.URL + "/letter.txt", "", "", "Tree Viewer");

            using (var wizard = new ExportWizard(mountPoint, mountPoint.Nodes, null, root.Connection))
            {
                ((CheckBox)wizard.SourcePage.Controls.Find("checkBoxExportBookmarked", true)[0]).Checked = true;
                wizard.SourcePage.FillData();
                Assert.Single(wizard.TasksToExport);
            }
            model.ActiveCase = null;
        }
    }
}
