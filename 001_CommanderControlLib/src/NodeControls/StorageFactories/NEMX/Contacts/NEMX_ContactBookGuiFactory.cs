/*
 * Contact book folders show contact grid columns and otherwise follow NEMX_FolderGuiFactory, apart
 * from tree nodes: containers become a FolderReaderTreeNode and other nodes a BaseTreeNode.
 */
using CommanderControlLib.NodeControls.GridControls.NEMX;
using CommanderControlLib.NodeControls.GridControls;
using P2CModel.NodesLogic;
using CommanderControlLib.NodeControls.GridControls.NEMX.Contacts;
using P2CModel.CounterLogic;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.TreeControls;
using UtilsLib.Generic;
using P2CModel.Nodes.Storage.NEMX;

namespace CommanderControlLib.NodeControls.StorageFactories.NEMX.Contacts {
    public class NEMX_ContactBookGuiFactory : NEMX_FolderGuiFactory {

        public override IGridColumnsGenerator CreateGridColumnsGenerator(INode node) {
            return new NEMX_ContactGridColumnsGenerator(node);
        }

        public override BaseTreeNode CreateTreeNode(INode node) {
            if (node.IsContainer) {
                ObjectRef<bool> isHideEmptyFolders = new ObjectRef<bool>(false);
                Common.ExplorerManager.OnCheckIsHideEmptyFolders(isHideEmptyFolders);
                if (isHideEmptyFolders.Value) {
                    NEMX_MailboxNode mailboxNode = node as NEMX_MailboxNode;
                    if (mailboxNode != null) {
                        // HideEmptyFolders is set on the mailbox node before IsEmpty is called, so
                        // the emptiness check runs with the hide flag on. An empty folder then
                        // returns null and gets no tree node, while a node that is not an
                        // NEMX_MailboxNode is always shown.
                        mailboxNode.HideEmptyFolders = true;
                        if (mailboxNode.IsEmpty())
                            return null;
                    }
                }
                return new FolderReaderTreeNode(node, this);
            } else {
                return new BaseTreeNode(node, this);
            }
        }
    }
}
