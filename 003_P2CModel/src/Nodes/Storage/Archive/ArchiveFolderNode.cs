/*
 * Defines the property keys for archive entries and the node that stands for a folder inside an
 * archive. The node reads its children through a reader that puts subfolders before other nodes.
 * It also keeps message counts: saved counts are restored from the mount point's context data at
 * the end of initialization, and on request it recounts its direct children. It then writes the
 * totals back to the same context data and notifies subscribers. Its static column list and
 * sorting creator are also returned by ArchiveRootNode.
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
    /// Property keys for archive entries. The five general ones become grid columns below, and
    /// ArchiveRootNode files every attribute key under one category.
    /// </summary>
    public class ArchiveNames
    {
        public const string ArchiveSize = "archive_size";
        public const string ArchivePackedSize = "archive_packed_size";
        public const string ArchiveLastWriteTime = "archive_last_write_time";
        public const string ArchiveAttributes = "archive_attributes";
        public const string ArchiveRatio = "archive_ratio";
        public const string ArchiveAttributeArchive = "archive_atr_archive";
        public const string ArchiveAttributeCompressed = "archive_atr_compressed";
        public const string ArchiveAttributeEncrypted = "archive_atr_encrypted";
        public const string ArchiveAttributeHiden = "archive_atr_hidden";
        public const string ArchiveAttributeReadOnly = "archive_atr_readonly";
        public const string ArchiveAttributeSystem = "archive_atr_system";
        public const string ArchiveAttributeOffline = "archive_atr_offline";
        public const string ArchiveAttributeSparse = "archive_atr_sparse";
        public const string ArchiveAttributeIndexed = "archive_atr_indexed";
        public const string ArchiveAttributeTemporary = "archive_atr_temporary";
        public const string ArchiveAttributeReparse = "archive_atr_reparse";
    }

	/// <summary>
	/// Archive subfolder
	/// </summary>
    [NodeType("FS")]
    [NodeType("FSFolder")]
    [NodeType("Archive")]
    public class ArchiveFolderNode : StorageFolderNode, IGridNode, ICounterContainer
    {
        #region Extensions

        /// <summary>
        /// One sorting-value creator shared by every archive folder and by ArchiveRootNode.
        /// </summary>
        internal static GenSortingValueCreator<ArchiveFolderNode> soringValueCreator =
            new GenSortingValueCreator<ArchiveFolderNode>(typeof(ArchiveFolderNode));

        /// <summary>
        /// Column order of the archive grid. Each key is prefixed with "Properties.Archive." to
        /// find its header.
        /// </summary>
        static string[] propertiesNames = 
            new string[]
                {
                    ArchiveNames.ArchiveSize,
                    ArchiveNames.ArchivePackedSize,
                    ArchiveNames.ArchiveRatio,
                    ArchiveNames.ArchiveLastWriteTime,
                    ArchiveNames.ArchiveAttributes
                };

        /// <summary>
        /// Localized headers in the same order as propertiesNames, filled once by the static
        /// constructor.
        /// </summary>
        public static List<string> propertiesColumnsNames = new List<string>();

        static ArchiveFolderNode()
        {
            // Example: "archive_size" is looked up as "Properties.Archive.archive_size".
            foreach (string str in propertiesNames)
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Archive." + str));
        }
        #endregion

        public ArchiveFolderNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
            // Field initializers run before the base constructor in C#, so counterHelper is
            // already set when used here.
            counterHelper.InitCounterManager(this);
        }

        #region Reading counts
        /// <summary>
        /// Holds this node's own and subfolder message counts together with their read and saved
        /// flags.
        /// </summary>
        private CounterContentHelper counterHelper = new CounterContentHelper();

        /// <summary>
        /// Before base initialization finishes, restores counts saved earlier for this URL if the
        /// mount point has context data for it.
        /// </summary>
        internal override void EndInit()
        {
            if ((MountPointNode) != null && (MountPointNode.EvidenceContextData != null))
            {
                ContextData contextData = MountPointNode.EvidenceContextData.JustGetContextData(URL);
                // JustGetContextData can return null, and then nothing is restored.
                if (contextData != null)
                    counterHelper.CountingMessages(contextData);
            }

            base.EndInit();
        }

        /// <summary>
        /// Writes this node's counts into its context data. Example: after ReadMessageCount found 3
        /// countable files and 10 messages below, CounterParams(3, 10) is stored.
        /// </summary>
        private void SaveTotalCounts()
        {
            counterHelper.SavedTotalCount = true;
            
            // -1 stands for a message count that has not been read.
            int i = -1;
            if (MessagesReaded) i = (MessageCount);

            // Without a mount point or context data nothing is stored, yet SavedTotalCount was
            // already set above.
            if ((MountPointNode) != null && (MountPointNode.EvidenceContextData != null))
                MountPointNode.EvidenceContextData.GetContextData(URL).ReplaceParameter(
                    new CounterParams(i, counterHelper.SubFoldersMessageCount));
        }
        #endregion

        protected override IReader CreateReader()
        {
            return new ArchiveFolderNodeReader(this);
        }

        public override string IconName
        {
            get { return "folder"; }
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.Archive."; }
        }

        public ISortingValueCreator SortingValueCreator
        {
            get { return soringValueCreator; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }

        /// <summary>
        /// Reorders a child collection in place: ArchiveFolderNode children first, all other nodes
        /// after, each group keeping its order. Example: [file a, folder X, file b, folder Y]
        /// becomes [X, Y, a, b].
        /// </summary>
        internal static void SortNodes(INodeCollection nodes)
        {
            INodeCollection folders, files;

            // Clearing and refilling happen under the collection's lock, so no locked reader sees
            // it half empty.
            lock (nodes)
            {
                folders = new INodeCollection();
                files = new INodeCollection();
                foreach (INode node in nodes)
                {
                    if (node is ArchiveFolderNode)
                        folders.Add(node);
                    else
                        files.Add(node);
                }

                nodes.Clear();
                nodes.AddRange(folders);
                nodes.AddRange(files);
            }
        }

        #region ICounterContainer Members

        public event ICounterContainerDelegate CountUpdated;

        public void OnCountUpdated()
        {
            if (CountUpdated != null)
            {
                // Each subscriber is started separately with BeginInvoke, so the caller does not
                // wait and handlers run on other threads.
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
        /// Recounts from the children already read; it neither reads children nor recurses. Both
        /// counts restart from zero under the nodes lock.
        /// </summary>
        public virtual void ReadMessageCount()
        {
            lock (nodes)
            {
                counterHelper.SubFoldersMessageCount = 0;
                counterHelper.MessageCount = 0;

                foreach (INode node in nodes)
                {
                    StorageFileNode mFile = node as StorageFileNode;
                    if (mFile != null)
                    {
                        // Only files marked as countable add to this folder's own count.
                        if (mFile.CanBeCounted)
                            counterHelper.MessageCount++;
                    }
                    else
                    {
                        // Only ArchiveFolderNode children feed the subfolder total, with the
                        // counts they hold right now, so children must be counted first. Example:
                        // a child with 4 messages and 6 below adds 10.
                        ArchiveFolderNode mFolder = node as ArchiveFolderNode;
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
            // True once the reader has filled the children.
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

            // Synchronous read, skipped when the children are already read.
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

            // Starts a read through the same reader without checking nodesReaded.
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
            // Localized label used while a forced count runs.
            get { return P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.FilesProcessed"); }
        }

        #endregion

        /// <summary>
        /// Creates ArchiveFolderNodes.
        /// </summary>
        public class ArchiveFolderNodeGenerator : IStorageNodeGenerator
        {
        #region IStorageNodeGenerator Members

            /// <summary>
            /// Factory used through IStorageNodeGenerator to make an ArchiveFolderNode for a
            /// storage entry.
            /// </summary>
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ArchiveFolderNode(parent, storage);
            }

        #endregion
        }

        /// <summary>
        /// Reader whose only change is ordering children with the folder-first SortNodes above.
        /// </summary>
        internal class ArchiveFolderNodeReader : StorageFolderNodeReader
        {
            public ArchiveFolderNodeReader(StorageNode storageNode)
                : base(storageNode) { }

            protected override void SortNodes()
            {
                ArchiveFolderNode.SortNodes(node.Nodes);
            }
        }
    }
}
