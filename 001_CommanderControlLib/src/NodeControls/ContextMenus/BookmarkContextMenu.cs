using System;
using System.Windows.Forms;
using CommanderControlLib.Forms;
using P2CModel.Nodes;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ContextMenus
{
    /// <summary>
    /// The menu of a bookmark or a bookmark folder: open the bookmarked item, add a folder (on a
    /// folder), edit the bookmark (or rename the folder), possibly moving it to another folder, or delete it.
    /// </summary>
    public class BookmarkContextMenu : DefaultContextMenu
    {
        public BookmarkContextMenu(INode node)
            : base(node)
        {
            contextMenu.Items.Add(new ToolStripSeparator());
            if (node is BookmarkFolderNode)
                contextMenu.Items.Add(CreateItem("Ribbon.Button.AddFolder", delegate(object s, EventArgs e) { Run(AddFolder); }));
            contextMenu.Items.Add(CreateItem("Ribbon.Button.EditBookmark", delegate(object s, EventArgs e) { Run(delegate { EditBookmark(s, e); }); }));
            contextMenu.Items.Add(CreateItem("Ribbon.Button.RemoveBookmark", delegate(object s, EventArgs e) { Run(delegate { DeleteBookmark(s, e); }); }));
        }

        /// <summary>
        /// Adds a folder, by default in this one, with the name and parent the user gives.
        /// </summary>
        private void AddFolder()
        {
            using (AddBookmarkFolderForm form = new AddBookmarkFolderForm())
            {
                form.FolderName = Common.ResourceManager.GetHeader("Bookmarks.NewFolderName");
                form.SelectedNode = node;
                if (form.ShowDialog() == DialogResult.OK)
                    ((BookmarkFolderNode)form.SelectedNode).AddBookmarkFolder(form.FolderName);
            }
        }

        public void EditBookmark(object sender, EventArgs e)
        {
            BookmarkNode bookmark = node as BookmarkNode;
            if (bookmark != null)
            {
                BookmarkFolderNode oldFolder = (BookmarkFolderNode)bookmark.Parent;
                using (AddBookmarkForm form = new AddBookmarkForm())
                {
                    form.BookmarkName = bookmark.Name;
                    form.URL = bookmark.URL;
                    form.Description = bookmark.Description;
                    form.Data = bookmark.Data;
                    form.Source = bookmark.Source;
                    form.SelectedNode = oldFolder;
                    if (form.ShowDialog() != DialogResult.OK)
                        return;
                    BookmarkFolderNode folder = (BookmarkFolderNode)form.SelectedNode;
                    bookmark.UpdateBookmark(folder.Id, form.BookmarkName, form.URL, form.Description, form.Source);
                    if (folder.Path != oldFolder.Path)
                        folder.MoveNode(bookmark, oldFolder);
                }
                return;
            }
            BookmarkFolderNode bookmarkFolder = node as BookmarkFolderNode;
            BookmarkFolderNode parent = bookmarkFolder != null ? bookmarkFolder.Parent as BookmarkFolderNode : null;
            if (parent == null)
                return;
            using (AddBookmarkFolderForm form = new AddBookmarkFolderForm())
            {
                form.FolderName = bookmarkFolder.Name;
                form.SelectedNode = parent;
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                BookmarkFolderNode target = (BookmarkFolderNode)form.SelectedNode;
                if (target == bookmarkFolder || target.Parent == bookmarkFolder)
                    target = parent;
                bookmarkFolder.UpdateBookmarkFolder(target.Id, form.FolderName);
                if (target.Path != parent.Path)
                    target.MoveNode(bookmarkFolder, parent);
            }
        }

        public void DeleteBookmark(object sender, EventArgs e)
        {
            if (node == null || !(node is BookmarkNode || node.Parent is BookmarkFolderNode))
                return;
            if (MessageBox.Show(string.Format("{0}: {1}?", Common.ResourceManager.GetHeader("Ribbon.Button.RemoveBookmark"), node.Name),
                    Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            if (node is BookmarkNode)
                ((BookmarkNode)node).DeleteSelf();
            else
                ((BookmarkFolderNode)node).DeleteSelf();
        }
    }
}
