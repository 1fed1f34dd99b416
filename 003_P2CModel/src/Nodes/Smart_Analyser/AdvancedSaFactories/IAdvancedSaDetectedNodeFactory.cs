/*
 * Declares creating one detected node under a parent from found detector data, a data entry and a
 * URL index.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Smart_Analyser.AdvancedSaFactories
{
    public interface IAdvancedSaDetectedNodeFactory
    {
        AdvancedSaBaseDetectedNode CreateAdvancedSaDetectedNode(INode parent, DetectorsDataFound commonDataEntry, DetectedData dataEntry, int urlIndex);
    }
}
