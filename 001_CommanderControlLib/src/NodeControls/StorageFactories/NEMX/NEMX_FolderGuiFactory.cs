/*
 * Base GUI factory for NEMX mail folders, supplying the NEMX container context menu, folder grid
 * columns and NEMX folder tree nodes, while CreateView defers to StorageGuiFactory. Containers
 * become NEMX_FolderReaderTreeNode and other nodes NEMX_FolderTreeNode. The calendar and contact
 * book factories derive from it and override the tree and grid choices.
 */
using CommanderControlLib.NodeControls.TreeControls.NEMX;
using CommanderControlLib.NodeControls.ContextMenus.Storage.NEMX;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.GridControls.NEMX;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.TreeControls;
using CommanderControlLib.Views;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.CounterLogic;
using P2CModel.NodesLogic;
using UtilsLib.Generic;

namespace CommanderControlLib.NodeControls.StorageFactories.NEMX {
    public class NEMX_FolderGuiFactory : StorageGuiFactory {
        public override BaseView CreateView(INode node) {
            return base.CreateView(node);
        }

        public override IContextMenu CreateContextMenu(INode node) {
            return new NEMX_ContainerContextMenu(node);
        }
        public override IGridColumnsGenerator CreateGridColumnsGenerator(INode node) {
            return new NEMX_FolderGridColumnsGenerator(node);
        }
        public override BaseTreeNode CreateTreeNode(INode node) {
            if (node.IsContainer) {
                // The flag starts false and is read after OnCheckIsHideEmptyFolders has had the
                // chance to set it, so hiding happens only when that call sets it true.
                ObjectRef<bool> isHideEmptyFolders = new ObjectRef<bool>(false);
                Common.ExplorerManager.OnCheckIsHideEmptyFolders(isHideEmptyFolders);
                if (isHideEmptyFolders.Value)
                {
                    NEMX_MailboxNode mailboxNode = node as NEMX_MailboxNode;
                    if (mailboxNode != null)
                    {
                        // The flag is set on the mailbox before IsEmpty is called, so an empty
                        // mailbox yields null and gets no tree node.
                        mailboxNode.HideEmptyFolders = true;
                        if (mailboxNode.IsEmpty())
                            return null;
                    }
                }
                return new NEMX_FolderReaderTreeNode(node, this);
            } else {
                return new NEMX_FolderTreeNode(node, this);
            }
        }
    }
}
