/*
 * Configures the GUI for chat message nodes: they get no tree node, and selection goes through a
 * ChatMessageSelectProcessor created with each factory instance.
 */
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories.Chat {
    public class Chat_MessageGuiFactory : StorageGuiFactory {

        /// <summary>
        /// Null is returned for every node, whatever its type, so this factory never builds a tree
        /// node.
        /// </summary>
        public override BaseTreeNode CreateTreeNode(INode node) {
            return null;
        }

        public override  ISelectProcessor GetSelectProcessor() {
            return selectProcessor;
        }

        ChatMessageSelectProcessor selectProcessor = new ChatMessageSelectProcessor();
    }
}
