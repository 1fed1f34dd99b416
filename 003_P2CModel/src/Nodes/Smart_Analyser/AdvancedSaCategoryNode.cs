using System;
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Smart_Analyser.AdvancedSaFactories;
using Threading = System.Threading;
using UtilsLib.PropertyUtils;
using dorlafen.Interfaces;
using UtilsLib.Generic;

namespace P2CModel.Nodes.Smart_Analyser
{
    /// <summary>
    /// Lists the detected items of one category and counts them by existence status; only main-data
    /// entries are shown or counted.
    /// </summary>
    [NodeType("AdvancedSA")]
    public class AdvancedSaCategoryNode : CheckableNode, IExistenceDataCounter, IGridNode, ICallDisposable, IDetectManagerProvider, IDeterminatedNode
    {
        internal static bool SkipDataEntry(DetectedData dataEntry)
        {
            // Only MainData entries become nodes or are counted.
            return dataEntry.PathType != PathType.MainData;
        }

        internal class AdvancedSaCategoryNodeReader : BaseContainerNodeReader
        {
            public AdvancedSaCategoryNodeReader(BaseContainerNode node)
                : base(node)
            {

            }

            protected override void ReadNodes()
            {
                // Holds the children lock while the whole batch is built, so readers never see a
                // partly filled list.
                Threading.Monitor.Enter(node.Nodes);
                try
                {
                    AdvancedSaCategoryNode catNode = node as AdvancedSaCategoryNode;
                    INodeCollection tempNodes = new INodeCollection();
                    int urlIndex = 0;

                    foreach (var commonEntry in catNode.DetectedDataEntries)
                    {
                        foreach (var dataEntry in commonEntry.DetectedDataList)
                        {
                            try
                            {
                                if (!AdvancedSaCategoryNode.SkipDataEntry(dataEntry))
                                {
                                    AdvancedSaBaseDetectedNode tempDetectedNode =
                                        MainAdvancedSaDetectedNodeFactory.CreateAdvancedSaDetectedNode(node, commonEntry, dataEntry, urlIndex++);
                                    if (tempDetectedNode != null)
                                        tempNodes.Add(tempDetectedNode);
                                }
                            }
                            catch (Exception e)
                            {
                                Model.Model.MainModel.OnProcessException(e);
                            }
                        }
                    }

                    // Nothing is added or announced when no node was built, and then
                    // OnReadFinished is not raised either.
                    if (tempNodes.Count > 0)
                    {
                        node.Nodes.AddRange(tempNodes);
                        node.OnAddedChilds(tempNodes);
                        node.OnReadFinished();
                    }
                }
                finally
                {
                    Threading.Monitor.Exit(node.Nodes);
                }
            }

            public void DeterminatedRead(DeterminatedReadDelegate childsSender)
            {
                ObjectRef<bool> continued = new ObjectRef<bool>(true);
                // Every child must implement IDeterminatedNode or the cast throws; the callback
                // stops the walk by setting continued to false.
                foreach (IDeterminatedNode node in this.node.Nodes)
                {
                    childsSender(node, continued);
                    if (!(bool)continued)
                        return;
                }
            }
        }

        private string name;
        private List<DetectorsDataFound> detectedDataEntries;
        private AdvancedSaDetectManager detectManager;

        List<string> propertiesColumnsNames = new List<string>();

        public AdvancedSaCategoryNode(INode parentNode, string name, List<DetectorsDataFound> detectedDataEntries)
            : base(parentNode)
        {
            this.name = name;
            this.detectedDataEntries = detectedDataEntries;

            // Assumes the grandparent is a StorageNode; otherwise the cast throws while the node
            // is being built.
            this.detectManager = new AdvancedSaDetectManager((StorageNode)Parent.Parent, Nodes);

            // Column order here is the order the grid shows.
            this.propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.AdvancedSa.Path"));
            this.propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.AdvancedSa.UserName"));
            this.propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.AdvancedSa.Status"));
            this.propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.AdvancedSa.Size"));
            this.propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.AdvancedSa.LastAccessTime"));
        }

        private List<DetectorsDataFound> DetectedDataEntries
        {
            get { return this.detectedDataEntries; }
        }

        public override NodeCategory Category { get { return NodeCategory.Case; } }

        public override string IconName
        {
            get { return this.name; }
        }

        public override string Name
        {
            // The raw name is used both as the icon key and as part of the resource key for the
            // label.
            get { return resourceManager.GetHeader("Nodes." + this.name); }
        }

        protected override IReader CreateReader()
        {
            return new AdvancedSaCategoryNodeReader(this);
        }

        protected override PropertyBag PropertyBag
        {
            // Gives a new empty bag on each access, so this node shows no properties.
            get { return new PropertyBag(); }
        }

        public int ExistenceDataCount(ExistStatus existStatus)
        {
            int count = 0;

            foreach (DetectorsDataFound dataEntriesCommon in this.detectedDataEntries)
            {
                foreach (DetectedData dataEntry in dataEntriesCommon.DetectedDataList)
                {
                    // Counts with the same skip rule as the reader, so the counts match the shown
                    // children.
                    if (dataEntry.ExistStatus == existStatus)
                    {
                        if (!SkipDataEntry(dataEntry))
                        {
                            count++;
                        }
                    }
                }
            }
            return count;
        }

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return this.propertiesColumnsNames; }
        }

        public IDetectManager DetectManager
        {
            get { return this.detectManager; }
        }

        public void DeterminatedRead(DeterminatedReadDelegate childsSender)
        {
            // The reader is built and read once under the lock; later calls reuse the nodes
            // already read.
            lock (synchNodesReaded)
            {
                if (reader == null)
                {
                    reader = CreateReader();
                    reader.Read();
                }
            }
            (this.reader as AdvancedSaCategoryNodeReader).DeterminatedRead(childsSender);
        }

    }
}
