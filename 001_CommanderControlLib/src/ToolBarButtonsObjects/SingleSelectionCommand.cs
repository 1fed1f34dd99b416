/*
 * Base for commands that act on one selected node. Node selections and active-document changes
 * from the explorer manager are stored as the last selected node and passed to OnNodeSelectedImpl
 * so the subclass can update its state. A click hands the stored node to OnSingleSelectionClick.
 */
using System;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraBars.Ribbon;
using P2CModel.Nodes;
using P2CModel.NodesLogic;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    public abstract class SingleSelectionCommand : BaseCommand
    {
        private INode lastSelectedNode;

        protected abstract void OnSingleSelectionClick(INode node);

        protected abstract void OnNodeSelectedImpl(INode node);

        public SingleSelectionCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu)
            : this(caption, imagePath, btnState, needShowInContextMenu, RibbonItemStyles.Large)
        {
        }

        public SingleSelectionCommand(string caption, string imagePath, bool btnState)
            : this(caption, imagePath, btnState, true, RibbonItemStyles.Large)
        {
        }

        public SingleSelectionCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu, RibbonItemStyles style)
            : base(caption, imagePath, btnState, needShowInContextMenu, style)
        {
            Common.ExplorerManager.NodeSelected += new INodeDelegate(OnNodeSelected);
            // A document becoming active counts as selecting its node.
            Common.ExplorerManager.ActiveDocumentChanged += new INodeDelegate(OnNodeSelected);
        }

        private void OnNodeSelected(INode node)
        {
            this.lastSelectedNode = node;
            this.OnNodeSelectedImpl(node);
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            // The node is null if nothing has been selected yet, so the subclass handler must
            // accept null.
            this.OnSingleSelectionClick(this.lastSelectedNode);
        }
    }
}
