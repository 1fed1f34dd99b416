/*
 * Folder nodes that are counter containers appear in the tree as FolderReaderTreeNode with true as
 * the third argument. Other nodes get the base tree node, and selection goes through a
 * FolderSelectProcessor held by each instance.
 */
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.TreeControls;
using CommanderControlLib.Views;
using P2CModel.CounterLogic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories {
    public class FolderCounterGuiFactory : StorageGuiFactory {
        FolderSelectProcessor selectProcessor = new FolderSelectProcessor();
        public override BaseTreeNode CreateTreeNode(INode node) {
            if (node is ICounterContainer) {
                return new FolderReaderTreeNode(node, this, true);
            }
            return base.CreateTreeNode(node);
        }

        public override ISelectProcessor GetSelectProcessor() {
            return selectProcessor;
        }
    }
}
