/*
 * Chat properties nodes get no tree node, because CreateTreeNode returns null for any node. All
 * else comes from StorageGuiFactory.
 */
using P2CModel.NodesLogic;
using CommanderControlLib.NodeControls.TreeControls;

namespace CommanderControlLib.NodeControls.StorageFactories.Chat {
    class Chat_PropertiesGuiFactory:StorageGuiFactory {
        public override CommanderControlLib.NodeControls.TreeControls.BaseTreeNode CreateTreeNode(INode node) {
            return null; 
        }
    }
}
