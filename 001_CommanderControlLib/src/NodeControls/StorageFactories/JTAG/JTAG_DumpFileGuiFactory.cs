/*
 * JTAG dump file nodes use the StorageGuiFactory defaults except for selection, which goes through
 * a JTAGDumpFileSelectProcessor held by each instance.
 */
using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories.JTAG {
    public class JTAG_DumpFileGuiFactory : StorageGuiFactory {
        JTAGDumpFileSelectProcessor selectProcessor = new JTAGDumpFileSelectProcessor();

        public override ISelectProcessor GetSelectProcessor() {
            return selectProcessor;
        }
    }
}
