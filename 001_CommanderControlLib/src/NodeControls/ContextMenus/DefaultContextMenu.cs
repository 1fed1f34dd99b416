using System;
using System.Windows.Forms;
using CommanderControlLib.Forms;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ContextMenus
{
    /// <summary>
    /// The menu of a node: open it (here or in a new tab), show it as a tree of its own, bookmark
    /// it, and add it to or remove it from the report. With several nodes selected, the
    /// multi-select items bookmark, add or remove the selected nodes. The menus of the node kinds
    /// derive from it and add their own items.
    /// </summary>
    public class DefaultContextMenu : IContextMenu
    {
        protected readonly INode node;
        protected readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
        protected IMultiSelectProvider multiSelectProvider;

        private readonly ToolStripMenuItem miNavigate;
        private readonly ToolStripMenuItem miOpenInNewWindow;
        private readonly ToolStripMenuItem miBranchToNewTree;
        private readonly ToolStripMenuItem miCreateBookmark;
        private readonly ToolStripMenuItem miAddToReport;
        private readonly ToolStripMenuItem miRemoveFromReport;
        private readonly ToolStripMenuItem miMultiCreateBookmark;
        private readonly ToolStripMenuItem miMultiAddToReport;
        private readonly ToolStripMenuItem miMultiRemoveFromReport;

        public DefaultContextMenu(INode node)
        {
            this.node = node;
            miNavigate = CreateItem("DefaultContextMenu.miNavigate", Navigate);
            miOpenInNewWindow = CreateItem("DefaultContextMenu.OpenInNewWindow", OpenInNewWindow);
            miBranchToNewTree = CreateItem("DefaultContextMenu.BranchToNewTree", BranchToNewTree);
            miCreateBookmark = CreateItem("DefaultContextMenu.CreateBookmark", CreateBookmark);
            miAddToReport = CreateItem("DefaultContextMenu.AddToReport", AddToReport);
            miRemoveFromReport = CreateItem("DefaultContextMenu.RemoveFromReport", RemoveFromReport);
            miMultiCreateBookmark = CreateItem("DefaultContextMenu.BookmarkSelectionProcessing", CreateBookmarks);
            miMultiAddToReport = CreateItem("DefaultContextMenu.AddToReport", AddSelectedToReport);
            miMultiRemoveFromReport = CreateItem("DefaultContextMenu.RemoveFromReport", RemoveSelectedFromReport);
            if (node != null)
            {
                contextMenu.Items.AddRange(new ToolStripItem[] { miNavigate, miOpenInNewWindow, miBranchToNewTree, new ToolStripSeparator(), miCreateBookmark, miAddToReport, miRemoveFromReport });
                CheckMenus();
            }
        }

        protected static ToolStripMenuItem CreateItem(string header, EventHandler click)
        {
            return new ToolStripMenuItem(Common.ResourceManager.GetHeader(header), null, click);
        }

        /// <summary>
        /// The control that showed the menu (a grid row or a list item).
        /// </summary>
        public object Owner { get; set; }

        public ContextMenuStrip ContextMenu
        {
            get { return contextMenu; }
        }

        public virtual ToolStripItem[] MultiSelectItems
        {
            get { return new ToolStripItem[] { miMultiCreateBookmark, miMultiAddToReport, miMultiRemoveFromReport }; }
        }

        public IMultiSelectProvider MultiSelectProvider
        {
            set { multiSelectProvider = value; }
        }

        protected INodeCollection SelectedNodes
        {
            get
            {
                if (multiSelectProvider != null && multiSelectProvider.SelectedNodes != null)
                    return multiSelectProvider.SelectedNodes;
                INodeCollection nodes = new INodeCollection();
                if (node != null)
                    nodes.Add(node);
                return nodes;
            }
        }

        /// <summary>
        /// Shows and enables the items that apply to the node and to the selection now.
        /// </summary>
        public virtual void CheckMenus()
        {
            if (node != null)
            {
                bool container = node.IsContainer;
                miNavigate.Visible = container;
                miOpenInNewWindow.Visible = container;
                miBranchToNewTree.Visible = container && node.Category == NodeCategory.Case;
                miAddToReport.Enabled = node.CheckState != NodeCheckState.Checked;
                miRemoveFromReport.Enabled = node.CheckState != NodeCheckState.Unchecked;
            }
            bool any = SelectedNodes.Count > 0;
            miMultiCreateBookmark.Enabled = any;
            miMultiAddToReport.Enabled = any;
            miMultiRemoveFromReport.Enabled = any;
        }

        private void Navigate(object sender, EventArgs e)
        {
            Run(delegate { Common.ExplorerManager.OnOpenURL(node.URL, false); });
        }

        private void OpenInNewWindow(object sender, EventArgs e)
        {
            Run(delegate { Common.ExplorerManager.OnOpenURL(node.URL, true); });
        }

        private void BranchToNewTree(object sender, EventArgs e)
        {
            Run(delegate
            {
                Case activeCase;
                Common.Model.GetActiveCaseThrow(out activeCase);
                int id = activeCase.AddBranchedURL(node.URL, 0);
                Common.ExplorerManager.OnBranchTree(node, id, 0);
            });
        }

        private void CreateBookmark(object sender, EventArgs e)
        {
            Run(delegate { P2CModel.Nodes.Bookmarks.BookmarkFactory.CreateBookmark(node); });
        }

        private void CreateBookmarks(object sender, EventArgs e)
        {
            Run(delegate { P2CModel.Nodes.Bookmarks.BookmarkFactory.CreateMultipleBookmark(SelectedNodes); });
        }

        private void AddToReport(object sender, EventArgs e)
        {
            Run(delegate { node.UpdateChecks(true); });
        }

        private void RemoveFromReport(object sender, EventArgs e)
        {
            Run(delegate { node.UpdateChecks(false); });
        }

        private void AddSelectedToReport(object sender, EventArgs e)
        {
            Run(delegate { foreach (INode n in SelectedNodes) n.UpdateChecks(true); });
        }

        private void RemoveSelectedFromReport(object sender, EventArgs e)
        {
            Run(delegate { foreach (INode n in SelectedNodes) n.UpdateChecks(false); });
        }

        /// <summary>
        /// Runs a menu action; a failure goes to the explorer manager.
        /// </summary>
        protected static void Run(MethodInvoker action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        public virtual void Dispose()
        {
            contextMenu.Dispose();
        }
    }
}
