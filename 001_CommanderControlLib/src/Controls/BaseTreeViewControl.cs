using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.NodeControls;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.TreeControls;
using GlacialComponents.Controls.GTLTools;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// A control showing model nodes as a tree. It keeps the map from model nodes to their entries,
    /// tells the explorer manager which node the user selects (a container is also opened in the
    /// active document), shows the node's context menu on a right click, and knows whether it is
    /// the active tree of the navigation bar.
    /// </summary>
    public class BaseTreeViewControl : UserControl, ITreeMap, ITreeControl
    {
        protected GTLTreeView treeView;
        private readonly Dictionary<INode, List<BaseTreeNode>> treeMap = new Dictionary<INode, List<BaseTreeNode>>();
        private bool isActiveTree;
        private IContextMenu contextMenu;

        public BaseTreeViewControl()
        {
            treeView = new GTLTreeView(this);
            treeView.Dock = DockStyle.Fill;
            Controls.Add(treeView);
        }

        public GTLTreeView TreeView
        {
            get { return treeView; }
        }

        /// <summary>
        /// The model node of the first selected entry, or null.
        /// </summary>
        public INode SelectedNode
        {
            get
            {
                BaseTreeNode node = treeView.SelectedNodes.Count > 0 ? treeView.SelectedNodes[0] as BaseTreeNode : null;
                return node != null ? node.INode : null;
            }
        }

        public bool IsActiveTree
        {
            get { return isActiveTree; }
        }

        public virtual void Hook()
        {
            treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
            treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
            Common.ExplorerManager.ActiveTreeViewChanged += new ActiveTreeViewChangedDelegate(ExplorerManager_ActiveTreeViewChanged);
        }

        public virtual void Unhook()
        {
            treeView.AfterSelect -= new TreeViewEventHandler(treeView_AfterSelect);
            treeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
            Common.ExplorerManager.ActiveTreeViewChanged -= new ActiveTreeViewChangedDelegate(ExplorerManager_ActiveTreeViewChanged);
        }

        public BaseTreeNode AddRootNode(INode node)
        {
            return AddRootNode(node, false);
        }

        /// <summary>
        /// Adds the entry that the node's factory creates at the top of the tree; null when the
        /// factory gives none.
        /// </summary>
        public virtual BaseTreeNode AddRootNode(INode node, bool withSelect)
        {
            BaseTreeNode treeNode = MainFactory.CreateTreeNode(node);
            if (treeNode == null)
                return null;
            treeView.Nodes.Add(treeNode);
            AddTreeNodeToMap(treeNode);
            if (withSelect)
                treeView.SelectedNode = treeNode;
            return treeNode;
        }

        /// <summary>
        /// Shows the node alone at the top of the tree, expanded.
        /// </summary>
        public virtual void RefillRootNode(INode node)
        {
            ClearNodes();
            BaseTreeNode root = AddRootNode(node, false);
            if (root != null)
                root.Expand();
        }

        protected void ClearNodes()
        {
            foreach (TreeNode node in treeView.Nodes)
            {
                BaseTreeNode baseNode = node as BaseTreeNode;
                if (baseNode != null)
                    baseNode.Release();
            }
            treeView.Nodes.Clear();
            lock (treeMap)
                treeMap.Clear();
        }

        /// <summary>
        /// The tree has one column, the names, which spans the control; it is laid out to the
        /// control's width again.
        /// </summary>
        public void RestoreColumnsWidth()
        {
            treeView.Dock = DockStyle.Fill;
            PerformLayout();
        }

        /// <summary>
        /// The entries of this tree that show the node; null when there are none.
        /// </summary>
        public List<BaseTreeNode> GetTreeNodes(INode node)
        {
            List<BaseTreeNode> treeNodes;
            return GetTreeNodes(node, out treeNodes) ? treeNodes : null;
        }

        #region ITreeMap Members

        public bool AddTreeNodeToMap(BaseTreeNode treeNode)
        {
            lock (treeMap)
            {
                List<BaseTreeNode> list;
                if (!treeMap.TryGetValue(treeNode.INode, out list))
                    treeMap.Add(treeNode.INode, list = new List<BaseTreeNode>());
                if (list.Contains(treeNode))
                    return false;
                list.Add(treeNode);
                return true;
            }
        }

        public void RemoveTreeNodeFromMap(BaseTreeNode treeNode)
        {
            lock (treeMap)
            {
                List<BaseTreeNode> list;
                if (treeMap.TryGetValue(treeNode.INode, out list) && list.Remove(treeNode) && list.Count == 0)
                    treeMap.Remove(treeNode.INode);
            }
        }

        public bool GetTreeNodes(INode node, out List<BaseTreeNode> treeNodes)
        {
            lock (treeMap)
            {
                List<BaseTreeNode> list;
                treeNodes = treeMap.TryGetValue(node, out list) ? new List<BaseTreeNode>(list) : null;
            }
            return treeNodes != null;
        }

        #endregion

        private void ExplorerManager_ActiveTreeViewChanged(ITreeControl treeControl)
        {
            isActiveTree = treeControl == this;
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                BaseTreeNode node = e.Node as BaseTreeNode;
                if (node == null || e.Action == TreeViewAction.Unknown)
                    return;
                Common.ExplorerManager.OnNodeSelected(node.INode);
                if (node.INode.IsContainer)
                    Common.ExplorerManager.OnOpenURL(node.INode.URL, false);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                BaseTreeNode node = e.Node as BaseTreeNode;
                if (e.Button != MouseButtons.Right || node == null || treeView.ContextMenuStrip != null)
                    return;
                if (contextMenu != null)
                    contextMenu.Dispose();
                contextMenu = MainFactory.CreateContextMenu(node.INode);
                if (contextMenu != null && contextMenu.ContextMenu.Items.Count > 0)
                    contextMenu.ContextMenu.Show(treeView, e.Location);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && contextMenu != null)
                contextMenu.Dispose();
            base.Dispose(disposing);
        }
    }
}
