/*
 * Represents a device-level folder in a DSCase storage tree that keeps its own file count and a
 * rolled-up count of the folders below it. All counter state lives in a CounterContentHelper.
 * EndInit refills the helper from context data saved earlier. ReadMessageCount recomputes the
 * counts from the current children, SaveTotalCounts writes them back, and CountUpdated subscribers
 * are then notified asynchronously. When a folder read finishes, the nested reader counts the
 * child device folders into the helper. Folder reading is lazy: a single reader, created under the
 * synchNodesReaded lock, serves both ReadFolders and BeginReadFolders.
 */
using System;
using System.Collections.Generic;
using P2CModel.CounterLogic;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using P2CModel.Parsers;
using UtilsLib.Generic;

namespace P2CModel.Nodes.Storage.DSCaseStorage
{
    [NodeType("DSCaseStorage"), NodeType("FS"), NodeType("FSFolder")]
    public class DSCaseDeviceRootNode:StorageFolderNode,ICounterContainer,ICounterManager
    {
        /// <summary>
        /// Factory that builds this node type for a given parent and storage wrapper.
        /// </summary>
        public class DSCaseDeviceRootNodeGenerator:IStorageNodeGenerator
        {
            #region INodeGenerator Members

            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new DSCaseDeviceRootNode(parent, storage);
            }

