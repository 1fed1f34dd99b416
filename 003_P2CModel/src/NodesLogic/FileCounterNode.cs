/*
 * A folder node that counts its countable files and rolls up the totals of nested FileCounterNode
 * folders, keeping its state in a CounterContentHelper. EndInit loads counts saved earlier for the
 * node's URL through the mount point. ReadMessageCount recomputes the counts from the current
 * children, SaveTotalCounts writes them back, and OnCountUpdated notifies CountUpdated subscribers
 * asynchronously. The nested reader counts child counter folders once the folder read finishes,
 * and notifies at once when there are none. One lazily created reader serves both the blocking and
 * the asynchronous folder reads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using P2CModel.CounterLogic;
using P2CModel.NativeWrappers;
using P2CModel.PluginContexts;
using P2CModel.Nodes.Storage;

namespace P2CModel.NodesLogic
{
    public class FileCounterNode:StorageFolderNode,ICounterContainer,ICounterManager
    {
        internal class FileCounterNodeReader:StorageFolderNode.StorageFolderNodeReader
        {
            public FileCounterNodeReader(StorageNode storageNode):base(storageNode)
            {
            }
            /// <summary>
            /// Runs once the nodes have been read. Child counting is skipped when totals were
            /// already saved or when ChildFoldersCounter is not -1, so it happens at most once for
            /// a given helper state. With two FileCounterNode children the counter becomes 2. With
            /// none it is 0 and OnCountUpdated fires immediately, while the lock is still held.
            /// </summary>
            protected override void SetNodeIsReaded()
            {
                FileCounterNode counterNode = (FileCounterNode)this.storageNode;
                lock (node.SynchNodesReaded)
                {
                    node.nodesReaded = true;
                    if (counterNode.counterHelper.SavedTotalCount || (counterNode.counterHelper.ChildFoldersCounter != -1))
                        return;
                    counterNode.counterHelper.ChildFoldersCounter = 0;
                    lock (node.Nodes)
                    {
                        foreach (INode n in node.Nodes)
                        {
                            if (n is FileCounterNode)
                                counterNode.counterHelper.ChildFoldersCounter += 1;
                        }
                    }
                    if (counterNode.counterHelper.ChildFoldersCounter <= 0)
                        counterNode.OnCountUpdated();
                }
            }
        }
        private CounterContentHelper counterHelper = new CounterContentHelper();

        public FileCounterNode(INode parent, StorageWrapper storage) :
            base(parent, storage)
        {
            counterHelper.InitCounterManager(this);
        }

        private ICounterContainerDelegate countUpdated;
        /// <summary>
        /// Compare-and-swap subscription: a combined delegate is installed only if the field still
        /// holds the value it was built from; otherwise the loop retries with the newer list.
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
                    cur = Interlocked.CompareExchange(ref this.countUpdated, snapshot, start);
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
                    cur = Interlocked.CompareExchange(ref this.countUpdated, snapshot, start);
                } while (cur != start);
            }
        }
        /// <summary>
        /// Saved counts are fetched through the mount point's counter-node lookup before base
        /// initialisation; when none exist, the helper keeps its defaults.
        /// </summary>
        internal override void EndInit()
        {
            ContextData lastContextData = null;
            if (this.MountPointNode != null)
                lastContextData = this.MountPointNode.JustGetContextDataForCounterNode(URL);
            if (lastContextData != null)
                counterHelper.CountingMessages(lastContextData);	
            base.EndInit();
        }
        /// <summary>
        /// SavedTotalCount is set before anything else, even when no context data is found and
        /// nothing is written. Either way, later completed reads then skip child counting. An
        /// unread own count is stored as -1.
        /// </summary>
        private void SaveTotalCounts()
        {
            counterHelper.SavedTotalCount = true;
            int messageCount = -1;
            if (MessagesReaded)
                messageCount = MessageCount;
	
            ContextData contextData = null;
            if (MountPointNode != null)
                contextData = MountPointNode.GetContextDataForCounterNode(URL);
            if (contextData == null)
            {
                System.Diagnostics.Trace.WriteLine("FileCounterNode::SaveTotalCounts contextData == null for URL = " + URL);
                return;
            }
            contextData.ReplaceParameter(new CounterParams(messageCount, counterHelper.SubFoldersMessageCount));
        }
        /// <summary>
        /// Handlers are started with BeginInvoke from a snapshot of the invocation list, so the
        /// caller does not wait for them.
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
        /// Rebuilds the counts under a lock on nodes. Each StorageFileNode with CanBeCounted adds
        /// one to MessageCount, and each FileCounterNode child adds its MessageCount plus its
        /// SubFoldersMessageCount. For example, three countable files and one child folder with 1
        /// own and 6 nested give 3 and 7. Other child types, and files that cannot be counted, add
        /// nothing. The totals are saved and listeners notified after the lock is released.
        /// </summary>
        public virtual void ReadMessageCount()
        {
            lock (nodes)
            {
				counterHelper.SubFoldersMessageCount = 0;
				counterHelper.MessageCount=0;
				foreach (INode n in nodes)
                {
                    StorageFileNode message = n as StorageFileNode;
                    if (message != null)
					{
						if (message.CanBeCounted)
							counterHelper.MessageCount += 1;
					}
                    FileCounterNode folder = n as FileCounterNode;
                    if (folder != null)
						counterHelper.SubFoldersMessageCount += folder.MessageCount + folder.SubFoldersMessageCount;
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
        /// StartRead is called even when the nodes are already read.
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
		/// Force-compute state and control are delegated to the counter helper.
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
