/*
 * A tree view holding one branch, known by an id, whose node URLs the active case records. The
 * node given at construction is kept as the anchor, with a handler on its Disposed event. A
 * context menu either closes the whole branch or removes a selected top-level node. Removing the
 * anchor moves the anchor to the first remaining node, except when the anchor is the last node;
 * then the user is asked to close the branch instead. Changes reach the active case through
 * ActiveCaseInterlockedAccess and are skipped when there is no case.
 */
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.Model;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CommanderControlLib.Controls
{
    public class BranchedTreeViewControl : BaseTreeViewControl
    {
        /// <summary>
        /// Branch id passed to the case when URLs are removed.
        /// </summary>
        private int id;
        public int ID
        {
            get { return id; }
        }

        /// <summary>
        /// Anchor node; its Disposed handler moves with it when it is replaced.
        /// </summary>
        P2CModel.NodesLogic.INode node  ;
        ContextMenuStrip contextMenu = new ContextMenuStrip();

        ToolStripMenuItem menuItemCloseBranch            ;        
        ToolStripMenuItem menuItemRemoveNodeFromBranch   ;        


        public BranchedTreeViewControl(P2CModel.NodesLogic.INode node, int id)
        {
            this.node = node;
            this.id = id;   
            this.node.Disposed += new dorlafen.Interfaces.ICallDisposableDelegate(node_Disposed);

            menuItemCloseBranch = new ToolStripMenuItem(Common.ResourceManager.GetHeader("BranchedTreeViewControl.CloseBranch"), Common.ImageKeeper.GetImage("closebranch"), new EventHandler(CloseBranch));
            menuItemRemoveNodeFromBranch = new ToolStripMenuItem(Common.ResourceManager.GetHeader("BranchedTreeViewControl.RemoveNodeFromBranch"), Common.ImageKeeper.GetImage("deleted"), new EventHandler(RemoveNodeFromBranch_Clicked));
            
            contextMenu.Items.Add(menuItemCloseBranch);
            contextMenu.Items.Add(menuItemRemoveNodeFromBranch);

            contextMenu.Opening += new CancelEventHandler(contextMenu_Opening);

            this.treeView.ContextMenuStrip = contextMenu;
            
            Common.SetCommonFormOptions(this);
        }
        
        /// <summary>
        /// Only unsubscribes; the control keeps its reference to the node.
        /// </summary>
        void node_Disposed(dorlafen.Interfaces.ICallDisposable node)
        {
            this.node.Disposed -= new dorlafen.Interfaces.ICallDisposableDelegate(node_Disposed);
        }

        /// <summary>
        /// The remove item is shown only when a top-level node is selected; close branch is always
        /// shown.
        /// </summary>
        void contextMenu_Opening(object sender, EventArgs e)
        {
            try
            {
                if (SelectedNode == null)
                {
                    menuItemRemoveNodeFromBranch.Visible = false;
                }
                else if (((BaseTreeNode)TreeView.SelectedNodes[0]).ParentNode != null)
                {
                    menuItemRemoveNodeFromBranch.Visible = false;
                }
                else
                {
                    menuItemRemoveNodeFromBranch.Visible = true;
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        void RemoveNodeFromBranch_Clicked(object sender, EventArgs e)
        {
            try
            {
                BaseTreeNode removableTreeNode = TreeView.SelectedNodes[0] as BaseTreeNode;

                // Removing the anchor when it is the only top-level node would leave nothing to
                // re-anchor to, so the whole branch is closed after the user confirms.
                if (removableTreeNode.INode == this.node && this.treeView.Nodes.Count == 1)
                {
                    if (System.Windows.Forms.MessageBox.Show(Common.ResourceManager.GetMessage("RemoveNodeFromBranch"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        CloseBranch(this, null);
                    }
                }
                else
                {
                    RemoveNodeFromBranch(removableTreeNode);
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// When the anchor is removed, at least one top-level node remains, because the caller
        /// sends the last-node case to CloseBranch; Nodes[0] then becomes the new anchor.
        /// </summary>
        void RemoveNodeFromBranch(BaseTreeNode removableTreeNode)
        {
            this.treeView.Nodes.Remove(removableTreeNode);  

            if (removableTreeNode.INode == this.node)
            {
                this.node.Disposed -= new dorlafen.Interfaces.ICallDisposableDelegate(node_Disposed);
                BaseTreeNode newTN = this.treeView.Nodes[0] as BaseTreeNode;
                this.node = newTN.INode;
                this.node.Disposed += new dorlafen.Interfaces.ICallDisposableDelegate(node_Disposed);
            }

            // Only the removed node's URL is dropped from this branch's record.
            Common.Model.ActiveCaseInterlockedAccess(delegate(Case _case)
            {
                if (_case != null) { _case.RemoveBranchedURL(removableTreeNode.INode.URL, this.id); }
            });
        }

        /// <summary>
        /// Unsubscribes from the anchor and asks the case to drop every URL of this branch id; the
        /// tree itself is not changed here.
        /// </summary>
        void CloseBranch(object sender, EventArgs e)
        {
            try
            {                
                this.node.Disposed -= new dorlafen.Interfaces.ICallDisposableDelegate(node_Disposed);

                Common.Model.ActiveCaseInterlockedAccess(delegate(Case _case)
                {
                    if (_case != null) { _case.RemoveBranchedURLById(this.id); }
                });
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Collects top-level nodes whose node type includes "NEMX"; returns null, not an empty
        /// collection, when none match, so callers must check for null.
        /// </summary>
        public P2CModel.NodesLogic.INodeCollection GetRootEmailNodes()
        {
            P2CModel.NodesLogic.INodeCollection col = new P2CModel.NodesLogic.INodeCollection();

            foreach (CommanderControlLib.NodeControls.TreeControls.BaseTreeNode tn in this.treeView.Nodes)
            {
                if (P2CModel.NodesLogic.NodeTypeAttribute.ContainsNodeType(tn.INode, "NEMX"))
                {
                    col.Add(tn.INode);
                }
            }

            return (col.Count == 0) ? null : col;
        }

        /// <summary>
        /// Sends exceptions from the base mouse-up handling to the explorer's handler.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                base.OnMouseUp(e);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }
    }
}
