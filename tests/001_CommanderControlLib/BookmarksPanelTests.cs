using System.Diagnostics;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using P2CModel.Model;
using P2CModel.Nodes;
using Xunit;

namespace Security.Tests.CommanderControlLib
{
    public class BookmarksPanelTests
    {
        [Fact]
        public void ABookmarkAddedOrRenamedShowsInTheBookmarksPanelAtOnce()
        {
            Case activeCase = StartedModel.NewActiveCase();
            using (var panel = new BookmarksTreeViewControl())
            {
                panel.CreateControl();
                panel.ActiveCaseChanged(activeCase);
                // The root folder is read on a worker thread; its Update fills the panel on this one.
                Stopwatch watch = Stopwatch.StartNew();
                while (panel.TreeView.Nodes.Count == 0 && watch.ElapsedMilliseconds < 10000)
                    Application.DoEvents();

                activeCase.RootBookmarkFolderNode.AddBookmark("letter.txt", "p2c://c1/ev/letter.txt", "the letter", "", "Tree Viewer");
                Assert.Equal("letter.txt", ((TreeNode)Assert.Single(panel.TreeView.Nodes[0].Nodes)).Text);

                // An edited bookmark shows its new name.
                var bookmark = (BookmarkNode)activeCase.RootBookmarkFolderNode.Nodes[0];
                bookmark.UpdateBookmark(activeCase.RootBookmarkFolderNode.Id, "key letter", bookmark.URL, bookmark.Description, bookmark.Source);
                Assert.Equal("key letter", ((TreeNode)Assert.Single(panel.TreeView.Nodes[0].Nodes)).Text);
            }
            StartedModel.Get().ActiveCase = null;
        }
    }
}
