/*
 * Configures NEMX message nodes. Each one becomes an AttachedEmailListNode in lists and uses
 * folder grid columns, a message context menu and an EmailMessageSelectProcessor held by each
 * instance. A tree node is made only for messages that can hold children, and the appointment and
 * contact record factories derive from this class.
 */
using CommanderControlLib.NodeControls.TreeControls.NEMX;
using CommanderControlLib.NodeControls.ContextMenus.Storage.NEMX;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.GridControls.NEMX;
using CommanderControlLib.NodeControls.ListControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.TreeControls;
using CommanderControlLib.Views;
using P2CModel;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories.NEMX {
    class NEMX_MessageGuiFactory : StorageGuiFactory {
        public override BaseTreeNode  CreateTreeNode(INode node) {

            // The cast throws InvalidCastException for any node that is not an NEMX_MessageNode,
            // so this factory must only receive message nodes. CreateListNode casts the same way.
            NEMX_MessageNode msg = (NEMX_MessageNode)node;
            // A message gets a tree node if it is a container, or if it has been navigated and has
            // attachments. For example, a message with attachments that has not been navigated
            // returns null.
            if (msg.IsContainer || (msg.Navigated && msg.HasAttachments)) {
                return new NEMX_MessageTreeNode(msg,this);
            }
            //父类下面没有子树，不需要创建 tree
            return null;
        }

        public override BaseListNode CreateListNode(INode node) {
            return new AttachedEmailListNode((NEMX_MessageNode)node,this);
        }

        private EmailMessageSelectProcessor selectProcessor = new EmailMessageSelectProcessor();
        public override ISelectProcessor GetSelectProcessor() {
            return selectProcessor;
        }

        public override IGridColumnsGenerator CreateGridColumnsGenerator(INode node) {
            return new NEMX_FolderGridColumnsGenerator(node);
        }

        public override IContextMenu CreateContextMenu(INode node) {
            return new NEMX_MessageContextMenu(node);
        }

        
    }
}
