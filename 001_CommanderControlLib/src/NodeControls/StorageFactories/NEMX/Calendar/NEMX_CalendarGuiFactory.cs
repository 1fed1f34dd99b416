/*
 * Calendar folders show appointment grid columns and otherwise follow NEMX_FolderGuiFactory,
 * except for tree nodes. Containers get a plain FolderReaderTreeNode in place of the NEMX folder
 * nodes, and other nodes a BaseTreeNode. When hiding of empty folders is on, an empty mailbox node
 * gets no tree node.
 */
using CommanderControlLib.NodeControls.GridControls.NEMX.Calendar;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.CounterLogic;
using P2CModel.NodesLogic;
using UtilsLib.Generic;

namespace CommanderControlLib.NodeControls.StorageFactories.NEMX.Calendar {
    public class NEMX_CalendarGuiFactory : NEMX_FolderGuiFactory {
        public override IGridColumnsGenerator CreateGridColumnsGenerator(INode node) {
            return new NEMX_AppointmentGridColumnsGenerator(node);
        }

        public override BaseTreeNode CreateTreeNode(INode node) {
            if (node.IsContainer) {
                // The flag starts false and is read after OnCheckIsHideEmptyFolders runs, so empty
                // folders are hidden only if that call sets it true.
                ObjectRef<bool> isHideEmptyFolders = new ObjectRef<bool>(false);
                Common.ExplorerManager.OnCheckIsHideEmptyFolders(isHideEmptyFolders);
                if (isHideEmptyFolders.Value) {
                    NEMX_MailboxNode mailboxNode = node as NEMX_MailboxNode;
                    if (mailboxNode != null) {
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
