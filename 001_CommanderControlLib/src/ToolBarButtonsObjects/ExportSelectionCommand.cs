/*
 * Base for export-style commands that act on whatever is currently selected: a search results
 * view, a single node, or a group of nodes. It listens to the explorer manager's node, node-group,
 * active-document, index-result and dock-content events and remembers the latest selection in
 * private fields. Each change is passed to an abstract *Impl hook so subclasses can update their
 * state. On click it picks one target in a fixed priority and calls the matching abstract handler.
 */
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraBars.Ribbon;
using P2CModel.Model;
using P2CModel.NodesLogic;
using P2CModel.Nodes;
using CommanderControlLib.Controls;
using System;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    public abstract class ExportSelectionCommand : BaseCommand
    {
        /// <summary>
        /// The two handlers below keep the stored single node and the stored group mutually
        /// exclusive, with one exception: a null group notification leaves the node in place.
        /// </summary>
        private P2CModel.NodesLogic.INodeCollection lastSelectedNodesGroup;
        private P2CModel.NodesLogic.INode lastSelectedNode;
        private IDocumentContent dockContent;

        protected abstract void OnSearchResultSelectionClick(IDocumentContent dockContent);
        protected abstract void OnSingleSelectionClick(P2CModel.NodesLogic.INode node);
        protected abstract void OnMultipleSelectionClick(INodeCollection nodes);
        protected abstract void OnNodeSelectedImpl(P2CModel.NodesLogic.INode node);
        protected abstract void OnNodeGroupSelectedImpl(P2CModel.NodesLogic.INodeCollection nodes);
        protected abstract void OnDockContentChangedImpl(IDocumentContent dockContent);

        public ExportSelectionCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu)
            : this(caption, imagePath, btnState, needShowInContextMenu, RibbonItemStyles.Large)
        {
        }

        public ExportSelectionCommand(string caption, string imagePath, bool btnState)
            : this(caption, imagePath, btnState, true, RibbonItemStyles.Large)
        {

        }

        public ExportSelectionCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu, RibbonItemStyles style)
            : base(caption, imagePath, btnState, needShowInContextMenu, style)
        {
            Common.ExplorerManager.NodeSelected += new INodeDelegate(OnNodeSelected);
            Common.ExplorerManager.NodeGroupSelected += new NodeGroupDelegate(OnNodeGroupSelected);
            // An active-document change and an index-result selection are both treated as ordinary
            // single-node selections.
            Common.ExplorerManager.ActiveDocumentChanged += new INodeDelegate(OnNodeSelected);
            Common.ExplorerManager.DockContentChanged += new DockContentChangedDelegate(OnDockContentChanged);
            Common.ExplorerManager.IndexResultNodeSelected += new INodeDelegate(OnNodeSelected);

            // This is added alongside BaseCommand's own ViewerFocusChange subscription, so both
            // handlers run.
            Common.ExplorerManager.ViewerFocusChange += new ViewerFocusChangeDelegate(OnFocusChange);
        }

        /// <summary>
        /// The priority is: an active search control first, then a single node, then a non-empty
        /// group. If none applies, for example when no node is stored and the group has Count 0,
        /// the click does nothing.
        /// </summary>
        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            if (this.dockContent as CommanderControlLib.Controls.Search.ISearchControl != null)
            {
                this.OnSearchResultSelectionClick(dockContent);
                return;
            }

            if (this.lastSelectedNode != null)
            {
                this.OnSingleSelectionClick(this.lastSelectedNode);
                return;
            }
            if (this.lastSelectedNodesGroup != null && this.lastSelectedNodesGroup.Count > 0)
            {
                this.OnMultipleSelectionClick(this.lastSelectedNodesGroup);
            }
        }

        private void OnNodeSelected(INode node)
        {
            this.lastSelectedNode = node;
            // Choosing one node discards any earlier group, so the next click targets the node.
            this.lastSelectedNodesGroup = null;
            this.OnNodeSelectedImpl(this.lastSelectedNode);
        }

        /// <summary>
        /// A null provider clears only the group; a node stored earlier stays and would be used by
        /// the next click.
        /// </summary>
        private void OnNodeGroupSelected(IMultiSelectProvider nodes)
        {
            if (nodes != null)
            {
                this.lastSelectedNodesGroup = nodes.SelectedNodes;
                this.lastSelectedNode = null;
            }
            else
            {
                this.lastSelectedNodesGroup = null;
            }
            this.OnNodeGroupSelectedImpl(this.lastSelectedNodesGroup);
        }

        private void OnDockContentChanged(IDocumentContent dockContent)
        {

            // Exceptions from the subclass hook are reported instead of propagating into the event
            // source.
            try
            {
                this.dockContent = dockContent;
                this.OnDockContentChangedImpl(this.dockContent);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }


        private void OnFocusChange(SelectViewerMenu viewer, bool isFocused, object obj)
        {
            try
            {
                // Focus on the search results viewer disables the button. This handler never
                // enables it again and ignores loss of focus.
                if (viewer == SelectViewerMenu.SearchResultsControl)
                {
                    if (isFocused)
                    {
                        this.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
