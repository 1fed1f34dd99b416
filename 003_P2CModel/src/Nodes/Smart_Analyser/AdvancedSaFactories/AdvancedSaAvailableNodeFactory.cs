/*
 * Creates the node for an analyzer entry whose data exists. It takes the storage for the entry's
 * path from the grandparent's analyzer manager, builds a storage node through the model's factory
 * and wraps it in an AdvancedSaAvailableNode.
 */
using P2CModel.NodesLogic;
using SessionsWrapper;
using P2CModel.NativeWrappers;
using P2CModel.Model;

namespace P2CModel.Nodes.Smart_Analyser.AdvancedSaFactories
{
    public class AdvancedSaAvailableNodeFactory : IAdvancedSaDetectedNodeFactory
    {
        #region IAdvancedSaDetectedNodeFactory Members

        public AdvancedSaBaseDetectedNode CreateAdvancedSaDetectedNode(INode parent, DetectorsDataFound commonDataEntry, DetectedData dataEntry, int urlIndex)
        {
            // When the grandparent does not provide an analyzer manager, no node is made and null
            // is returned.
            var sa_manager_provider = parent.Parent as IAdvancedSaManagerProvider;
            if (sa_manager_provider != null)
            {
                var storage = sa_manager_provider.AdvancedSaManager.PullSaStorage(dataEntry.Path);
                var node = P2CModel.Model.Model.MainModel.StorageNodeFactory.CreateNode(storage.StorageType, parent, storage);
                return new AdvancedSaAvailableNode(parent, node, commonDataEntry, dataEntry, urlIndex);
            }
            return null;
        }

        #endregion
    }
}
