/*
 * Picks a node factory by the entry's ExistStatus and delegates node creation to it. The static
 * constructor seeds the table before first use: Exist maps to the available-node factory, while
 * NotAvailable and NotExist share the not-available one.
 */
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;


namespace P2CModel.Nodes.Smart_Analyser.AdvancedSaFactories
{
    public sealed class MainAdvancedSaDetectedNodeFactory
    {
        static private Dictionary<ExistStatus, IAdvancedSaDetectedNodeFactory> detectedNodeFactoriesDic = new Dictionary<ExistStatus, IAdvancedSaDetectedNodeFactory>();

        #region Constructor
        static MainAdvancedSaDetectedNodeFactory()
        {
            HookStatusesWithFactories();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs under the dictionary lock, which also serializes node creation itself. A status
        /// with no entry gets a new base factory that is cached for later calls, so the table only
        /// grows and never replaces a seeded factory.
        /// </summary>
        static public AdvancedSaBaseDetectedNode CreateAdvancedSaDetectedNode(INode parent, DetectorsDataFound commonDataEntry, DetectedData dataEntry, int urlIndex)
        {
            lock (detectedNodeFactoriesDic)
            {
                IAdvancedSaDetectedNodeFactory factory = null;
                if (!detectedNodeFactoriesDic.TryGetValue(dataEntry.ExistStatus, out factory))
                {
                    factory = new AdvancedSaBaseDetectedNodeFactory();
                    detectedNodeFactoriesDic.Add(dataEntry.ExistStatus, factory);
                }
                return factory.CreateAdvancedSaDetectedNode(parent, commonDataEntry, dataEntry, urlIndex);
            }
        }

        static private void HookStatusesWithFactories()
        {
            detectedNodeFactoriesDic.Add(ExistStatus.Exist, new AdvancedSaAvailableNodeFactory());
            detectedNodeFactoriesDic.Add(ExistStatus.NotAvailable, new AdvancedSaNotAvailableNodeFactory());
            detectedNodeFactoriesDic.Add(ExistStatus.NotExist, new AdvancedSaNotAvailableNodeFactory());
        }
        #endregion
    }
}
