using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dorlafen.Interfaces;
using GlacialComponents.Controls.GlacialTreeList;
using GlacialComponents.Controls.GTLTools;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.TreeControls
{
    /// <summary>
    /// A tree entry for a model node: its name, icon, colour and check state. A container shows a
    /// placeholder child until it expands; then its children are read and each gets the entry that
    /// its factory creates (none when the factory gives null). Later updates of the node refill an
    /// expanded entry, a child added to the node is shown at once, and a disposed node takes its
    /// entry out of the tree.
    /// </summary>
    public class BaseTreeNode : GTLTreeNode
    {
        private readonly INode node;
        private readonly IGuiFactory factory;
        private bool filled;

        public BaseTreeNode(INode node, IGuiFactory factory)
        {
            this.node = node;
            this.factory = factory;
            UpdateText();
            UpdateIcon(node);
            ForeColor = node.Color;
            CheckState = (CheckState)node.CheckState;
            if (node.IsContainer)
                Nodes.Add(new TreeNode());
            Hook();
        }

        public INode INode
        {
            get { return node; }
        }

        public IGuiFactory Factory
        {
            get { return factory; }
        }

        protected GTLTreeView GTLTreeView
        {
            get { return TreeView as GTLTreeView; }
        }

        /// <summary>
        /// Whether the child entries have been made from the model node's children.
        /// </summary>
        protected bool Filled
        {
            get { return filled; }
        }

        public virtual void UpdateText()
        {
            Text = node.Name;
        }

        /// <summary>
        /// Called before the entry expands: the children are shown at once when they are read,
        /// otherwise reading starts and the Update that ends it fills the entry.
        /// </summary>
        public virtual void OnExpanding()
        {
            if (filled)
                return;
            if (node.NodesReaded)
                NodeRefill(node);
            else if (!node.IsReading)
                node.StartRead();
        }

        /// <summary>
        /// Replaces the child entries with entries for the children of the given node.
        /// </summary>
        public virtual void NodeRefill(INode parent)
        {
            GTLTreeView tree = GTLTreeView;
            if (tree != null) tree.BeginUpdate();
            try
            {
                RemoveChildren();
                lock (parent.Nodes)
                {
                    foreach (INode child in parent.Nodes)
                    {
                        BaseTreeNode childNode = MainFactory.CreateTreeNode(child);
                        if (childNode == null)
                            continue;
                        Nodes.Add(childNode);
                        if (tree != null && tree.TreeMap != null)
                            tree.TreeMap.AddTreeNodeToMap(childNode);
                    }
                }
                filled = true;
            }
            finally
            {
                if (tree != null) tree.EndUpdate();
            }
        }

        private void RemoveChildren()
        {
            foreach (TreeNode child in Nodes)
            {
                BaseTreeNode baseChild = child as BaseTreeNode;
                if (baseChild != null)
                    baseChild.Release();
            }
            Nodes.Clear();
        }

        /// <summary>
        /// Detaches this entry and its children from their model nodes and from the tree's map.
        /// </summary>
        public virtual void Release()
        {
            Unhook();
            GTLTreeView tree = GTLTreeView;
            if (tree != null && tree.TreeMap != null)
                tree.TreeMap.RemoveTreeNodeFromMap(this);
            foreach (TreeNode child in Nodes)
            {
                BaseTreeNode baseChild = child as BaseTreeNode;
                if (baseChild != null)
                    baseChild.Release();
            }
        }

        protected virtual void Hook()
        {
            node.Update += new ICallUpdatableFlagDelegate(node_Update);
            node.Insert += new ICallInsertRemoveDelegate(node_Insert);
            node.Disposed += new ICallDisposableDelegate(node_Disposed);
            node.UpdateIcon += new INodeDelegate(node_UpdateIcon);
            node.UpdateColor += new INodeDelegate(node_UpdateColor);
            node.CheckChange += new CheckChangedDelegate(node_CheckChange);
        }

        protected virtual void Unhook()
        {
            node.Update -= new ICallUpdatableFlagDelegate(node_Update);
            node.Insert -= new ICallInsertRemoveDelegate(node_Insert);
            node.Disposed -= new ICallDisposableDelegate(node_Disposed);
            node.UpdateIcon -= new INodeDelegate(node_UpdateIcon);
            node.UpdateColor -= new INodeDelegate(node_UpdateColor);
            node.CheckChange -= new CheckChangedDelegate(node_CheckChange);
        }

        /// <summary>
        /// Runs the action on the tree's thread, posted from another thread as list entries do, so a model
        /// thread holding a lock never waits for the UI thread; does nothing while the entry is not in a shown tree.
        /// </summary>
        protected void InvokeOnTree(MethodInvoker action)
        {
            TreeView tree = TreeView;
            if (tree == null || !tree.IsHandleCreated)
                return;
            if (tree.InvokeRequired)
                tree.BeginInvoke(action);
            else
                action();
        }

        private void UpdateIcon(INode n)
        {
            ImageIndex = SelectedImageIndex = Common.ImageKeeper.GetIconIndex(n.IconName);
        }

        private void node_Update(ICallUpdatable sender, bool supress, bool waitForAll)
        {
            InvokeOnTree(delegate
            {
                try
                {
                    UpdateText();
                    if (IsExpanded || filled)
                        NodeRefill(node);
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            });
        }

        /// <summary>
        /// A filled entry shows a child added to its node at once; a child it already shows keeps
        /// its entry.
        /// </summary>
        private void node_Insert(ICallInsertRemove child)
        {
            InvokeOnTree(delegate
            {
                try
                {
                    List<BaseTreeNode> shown;
                    if (filled && !GTLTreeView.TreeMap.GetTreeNodes((INode)child, out shown))
                        NodeRefill(node);
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            });
        }

        private void node_Disposed(ICallDisposable sender)
        {
            Unhook();
            InvokeOnTree(delegate
            {
                Release();
                Remove();
            });
        }

        private void node_UpdateIcon(INode n)
        {
            InvokeOnTree(delegate { UpdateIcon(n); });
        }

        private void node_UpdateColor(INode n)
        {
            InvokeOnTree(delegate { ForeColor = n.Color; });
        }

        private void node_CheckChange(NodeCheckState state)
        {
            InvokeOnTree(delegate { CheckState = (CheckState)state; });
        }
    }
}
