/*
 * A dockable panel that shows the active case's bookmark folder tree and lets the user rearrange
 * it by drag and drop. When the active case changes, the tree is cleared, handlers are attached to
 * the case's root bookmark folder, and a re-read is started. The update handler rebuilds the whole
 * tree on the UI thread from the root folder, and the remove handler deletes the matching tree
 * nodes. The isDragging flag ties the mouse handlers together: mouse down arms it, mouse move
 * starts a drag whose effect depends on it, and the drop handler reparents the first selected node
 * through the model and then clears it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using dorlafen.Interfaces;
using CommanderControlLib.NodeControls.TreeControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using Elegant.Grid;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.NodesLogic;
using CommanderControlLib.Forms;

namespace CommanderControlLib.Controls
{
    public class BookmarksTreeViewControl : BaseTreeViewControl, IDockPanel
    {
        /// <summary>
        /// Set on mouse down when the press lands on a tree node and the case root holds a folder,
        /// and cleared on mouse up and after every drop; mouse move reads it to choose between a
        /// Move drag and a None drag.
        /// </summary>
        bool isDragging = false;
        /// <summary>
        /// Root folder of the active case, stored each time the tree is rebuilt.
        /// </summary>
        INode rootNode;

        /// <summary>
        /// Icon exposed through IDockPanel.Image, loaded once per instance.
        /// </summary>
        Image image = Common.ImageKeeper.GetImage("Viewers.bookmarkViewer.png");
        public BookmarksTreeViewControl()
        {
            this.Text = Common.ResourceManager.GetHeader("Bookmarks.Title");
            this.Dock = DockStyle.Fill;

            // Without AllowDrop the tree raises no DragOver or DragDrop events, so none of the
            // drag handlers below would run.
            treeView.AllowDrop = true;
            treeView.MouseMove += new MouseEventHandler(treeView_MouseMove);
            treeView.DragOver += new DragEventHandler(treeView_DragOver);
            treeView.DragDrop += new DragEventHandler(treeView_DragDrop);
            treeView.MouseDown += new MouseEventHandler(treeView_MouseDown);
            treeView.MouseUp += new MouseEventHandler(treeView_MouseUp);
            treeView.MultiSelect = true;
            treeView.HideCountersColumns();

            Common.SetCommonFormOptions(this);
        }

        void treeView_MouseUp(object sender, MouseEventArgs e)
        {
            isDragging = false;
        }

        /// <summary>
        /// Only the first top-level child that is a folder matters, and the loop breaks there;
        /// dragging is armed only if such a folder exists and the pressed point holds a
        /// BaseTreeNode, so a root holding only bookmarks never arms it.
        /// </summary>
        void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Case c = null;
                P2CModel.Model.Model.MainModel.GetActiveCase(out c);
                if (c != null)
                {
                    foreach (INode node in c.RootBookmarkFolderNode.Nodes)
                    {
                        if (node is BookmarkFolderNode)
                        {
                            if (treeView.GetNodeAt(e.X, e.Y) is BaseTreeNode)
                            {
                                isDragging = true;
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                Common.Model.OnProcessException(ee);
            }
        }

        void treeView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // DragEventArgs carries screen coordinates, which must be converted to tree client
                // coordinates before hit-testing; despite its name, the node found here is the
                // drop target.
                int x = treeView.PointToClient(new Point(e.X, e.Y)).X;
                int y = treeView.PointToClient(new Point(e.X, e.Y)).Y;
                BaseTreeNode sourceNode = (BaseTreeNode)(object)treeView.GetNodeAt(x, y);

                // The moved item is always the first selected node, even when several nodes are
                // selected.
                BaseTreeNode mySelectedNode = treeView.SelectedNodes[0] as BaseTreeNode;


                // The cast assumes the dragged node's parent is a folder; if it is not, the
                // InvalidCastException goes to the catch block and nothing moves.
                BookmarkFolderNode sourceParentNode = (BookmarkFolderNode)mySelectedNode.INode.Parent;
                BookmarkFolderNode targetNode = null;
                // A drop on empty space targets the case's root folder, a drop on a folder targets
                // that folder, and a drop on a bookmark leaves the target null, so nothing moves
                // but the tree is still refreshed.
                if (sourceNode == null)
                {
                    Case _case;
                    Common.Model.GetActiveCaseThrow(out _case);
                    targetNode = _case.RootBookmarkFolderNode;
                }
                else
                {
                    if (sourceNode.INode is BookmarkFolderNode)
                    {
                        targetNode = (BookmarkFolderNode)sourceNode.INode;
                    }
                }


                if (targetNode != null)
                {
                    if (mySelectedNode.INode is BookmarkNode)
                    {
                        BookmarkNode bmn = (BookmarkNode)mySelectedNode.INode;
                        // The record is rewritten with the target folder id before any move;
                        // MoveNode runs only when the target path differs from the current
                        // parent's path, so a drop into the same folder only rewrites unchanged
                        // fields.
                        bmn.UpdateBookmark(targetNode.Id, bmn.Name, bmn.URL, bmn.Description, bmn.Source);
                        if (targetNode.Path != sourceParentNode.Path)
                            targetNode.MoveNode(bmn, sourceParentNode);
                    }
                    else
                    {
                        BookmarkFolderNode bmf = (BookmarkFolderNode)mySelectedNode.INode;

                        // A folder is never moved into itself or into any of its descendants.
                        bool insideSelf = false;
                        // Walks up from the target through its parents; when dragging folder A
                        // onto A/B/C the walk visits C, then B, then A, finds A, and the move is
                        // refused.
                        for (INode p = targetNode; p != null; p = p.Parent)
                            if (p == bmf)
                                insideSelf = true;
                        // Both tests must pass before the folder record is rewritten and moved.
                        if (targetNode != bmf)
                            if (!insideSelf)
                            {
                                bmf.UpdateBookmarkFolder(targetNode.Id, bmf.Name);
                                if (targetNode.Path != sourceParentNode.Path)
                                    targetNode.MoveNode(bmf, sourceParentNode);
                            }
                    }
                }
                treeView.Refresh();
            }
            catch (Exception ee)
            {
                Common.Model.OnProcessException(ee);
            }
            finally
            {
                // Runs after success and after failure alike, so the next mouse move never reuses
                // a stale armed state.
                isDragging = false;
            }

        }

        /// <summary>
        /// Every drag over the tree reports Move whatever the payload or position; whether anything
        /// actually moves is decided only in the drop handler.
        /// </summary>
        void treeView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Each move with the left button held and a selection present calls DoDragDrop on the
        /// control, which blocks until the drag ends; when dragging is not armed the drag permits
        /// no effect, so a drop cannot be accepted.
        /// </summary>
        void treeView_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (treeView.SelectedNodes.Count > 0))
            {
                if (isDragging)
                {
                    DoDragDrop(treeView.SelectedNodes[0], DragDropEffects.Move);
                }
                else
                {
                    DoDragDrop(treeView.SelectedNodes[0], DragDropEffects.None);
                }
            }
        }

        /// <summary>
        /// The tree and context menu are cleared first, so a null case leaves an empty panel; for a
        /// real case the handlers are attached before the re-read starts, and the tree itself is
        /// built later by the update handler.
        /// </summary>
        public void ActiveCaseChanged(Case _case)
        {
            try
            {
                this.treeView.Nodes.Clear();
                this.treeView.ContextMenuStrip = null;

                if (_case != null)
                {
                    _case.RootBookmarkFolderNode.Update += new ICallUpdatableFlagDelegate(RootBookmarkFolderNode_Update);
                    _case.RootBookmarkFolderNode.Disposed += new ICallDisposableDelegate(RootBookmarkFolderNode_Disposed);
                    _case.RootBookmarkFolderNode.Remove += new ICallInsertRemoveDelegate(RootBookmarkFolderNode_Remove);
                    _case.RootBookmarkFolderNode.BeginReRead();
                }

                 RestoreColumnsWidth();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Detaches all three handlers from the disposed folder; removing through a new delegate
        /// instance works because delegates compare equal when their target and method match.
        /// </summary>
        void RootBookmarkFolderNode_Disposed(ICallDisposable node)
        {
            ((INode)node).Update -= new ICallUpdatableFlagDelegate(RootBookmarkFolderNode_Update);
            node.Disposed -= new ICallDisposableDelegate(RootBookmarkFolderNode_Disposed);
            ((INode)node).Remove -= new ICallInsertRemoveDelegate(RootBookmarkFolderNode_Remove);
        }
        /// <summary>
        /// Updates may arrive on a worker thread, so Invoke marshals them onto the UI thread
        /// synchronously; the supress and waitForAll arguments are not used.
        /// </summary>
        void RootBookmarkFolderNode_Update(ICallUpdatable node, bool supress, bool waitForAll)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new INodeDelegate(Inv_RootBookmarkFolderNode_Update),
                    new object[] { node });
            }
            else
                Inv_RootBookmarkFolderNode_Update(node as INode);
        }

        /// <summary>
        /// Rebuilds the entire tree from the active case's root folder rather than from the node
        /// passed in, which only serves as the lock on its child collection; with no active case
        /// the tree stays empty, and otherwise its first top-level node is expanded.
        /// </summary>
        void Inv_RootBookmarkFolderNode_Update(INode node)
        {
            try
            {
                lock (this.treeView)
                {
                    this.treeView.Nodes.Clear();

                    lock (node.Nodes)
                    {
                        Case _case = null;
                        P2CModel.Model.Model.MainModel.GetActiveCase(out _case);

                        if (_case != null)
                        {
                            rootNode = _case.RootBookmarkFolderNode;

                            AddRootNode(rootNode);
                            treeView.Nodes[0].Expand();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// The dialog opens with the root folder preselected and the user may choose another; on OK
        /// the chosen node is cast to a folder and the new folder is created inside it, while no
        /// active case means nothing happens.
        /// </summary>
        private void AddBookmarkFolder(object sender, EventArgs e)
        {
            try
            {
                Case _case = null;
                Common.Model.GetActiveCase(out _case);
                if (_case != null)
                {
                    AddBookmarkFolderForm frm = new AddBookmarkFolderForm();
                    frm.FolderName = Common.ResourceManager.GetHeader("Bookmarks.NewFolderName");
                    frm.SelectedNode = _case.RootBookmarkFolderNode;

                    if (frm.ShowDialog(this.Parent) == DialogResult.OK)
                    {
                        BookmarkFolderNode selectedFolderNode = (BookmarkFolderNode)frm.SelectedNode;
                        selectedFolderNode.AddBookmarkFolder(frm.FolderName);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
        /// <summary>
        /// Same flow as adding a folder, with a default name and a default source text filled into
        /// the dialog; the chosen folder receives the bookmark along with the URL, description and
        /// data entered.
        /// </summary>
        private void AddBookmark(object sender, EventArgs e)
        {
            try
            {
                Case _case = null;
                Common.Model.GetActiveCase(out _case);
                if (_case != null)
                {
                    AddBookmarkForm frm = new AddBookmarkForm();
                    frm.BookmarkName = Common.ResourceManager.GetHeader("Bookmarks.NewBookmarkName");
                    frm.Source = Common.ResourceManager.GetHeader("Bookmark.SourceTreeView");
                    frm.SelectedNode = _case.RootBookmarkFolderNode;

                    if (frm.ShowDialog(this.ParentForm) == DialogResult.OK)
                    {
                        BookmarkFolderNode selectedFolderNode = (BookmarkFolderNode)frm.SelectedNode;
                        selectedFolderNode.AddBookmark(frm.BookmarkName, frm.URL, frm.Description, frm.Data, frm.Source);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one catches no exceptions; because of the short-circuit
        /// the confirmation appears only when the root has children, so an empty root does nothing.
        /// </summary>
        public void DeleteAllBookmarks(object sender, EventArgs e)
        {
            Case _case;
            Common.Model.GetActiveCaseThrow(out _case);
            if (_case.RootBookmarkFolderNode.Nodes.Count > 0 &&
                MessageBox.Show(Common.ResourceManager.GetMessage("DeleteAllBookmarks"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                _case.RootBookmarkFolderNode.DeleteChilds(true);
        }

        /// <summary>
        /// Invoke runs whenever the handle exists, even on the UI thread itself, where it executes
        /// directly; before the handle exists the removal is ignored.
        /// </summary>
        void RootBookmarkFolderNode_Remove(ICallInsertRemove node)
        {
            if (this.IsHandleCreated)
            {
                this.Invoke(new INodeDelegate(Inv_RootBookmarkFolderNode_Remove),
                    new object[] { (INode)node });
            }
        }
        /// <summary>
        /// GetTreeNodes may return null; iterating a copy keeps removals from disturbing the
        /// enumeration, and only nodes still attached to this panel's tree are removed.
        /// </summary>
        void Inv_RootBookmarkFolderNode_Remove(INode node)
        {
            try
            {
                List<BaseTreeNode> treeNodes = GetTreeNodes(node);
                if (treeNodes != null)
                {
                    foreach (BaseTreeNode treeNode in treeNodes.ToArray())
                    {
                        if (treeNode.TreeView==treeView)
                        {
                            treeNode.Remove();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }


        /// <summary>
        /// Reports focus gained to the explorer manager after the base processing.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.BookmarkControl, true, null);
        }
        /// <summary>
        /// Reports focus lost to the explorer manager after the base processing.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.BookmarkControl, false, null);
        }

        #region IDockPanel Members
        /// <summary>
        /// Constant identifier returned unchanged for every instance of the panel.
        /// </summary>
        public string PanelId
        {
            get { return "19e94b68-a97f-4dfd-bd23-d779b74a713e"; }
        }
        public Image Image
        {
            get { return image; }
        }
        public string Caption
        {
            get { return Text; }
        }
        /// <summary>
        /// No separate image is provided for the unavailable state.
        /// </summary>
        public Image NotAvailableImage
        {
            get
            {
                return null;
            }
        }
        #endregion
    }
}
