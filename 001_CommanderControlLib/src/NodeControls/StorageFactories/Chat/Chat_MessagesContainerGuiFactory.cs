/*
 * Configures the GUI for chat message containers with chat-specific grid columns, a ChatView, and
 * the same kind of select processor that single chat messages use. Counter containers get a
 * folder-reader tree node, and other nodes fall back to the base factory's tree node.
 */
using P2CModel.NodesLogic;
using CommanderControlLib.Views;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.CounterLogic;
using CommanderControlLib.NodeControls.GridControls.Chat;
using CommanderControlLib.NodeControls.TreeControls;

namespace CommanderControlLib.NodeControls.StorageFactories.Chat {
    public class Chat_MessagesContainerGuiFactory : StorageGuiFactory {
        public override IGridColumnsGenerator CreateGridColumnsGenerator(INode node) {
            return new Chat_MessagesColumnsGenerator(node);
        }
        public override BaseTreeNode CreateTreeNode(INode node) {
            // The third argument here is false, while FolderCounterGuiFactory passes true for the
            // same kind of node.
            if (node is ICounterContainer) {
                return new FolderReaderTreeNode(node, this, false);
            }
            return base.CreateTreeNode(node);
        }

        public override BaseView CreateView(INode node) {
            return new ChatView(node);
        }

        public override ISelectProcessor GetSelectProcessor() {
            return selectProcessor;
        }

        ChatMessageSelectProcessor selectProcessor = new ChatMessageSelectProcessor();
    }
}
