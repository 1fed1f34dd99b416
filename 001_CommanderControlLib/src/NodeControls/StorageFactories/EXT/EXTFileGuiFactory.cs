/*
 * EXT file nodes keep the StorageFileGuiFactory behaviour but select through an
 * NTFSFileStreamSelectProcessor held by each factory instance.
 */
using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.EXT;


namespace CommanderControlLib.NodeControls.StorageFactories.EXT {
    public class EXTFileGuiFactory : StorageFileGuiFactory     {
        NTFSFileStreamSelectProcessor selectProcessor = new NTFSFileStreamSelectProcessor();

        public override ISelectProcessor GetSelectProcessor() {
            return selectProcessor;
        }
    }
}
