using System.Windows.Forms;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// The bookmark folders of the active case as a tree, for the bookmark dialogs to pick the
    /// folder a bookmark or folder goes into. The root folder is chosen at first.
    /// </summary>
    internal class BookmarkFolderTree : TreeView
    {
        // Kept apart from SelectedNode, which Mono clears when the dialog closes.
        private INode selected;

        public BookmarkFolderTree()
        {
            HideSelection = false;
            Case activeCase;
            Common.Model.GetActiveCase(out activeCase);
            if (activeCase != null)
            {
                TreeNode root = AddFolder(Nodes, activeCase.RootBookmarkFolderNode);
                root.Expand();
                SelectedNode = root;
                selected = activeCase.RootBookmarkFolderNode;
            }
        }

        /// <summary>The chosen folder node; setting it chooses the tree entry of that folder.</summary>
        public INode SelectedFolder
        {
            get { return selected; }
            set
            {
                TreeNode found = Find(Nodes, value);
                if (found != null)
                {
                    SelectedNode = found;
                    selected = value;
                }
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (e.Node != null)
                selected = (INode)e.Node.Tag;
        }

        private static TreeNode AddFolder(TreeNodeCollection into, BookmarkFolderNode folder)
        {
            TreeNode treeNode = new TreeNode(folder.Name);
            treeNode.Tag = folder;
            into.Add(treeNode);
            // Read returns once the folder's children are loaded.
            folder.Read();
            foreach (INode child in folder.Nodes)
            {
                BookmarkFolderNode childFolder = child as BookmarkFolderNode;
                if (childFolder != null)
                    AddFolder(treeNode.Nodes, childFolder);
            }
            return treeNode;
        }

        private static TreeNode Find(TreeNodeCollection nodes, INode folder)
        {
            foreach (TreeNode treeNode in nodes)
            {
                if (treeNode.Tag == folder)
                    return treeNode;
                TreeNode found = Find(treeNode.Nodes, folder);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
