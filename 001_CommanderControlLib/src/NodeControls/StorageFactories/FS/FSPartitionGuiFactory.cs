/*
 * Partition nodes select through an FSPartitionSelectProcessor held by each factory instance.
 * FSRootGuiFactory adds tree handling: counter containers become folder-reader tree nodes with
 * true as the third argument, and other nodes get the base tree node.
 */
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.TreeControls;
using CommanderControlLib.Views;
using P2CModel.CounterLogic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories.FS {
    public class FSPartitionGuiFactory : StorageGuiFactory {
        FSPartitionSelectProcessor selectProcessor = new FSPartitionSelectProcessor();

        public override ISelectProcessor GetSelectProcessor() {
            return selectProcessor;
        }

        
    }

    class FSRootGuiFactory : FSPartitionGuiFactory
    {
        public override BaseTreeNode CreateTreeNode(INode node) {
            if (node is ICounterContainer) {
                return new FolderReaderTreeNode(node, this, true); 
            }
            return base.CreateTreeNode(node);
        }
    }
}
