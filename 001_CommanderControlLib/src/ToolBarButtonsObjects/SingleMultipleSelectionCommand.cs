/*
 * Base for ribbon commands that act either on one selected node or on a group of nodes. It
 * subscribes to single-node, index-result-node, active-document and node-group selection events
 * from Common.ExplorerManager and to Common.Model.HashesDatabaseChanged. It remembers the last
 * selection in two fields, of which at most one is non-null, and forwards each selection to the
 * subclass's Impl methods. A click dispatches to OnSingleSelectionClick or
 * OnMultipleSelectionClick according to which field is set.
 */
using System;
using DevExpress.XtraBars.Ribbon;
using CommanderControlLib.NodeControls;
using P2CTypes;
using CommanderControlLib.NodeControls.ContextMenus;
using P2CModel.NodesLogic;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    public abstract class SingleMultipleSelectionCommand : BaseCommand
    {
        public SingleMultipleSelectionCommand(string caption,
            string imagePath, bool btnState, bool needShowInContextMenu) :
            this(caption, imagePath, btnState, needShowInContextMenu, RibbonItemStyles.Large)
        {            
        }

        public SingleMultipleSelectionCommand(string caption,
            string imagePath, bool btnState) :
            this(caption, imagePath, btnState, true, RibbonItemStyles.Large)
        {
        }

        public SingleMultipleSelectionCommand(string caption,
            string imagePath, bool btnState, bool needShowInContextMenu, RibbonItemStyles style) :
            base(caption, imagePath, btnState, needShowInContextMenu, style)
        {
            Common.ExplorerManager.IndexResultNodeSelected += OnNodeSelected;
            Common.ExplorerManager.NodeSelected += this.OnNodeSelected;
            Common.ExplorerManager.NodeGroupSelected += this.OnNodeGroupSelected;
            // An active document change is treated as a single-node selection, so that node
            // becomes the click target.
            Common.ExplorerManager.ActiveDocumentChanged += this.OnNodeSelected;
            Common.Model.HashesDatabaseChanged += this.OnHashesDatabaseChanged;
        }

        private void OnNodeSelected(INode node)
        {
            lastSelectedNode = node;
            lastSelectedNodesGroup = null;
            OnNodeSelectedImpl(lastSelectedNode);            
        }

        private INodeCollection lastSelectedNodesGroup;
        private INode lastSelectedNode;

        private void OnNodeGroupSelected(IMultiSelectProvider nodes)
        {
            if (nodes != null)
            {
                lastSelectedNodesGroup = nodes.SelectedNodes;
                lastSelectedNode = null;
            }
            else
            {
                // A null provider clears the group but keeps any earlier single node, which can
                // still be clicked; the subclass is told the group is null.
                lastSelectedNodesGroup = null;
            }
            OnNodeGroupSelectedImpl(this.lastSelectedNodesGroup);            
        }

        protected abstract void OnSingleSelectionClick(INode node);
        protected abstract void OnMultipleSelectionClick(INodeCollection nodes);

        protected override void OnBtn_Click(object sender, EventArgs e)          
        {
            if (this.lastSelectedNode != null)
            {
                OnSingleSelectionClick(lastSelectedNode);                
            }
            else if (lastSelectedNodesGroup != null && lastSelectedNodesGroup.Count > 0)
            {
                OnMultipleSelectionClick(lastSelectedNodesGroup);
            }
        }

        protected abstract void OnNodeSelectedImpl(INode node);
        protected abstract void OnNodeGroupSelectedImpl(INodeCollection nodes);

        /// <summary>
        /// Re-runs the matching Impl with the remembered selection so the subclass can recompute
        /// its state; the update flag is ignored.
        /// </summary>
        private void OnHashesDatabaseChanged(bool update)
        {
            if (lastSelectedNode != null)
            {
                OnNodeSelectedImpl(lastSelectedNode);
            }
            else if (lastSelectedNodesGroup != null && lastSelectedNodesGroup.Count > 0)
            {
                OnNodeGroupSelectedImpl(this.lastSelectedNodesGroup);
            }
        }
    }
}