            #endregion
        }
        /// <summary>
        /// Stays null until an "icon_stream_type" stream is processed, and IconName falls back to
        /// "DSCase.folder" until then.
        /// </summary>
        private string iconName=null;
        internal class FileCounterNodeReader : StorageFolderNode.StorageFolderNodeReader
        {
            public FileCounterNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }
            /// <summary>
            /// Runs when the folder read completes. Child counting is skipped when SaveTotalCounts
            /// has already run or when ChildFoldersCounter holds anything other than -1, so it
            /// happens at most once for a given helper state. A folder with three
            /// DSCaseDeviceRootNode children ends with ChildFoldersCounter at 3. With none the
            /// counter is 0 and OnCountUpdated fires at once, while the lock is still held.
            /// </summary>
            protected override void SetNodeIsReaded()
            {
                DSCaseDeviceRootNode rootNode = (DSCaseDeviceRootNode)this.storageNode;
                lock (node.SynchNodesReaded)
                {
                    node.nodesReaded = true;
                    if (rootNode.counterHelper.SavedTotalCount || (rootNode.counterHelper.ChildFoldersCounter != -1))
                        return;
                    rootNode.counterHelper.ChildFoldersCounter = 0;
                    lock (node.Nodes)
                    {
                        foreach (INode n in node.Nodes)
                        {
                            // Only child device folders are counted here, not grid roots or files.
                            if (n is DSCaseDeviceRootNode)
                                rootNode.counterHelper.ChildFoldersCounter += 1;
                        }
                    }
                    if (rootNode.counterHelper.ChildFoldersCounter <= 0)
                        rootNode.OnCountUpdated();
                }
            }
        }
        /// <summary>
        /// Holds every count and flag for this node; InitCounterManager in the constructor links it
        /// back to this node.
        /// </summary>
        private CounterContentHelper counterHelper = new CounterContentHelper();

        public DSCaseDeviceRootNode(INode parent, StorageWrapper storage) :
            base(parent, storage)
        {
            counterHelper.InitCounterManager(this);
        }


        public override string IconName
        {
            get
            {
                return iconName ?? "DSCase.folder";
            }
        }

        /// <summary>
        /// An "icon_stream_type" value is an integer in string form. It is mapped through
        /// Names.GetIconName and prefixed with "DSCase.", and the stream is consumed here rather
        /// than passed to the base class. Any other stream goes to StorageFolderNode.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            if(stream.Name == "icon_stream_type")
            {
                int _iconType = Convert.ToInt32((string)stream.Value);
                iconName = "DSCase."+Names.GetIconName(_iconType);
                return;
            }
            base.ProcessStream(stream);
        }
        
        private ICounterContainerDelegate countUpdated;
        /// <summary>
        /// Subscribing uses a compare-and-swap loop instead of a lock. A combined delegate is built
        /// from the value just read, and CompareExchange installs it only if the field still holds
        /// that value. If another thread changed the field in the meantime, the loop retries with
        /// the newer list.
        /// </summary>
        public event ICounterContainerDelegate CountUpdated
        {
            add
            {
                ICounterContainerDelegate start;
                ICounterContainerDelegate cur = countUpdated;
                do
                {
                    start = cur;
                    ICounterContainerDelegate snapshot =
                        (ICounterContainerDelegate)Delegate.Combine(start, value);
                    cur = System.Threading.Interlocked.CompareExchange(ref this.countUpdated, snapshot, start);
                } while (cur != start);
            }
            remove
            {
                ICounterContainerDelegate start;
                ICounterContainerDelegate cur = countUpdated;
                do
                {
                    start = cur;
                    ICounterContainerDelegate snapshot =
                        (ICounterContainerDelegate)Delegate.Remove(start, value);
                    cur = System.Threading.Interlocked.CompareExchange(ref this.countUpdated, snapshot, start);
                } while (cur != start);
            }
        }
        /// <summary>
        /// Before base initialisation, counts stored earlier for this node's URL are loaded into
        /// the helper. This happens only when a mount point with evidence context data exists and
        /// holds an entry for the URL; otherwise the helper keeps its defaults.
        /// </summary>
        internal override void EndInit()
        {
            if (this.MountPointNode != null)
            {
                if (this.MountPointNode.EvidenceContextData != null)
                {
                    PluginContexts.ContextData lastContextData = this.MountPointNode.EvidenceContextData.JustGetContextData(URL);
                    if (lastContextData != null)
                        counterHelper.CountingMessages(lastContextData);
                }
            }
            base.EndInit();
        }
        /// <summary>
        /// SavedTotalCount is set first, which makes later completed folder reads skip child
        /// counting. The node's own count is written as -1 when its messages have not been read, so
        /// a stored -1 means unknown rather than empty.
        /// </summary>
        private void SaveTotalCounts()
        {
            counterHelper.SavedTotalCount = true;
            int messageCount = -1;
            if (MessagesReaded)
                messageCount = MessageCount;
            // Nothing is saved when the mount point or its evidence context data is absent;
            // the returned context data must exist.
            if (this.MountPointNode != null && this.MountPointNode.EvidenceContextData != null)
                this.MountPointNode.EvidenceContextData.GetContextData(URL).ReplaceParameter(new PluginContexts.CounterParams(messageCount, counterHelper.SubFoldersMessageCount));
        }
        /// <summary>
        /// Handlers are taken from a snapshot of the invocation list and each one is started with
        /// BeginInvoke, so this call returns without waiting for any of them.
        /// </summary>
        public void OnCountUpdated()
        {
            if (this.countUpdated != null)
            {
                Delegate[] arrayDelegates = this.countUpdated.GetInvocationList();
                foreach (Delegate dl in arrayDelegates)
                {
                    ICounterContainerDelegate d = (ICounterContainerDelegate)dl;
                    d.BeginInvoke(this, null, null);
                }
            }
        }
        #region ICounterContainer Members

        public int MessageCount
        {
            get
            {
                return counterHelper.MessageCount;
            }
        }

        public bool MessagesReaded
        {
            get
            {
                return counterHelper.MessagesReaded;
            }
        }

        /// <summary>
        /// Rebuilds both counts from the current children while holding a lock on nodes. Each
        /// StorageFileNode with CanBeCounted adds one to MessageCount. Each child device folder or
        /// grid root adds its MessageCount plus its SubFoldersMessageCount. For example, two
        /// countable files, a device folder with 3 own and 4 nested, and a grid root with 5 give
        /// MessageCount 2 and SubFoldersMessageCount 12. Child values are read as they stand at
        /// that moment. The totals are saved and listeners notified after the lock is released.
        /// </summary>
        public virtual void ReadMessageCount()
        {
            lock (nodes)
            {
                counterHelper.SubFoldersMessageCount = 0;
                counterHelper.MessageCount = 0;
                foreach (INode n in nodes)
                {
                    StorageFileNode message = n as StorageFileNode;
                    if (message != null)
                    {
                        if (message.CanBeCounted)
                            counterHelper.MessageCount += 1;
                    }
                    DSCaseDeviceRootNode folder = n as DSCaseDeviceRootNode;
                    if (folder != null)
                        counterHelper.SubFoldersMessageCount += folder.MessageCount + folder.SubFoldersMessageCount;
                    DSCaseGridRootNode grid = n as DSCaseGridRootNode;
                    if(grid != null)
                        counterHelper.SubFoldersMessageCount += grid.MessageCount + grid.SubFoldersMessageCount;
                }
            }
            SaveTotalCounts();
            OnCountUpdated();
        }

        public int SubFoldersMessageCount
        {
            get
            {
                return counterHelper.SubFoldersMessageCount;
            }
        }

        public bool SubFoldersReaded
        {
            get
            {
                return counterHelper.SubFoldersReaded;
            }
        }
        public bool FoldersReaded
        {
            get
            {
                return this.nodesReaded;
            }
        }

        /// <summary>
        /// The reader is created on first use, and the blocking Read is skipped once the nodes have
        /// been read.
        /// </summary>
        public void ReadFolders()
        {
            lock (synchNodesReaded)
            {
                if (reader==null)
                    reader = CreateReader();
            }
            if (!nodesReaded)
                reader.Read();
        }

        /// <summary>
        /// Unlike ReadFolders, this calls StartRead even when the nodes have already been read.
        /// </summary>
        public void BeginReadFolders()
        {
            lock (synchNodesReaded)
            {
                if (reader==null)
                    reader = CreateReader();
            }
            reader.StartRead();
        }

        public void CopyCounter(ICounterContainer counterContainer)
        {
            counterHelper.CopyCounter(counterContainer);
        }

        #endregion


        /// <summary>
        /// Force-compute state and control are passed straight through to the counter helper.
        /// </summary>
        public bool ForceComputingCompleted
        {
            get
            {
                return counterHelper.ForceComputingCompleted;
            }
        }

        public bool ForceComputingRunning
        {
            get
            {
                return this.counterHelper.ForceComputingRunning;
            }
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
            get
            {
                return Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.FilesProcessed");
            }
        }
    }
}
