/*
 * HFS+ folders keep FolderCounterGuiFactory's tree handling but select through an
 * FSPartitionSelectProcessor in place of the base's FolderSelectProcessor.
 */
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.Views;
using P2CModel.CounterLogic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories.HFS {
    public class HfsPlusFolderGuiFactory : FolderCounterGuiFactory {
        FSPartitionSelectProcessor selectProcessor = new FSPartitionSelectProcessor();

        public override ISelectProcessor GetSelectProcessor() {
            return selectProcessor;
        }
    }
}
