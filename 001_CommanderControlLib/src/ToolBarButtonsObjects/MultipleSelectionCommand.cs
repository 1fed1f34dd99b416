/*
 * Base for commands that act on a group of selected nodes. It stores the latest group from the
 * explorer manager's NodeGroupSelected event and tells the subclass through
 * OnNodeGroupSelectedImpl, so the subclass can update its state. On click it passes the stored
 * group to OnMultipleSelectionClick.
 */
using System;
using CommanderControlLib.NodeControls;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Docking;
using P2CModel.Model;
using P2CModel.NodesLogic;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    public abstract class MultipleSelectionCommand : BaseCommand
    {
        private P2CModel.NodesLogic.INodeCollection lastSelectedNodesGroup;

        protected abstract void OnMultipleSelectionClick(INodeCollection nodes);

        protected abstract void OnNodeGroupSelectedImpl(P2CModel.NodesLogic.INodeCollection nodes);
 
        public MultipleSelectionCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu)
            : this(caption, imagePath, btnState, needShowInContextMenu, RibbonItemStyles.Large)
        {
        }

        public MultipleSelectionCommand(string caption, string imagePath, bool btnState)
            : this(caption, imagePath, btnState, true, RibbonItemStyles.Large)
        {
        }

        public MultipleSelectionCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu, RibbonItemStyles style)
            : base(caption, imagePath, btnState, needShowInContextMenu, style)
        {
            Common.ExplorerManager.NodeGroupSelected += new NodeGroupDelegate(OnNodeGroupSelected);
        }

        /// <summary>
        /// A null provider clears the stored group, and the subclass hook still runs, receiving
        /// null.
        /// </summary>
        private void OnNodeGroupSelected(IMultiSelectProvider nodes)
        {
            if (nodes != null)
            {
                this.lastSelectedNodesGroup = nodes.SelectedNodes;
            }
            else
            {
                this.lastSelectedNodesGroup = null;
            }
            this.OnNodeGroupSelectedImpl(this.lastSelectedNodesGroup);
        }

        /// <summary>
        /// There is no null or empty check here: before any group selection, or after a null
        /// notification, the handler receives null.
        /// </summary>
        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            this.OnMultipleSelectionClick(this.lastSelectedNodesGroup);
        }
    }
}
