/*
 * Builds an AdvancedSaNotAvailableNode from the entry alone, without touching storage. The main
 * factory registers it for both NotAvailable and NotExist entries.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;


namespace P2CModel.Nodes.Smart_Analyser.AdvancedSaFactories
{
    public class AdvancedSaNotAvailableNodeFactory : IAdvancedSaDetectedNodeFactory
    {
        #region IAdvancedSaDetectedNodeFactory Members
        public AdvancedSaBaseDetectedNode CreateAdvancedSaDetectedNode(INode parent, DetectorsDataFound commonDataEntry, DetectedData dataEntry, int urlIndex)
        {
            return new AdvancedSaNotAvailableNode(parent, commonDataEntry, dataEntry, urlIndex);
        }
        #endregion
    }
}
