using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.NodesLogic;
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

        [Fact]
        public void AFolderDroppedOntoItsGrandchildStaysWhereItWas()
        {
            Case activeCase = StartedModel.NewActiveCase();
            BookmarkFolderNode root = activeCase.RootBookmarkFolderNode;
            root.AddBookmarkFolder("A");
            ((BookmarkFolderNode)root.Nodes[0]).AddBookmarkFolder("B");
            ((BookmarkFolderNode)root.Nodes[0].Nodes[0]).AddBookmarkFolder("C");
            using (var form = new Form())
            using (var panel = new BookmarksTreeViewControl())
            {
                form.Controls.Add(panel);
                form.Show();
                panel.ActiveCaseChanged(activeCase);
                // Each level is read on a worker thread; the first entry of a level is opened once it shows.
                TreeNode Open(TreeNodeCollection nodes)
                {
                    Stopwatch watch = Stopwatch.StartNew();
                    while (!(nodes.Count > 0 && nodes[0] is BaseTreeNode) && watch.ElapsedMilliseconds < 10000)
                        Application.DoEvents();
                    nodes[0].Expand();
                    return nodes[0];
                }
                TreeView tree = panel.TreeView;
                TreeNode nodeA = Open(Open(tree.Nodes).Nodes), nodeC = Open(Open(nodeA.Nodes).Nodes);

                // A is dragged onto C, its grandchild.
                tree.SelectedNode = nodeA;
                Point drop = tree.PointToScreen(nodeC.Bounds.Location + new Size(2, 2));
                typeof(BookmarksTreeViewControl).GetMethod("treeView_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel,
                    new object[] { tree, new DragEventArgs(null, 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move) });

                INode folderA = Assert.Single(root.Nodes);
                Assert.Equal("A", folderA.Name);
                Assert.Equal("B", ((BaseTreeNode)nodeC).INode.Parent.Name);
            }
            StartedModel.Get().ActiveCase = null;
        }
    }
}
