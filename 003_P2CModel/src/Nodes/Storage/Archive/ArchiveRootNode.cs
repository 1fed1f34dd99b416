/*
 * Represents the top folder of an archive and mirrors ArchiveFolderNode. It reads children lazily
 * through a reader that puts ArchiveFolderNode children first. It restores and saves message
 * counts through the mount point's context data and notifies count subscribers asynchronously. It
 * also places every archive attribute property under one localized category when property specs
 * are built, and returns ArchiveFolderNode's column headers and sorting creator.
 */
using System.Collections.Generic;
using dorlafen.Interfaces;
using P2CModel.CounterLogic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.Archive
{
    /// <summary>
    /// Archive root folder.
    /// </summary>
    [NodeType("Archive")]
    public class ArchiveRootNode : StorageFolderNode, IGridNode, ICounterContainer
    {
        #region Archive attributes categories

        /// <summary>
        /// Maps each attribute property key to the attributes category. Keys not in the map keep
        /// the category they arrive with.
        /// </summary>
        static private Dictionary<string, string> categoriesMap = new Dictionary<string, string>();
        /// <summary>
        /// Localized header for the attribute group; every map entry points to it.
        /// </summary>
        internal static string AttributesCategory = resourceManager.GetHeader("Properties.Archive.archive_attributes");

        static ArchiveRootNode()
        {
            // Add throws on a duplicate key, so each of these eleven attribute keys must stay
            // distinct.
            categoriesMap.Add(ArchiveNames.ArchiveAttributeArchive, AttributesCategory);
            categoriesMap.Add(ArchiveNames.ArchiveAttributeCompressed, AttributesCategory);
            categoriesMap.Add(ArchiveNames.ArchiveAttributeEncrypted, AttributesCategory);
            categoriesMap.Add(ArchiveNames.ArchiveAttributeHiden, AttributesCategory);
            categoriesMap.Add(ArchiveNames.ArchiveAttributeReadOnly, AttributesCategory);
            categoriesMap.Add(ArchiveNames.ArchiveAttributeSystem, AttributesCategory);
            categoriesMap.Add(ArchiveNames.ArchiveAttributeOffline, AttributesCategory);
            categoriesMap.Add(ArchiveNames.ArchiveAttributeSparse, AttributesCategory);
            categoriesMap.Add(ArchiveNames.ArchiveAttributeIndexed, AttributesCategory);
            categoriesMap.Add(ArchiveNames.ArchiveAttributeTemporary, AttributesCategory);
            categoriesMap.Add(ArchiveNames.ArchiveAttributeReparse, AttributesCategory);
        }

        #endregion

        public ArchiveRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
            // counterHelper's initializer has already run before the base constructor, so it can
            // be used here.
            counterHelper.InitCounterManager(this);
        }

        #region Reading counts
        /// <summary>
        /// Holds this root's own and subfolder message counts and their flags.
        /// </summary>
        private CounterContentHelper counterHelper = new CounterContentHelper();

        /// <summary>
        /// Restores counts saved for this URL from the mount point's context data, when any exist,
        /// before base initialization finishes.
        /// </summary>
        internal override void EndInit()
        {
            if ((MountPointNode) != null && (MountPointNode.EvidenceContextData != null))
            {
                ContextData contextData = MountPointNode.EvidenceContextData.JustGetContextData(URL);
                if (contextData != null)
                    counterHelper.CountingMessages(contextData);
            }

            base.EndInit();
        }

        private void SaveTotalCounts()
        {
            counterHelper.SavedTotalCount = true;

            // -1 is stored when the message count has not been read. Otherwise the stored pair is
            // the own count and the subfolder total.
            int i = -1; 
            if (MessagesReaded) i = MessageCount;
            
            // With no mount point or context data, only the SavedTotalCount flag changes.
            if ((MountPointNode) != null && (MountPointNode.EvidenceContextData != null))
                MountPointNode.EvidenceContextData.GetContextData(URL).ReplaceParameter(
                    new CounterParams(i, counterHelper.SubFoldersMessageCount));
        }
        #endregion

        protected override IReader CreateReader()
        {
            return new ArchiveRootNodeReader(this);
        }

        public override string IconName
        {
            get { return "archive"; }
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.Archive."; }
        }

        /// <summary>
        /// Redirects attribute properties into the attributes category. For example,
        /// "archive_atr_hidden" goes under AttributesCategory, while "archive_size" keeps the
        /// category passed in.
        /// </summary>
        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            object value = val;
            string newCategory = category;

            // TryGetValue sets newCategory to null for a missing key, which is why the original
            // category is put back.
            if (!categoriesMap.TryGetValue(propertyName, out newCategory))
                newCategory = category;

            return base.CreatePropertySpec(propertyName, newCategory, value);
        }

        /// <summary>
        /// Same creator and columns as ArchiveFolderNode, so the root and its subfolders sort and
        /// display alike.
        /// </summary>
        public ISortingValueCreator SortingValueCreator
        {
            get { return ArchiveFolderNode.soringValueCreator; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return ArchiveFolderNode.propertiesColumnsNames; }
        }

        #region ICounterContainer Members

        public event ICounterContainerDelegate CountUpdated;

        public void OnCountUpdated()
        {
            if (CountUpdated != null)
            {
                // Each subscriber is started separately with BeginInvoke, so the caller does not
                // wait for handlers.
                foreach (ICounterContainerDelegate callBackMethod in CountUpdated.GetInvocationList())
                {
                    callBackMethod.BeginInvoke(this, null, null);
                }
            }
        }

        /// <summary>
        /// Returns how many message does this folder
        /// contain.
        /// (Not include subfolder)
        /// </summary>
        public int MessageCount
        {
            get
            {
                return counterHelper.MessageCount;
            }
        }

        /// <summary>
        /// Is MessageCount value valid.
        /// </summary>
        public bool MessagesReaded
        {
            get
            {
                return counterHelper.MessagesReaded;
            }
        }

        /// <summary>
        /// Subfolder totals come from children that are counter containers, such as
        /// ArchiveRootNode and ArchiveFolderNode.
        /// </summary>
        public virtual void ReadMessageCount()
        {
            // Recounts only children already read, resetting both totals under the nodes lock.
            lock (nodes)
            {
                counterHelper.SubFoldersMessageCount = 0;
                counterHelper.MessageCount = 0;

                foreach (INode node in nodes)
                {
                    StorageFileNode mFile = node as StorageFileNode;
                    if (mFile != null)
                    {
                        // Only files marked as countable add to the root's own count.
                        if (mFile.CanBeCounted)
                            counterHelper.MessageCount++;
                    }
                    else
                    {
                        // Unlike the folder version, any counter-container child counts, so a
                        // nested ArchiveRootNode holding 5 messages with 2 below adds 7.
                        ICounterContainer mFolder = node as ICounterContainer;
                        if (mFolder != null)
                        {
                            counterHelper.SubFoldersMessageCount += mFolder.MessageCount;
                            counterHelper.SubFoldersMessageCount += mFolder.SubFoldersMessageCount;
                        }
                    }
                }
            }

            // Saving and notifying happen after the lock is released.
            SaveTotalCounts();
            OnCountUpdated();
        }

        /// <summary>
        /// Returns how many message does this folders subfolder contain.
        /// (Not include this folder)
        /// </summary>
        public int SubFoldersMessageCount
        {
            get
            {
                return counterHelper.SubFoldersMessageCount;
            }
        }

        /// <summary>
        /// Is SubFoldersMessageCount valid.
        /// </summary>
        public bool SubFoldersReaded
        {
            get
            {
                return counterHelper.SubFoldersReaded;
            }
        }

        public bool FoldersReaded
        {
            get { return nodesReaded; }
        }

        public void ReadFolders()
        {
            // The reader is created lazily under synchNodesReaded, so concurrent callers share one
            // reader.
            lock (synchNodesReaded)
            {
                if (reader == null)
                    reader = CreateReader();
            }

            // Synchronous read, skipped once the children are read.
            if (!nodesReaded)
                reader.Read();
        }

        public void BeginReadFolders()
        {
            lock (synchNodesReaded)
            {
                if (reader == null)
                    reader = CreateReader();
            }

            // Starts a read without checking nodesReaded.
            reader.StartRead();
        }
        #endregion

        #region ICounterManager Members

        public void CopyCounter(ICounterContainer counterContainer)
        {
            // Counter management is delegated to counterHelper.
            counterHelper.CopyCounter(counterContainer);
        }

        public bool ForceComputingCompleted
        {
            get { return counterHelper.ForceComputingCompleted; }
        }

        public bool ForceComputingRunning
        {
            get { return counterHelper.ForceComputingRunning; }
        }

        public void StartForceCompute()
        {
            counterHelper.StartForceCompute();
        }

        public void StopForceCompute()
        {
            counterHelper.StopForceCompute();
        }

        public string ProcessedString
        {
            get { return P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.FilesProcessed"); }
        }

        #endregion

        /// <summary>
        /// Creates ArchiveRootNodes.
        /// </summary>
        public class ArchiveRootNodeGenerator : IStorageNodeGenerator
        {
        #region IStorageNodeGenerator Members

            /// <summary>
            /// Factory used through IStorageNodeGenerator to make an ArchiveRootNode for a storage
            /// entry.
            /// </summary>
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ArchiveRootNode(parent, storage);
            }

        #endregion
        }

        internal class ArchiveRootNodeReader : StorageFolderNodeReader
        {
            public ArchiveRootNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }

            /// <summary>
            /// Uses ArchiveFolderNode's ordering, so only ArchiveFolderNode children move ahead of
            /// other nodes.
            /// </summary>
            protected override void SortNodes()
            {
                ArchiveFolderNode.SortNodes(node.Nodes);
            }
        }
    }
}
