/*
 * Fallback factory that builds a plain AdvancedSaBaseDetectedNode with no storage node attached.
 * The main factory uses it for any exist status that has no registered factory.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;


namespace P2CModel.Nodes.Smart_Analyser.AdvancedSaFactories
{
    public class AdvancedSaBaseDetectedNodeFactory : IAdvancedSaDetectedNodeFactory
    {

        #region IAdvancedSaDetectedNodeFactory Members

        public AdvancedSaBaseDetectedNode CreateAdvancedSaDetectedNode(INode parent, DetectorsDataFound commonDataEntry, DetectedData dataEntry, int urlIndex)
        {
            return new AdvancedSaBaseDetectedNode(parent, commonDataEntry, dataEntry, urlIndex);
        }


        #endregion
    }
}
