/*
 * Root node of a case storage that keeps message counts for its subtree and notifies subscribers
 * when they change. ReadMessageCount tallies countable file children, adds the totals of device
 * and grid root children, stores the result in the mount point's evidence context data and raises
 * CountUpdated. EndInit reloads such stored counts for the node's URL before base initialization
 * finishes. All count state lives in counterHelper, which the constructor binds to this node, and
 * folder reading goes through one lazily created reader guarded by synchNodesReaded.
 */
using System;
using System.Collections.Generic;
using dorlafen.Interfaces;
using UtilsLib.Generic;
using P2CModel.CounterLogic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;

namespace P2CModel.Nodes.Storage.DSCaseStorage
{
    [NodeType("DSCaseStorage")]
    [NodeType("FS")]
    public class DSCaseRootNode : StorageFolderNode, ICounterContainer
    {
        /// <summary>
        /// Factory handed to the storage layer. Each call wraps the given storage in a new
        /// DSCaseRootNode under parent, and the new modifier hides the base class member of the
        /// same name.
        /// </summary>
        public new class DSCaseRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new DSCaseRootNode(parent, storage);
            }
        }

        #region events

        #region CounterLogic
        /// <summary>
        /// Backing delegate for CountUpdated. The compare-exchange loops below replace it as a
        /// whole instead of guarding it with a lock.
        /// </summary>
        private ICounterContainerDelegate countUpdated;
        public event ICounterContainerDelegate CountUpdated
        {
            add
            {
                ICounterContainerDelegate cur = countUpdated;
                ICounterContainerDelegate start;
                do
                {
                    start = cur;
                    var snapshot = (ICounterContainerDelegate)Delegate.Combine(start, value);
                    // CompareExchange returns the value it found; if that differs from start another
                    // thread won the race and the loop rebuilds from that newer value.
                    cur = System.Threading.Interlocked.CompareExchange(ref countUpdated, snapshot, start);
                } while (cur != start);
            }
            // Mirrors add, using Delegate.Remove. Removing a handler that is not subscribed leaves
            // the list unchanged, and removing the last handler sets the field to null.
            remove
            {
                ICounterContainerDelegate cur = countUpdated;
                ICounterContainerDelegate start;
                do
                {
                    start = cur;
                    var snapshot = (ICounterContainerDelegate)Delegate.Remove(start, value);
                    cur = System.Threading.Interlocked.CompareExchange(ref countUpdated, snapshot, start);
                } while (cur != start);
            }
        }
        /// <summary>
        /// Holds every counter value and flag this node exposes; the counter properties below only
        /// forward to it. C# runs field initializers before the base constructor, so the helper
        /// already exists when the constructor body calls InitCounterManager.
        /// </summary>
        private CounterContentHelper counterHelper = new CounterContentHelper();
        public DSCaseRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
            counterHelper.InitCounterManager(this);
        }

        public override string IconName
        {
            get
            {
                return "dscase_container";
            }
        }

        /// <summary>
        /// Restores counts that SaveTotalCounts stored for this URL. JustGetContextData can return
        /// null, and then nothing is restored before base initialization.
        /// </summary>
        internal override void EndInit()
        {
            if (MountPointNode != null && MountPointNode.EvidenceContextData != null)
            {
                var context = MountPointNode.EvidenceContextData.JustGetContextData(URL);
                if (context != null)
                {
                    counterHelper.CountingMessages(context);
                }
            }
            base.EndInit();
        }

        /// <summary>
        /// Persists counts into the context so a later EndInit can restore them without re-reading
        /// children. Does nothing when MountPointNode or its context data is missing.
        /// </summary>
        private void SaveTotalCounts()
        {
            if (MountPointNode == null || MountPointNode.EvidenceContextData == null)
                return;
            counterHelper.SavedTotalCount = true;
            // This local shadows the property, hence this.MessageCount below. When MessagesReaded
            // is false, -1 is saved in place of the current count.
            int MessageCount = -1;
            if (MessagesReaded)
                MessageCount = this.MessageCount;

            MountPointNode.EvidenceContextData.GetContextData(URL).ReplaceParameter(
                new CounterParams(MessageCount, counterHelper.SubFoldersMessageCount));
        }
        #endregion //CounterLogic

        /// <summary>
        /// Each handler is started separately with BeginInvoke, so this method returns without
        /// waiting for them. Handlers run on thread-pool threads in no set order.
        /// </summary>
        public void OnCountUpdated()
        {
            if (countUpdated != null)
                foreach (ICounterContainerDelegate del in countUpdated.GetInvocationList())
                    del.BeginInvoke(this, null, null);
        }
        #endregion // events

        #region counters helper properties
        public int MessageCount
        {
            get { return counterHelper.MessageCount; }
        }

        public bool MessagesReaded
        {
            get { return counterHelper.MessagesReaded; }
        }

        public virtual void ReadMessageCount()
        {
            // The tally runs under the nodes lock, and both counts are reset first so repeated
            // calls recompute rather than accumulate. Example: three countable files plus one
            // device root reporting 5 own and 2 subfolder messages give MessageCount 3 and
            // SubFoldersMessageCount 7.
            lock (nodes)
            {
                counterHelper.SubFoldersMessageCount = 0;
                counterHelper.MessageCount = 0;
                foreach (INode node in nodes)
                {
                    // Each file adds one, but only when CanBeCounted is true. Device and grid
                    // roots contribute the counts they already hold, and those counts are not
                    // recomputed here.
                    if (node is StorageFileNode && ((StorageFileNode)node).CanBeCounted)
                    {
                        counterHelper.MessageCount += 1;
                    }

                    if (node is DSCaseDeviceRootNode)
                    {
                        DSCaseDeviceRootNode deviceNode = (DSCaseDeviceRootNode)node;
                        counterHelper.SubFoldersMessageCount += deviceNode.MessageCount + deviceNode.SubFoldersMessageCount;
                    }

                    if (node is DSCaseGridRootNode)
                    {
                        var gridNode = (DSCaseGridRootNode)node;
                        counterHelper.SubFoldersMessageCount += gridNode.MessageCount + gridNode.SubFoldersMessageCount;
                    }
                }
            }

            // Saving and notifying happen after the nodes lock is released, so no handler is
            // started while nodes is locked.
            SaveTotalCounts();

            OnCountUpdated();
        }

        public int SubFoldersMessageCount
        {
            get { return counterHelper.SubFoldersMessageCount; }
        }

        public bool SubFoldersReaded
        {
            get { return counterHelper.SubFoldersReaded; }
        }

        public bool FoldersReaded
        {
            get { return nodesReaded; }
        }

        public void ReadFolders()
        {
            // Creating the reader under synchNodesReaded gives concurrent callers one shared
            // reader. Read is then skipped once nodesReaded is set.
            lock (synchNodesReaded)
            {
                if (reader == null)
                    reader = CreateReader();
            }

            if (!nodesReaded)
                reader.Read();
        }

        public void BeginReadFolders()
        {
            // Unlike ReadFolders, this calls StartRead even when the folders have already been
            // read.
            lock (synchNodesReaded)
            {
                if (reader == null)
                    reader = CreateReader();
            }

            reader.StartRead();
        }

        public void CopyCounter(ICounterContainer counterContainer)
        {
            counterHelper.CopyCounter(counterContainer);
        }

        #endregion

        #region counting worker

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
    }
}
