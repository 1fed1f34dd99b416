/*
 * Audit log nodes open in an AuditLogView and use a DefaultContextMenu. Each call creates a new
 * view or menu for the given node.
 */
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.Views;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories.ForensicStorage {
    public class ForensicStorageAuditLogGuiFactory : StorageGuiFactory {
        public override BaseView CreateView(INode node) {
            return new AuditLogView(node);
        }

        public override IContextMenu CreateContextMenu(INode node) {
            return new DefaultContextMenu(node);
        }
    }
}
