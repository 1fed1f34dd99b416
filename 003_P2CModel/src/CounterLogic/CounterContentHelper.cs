/*
 * Tracks message counts for one storage node: the total for the node itself and the total for its
 * subfolders. CountingMessages fills these from the CounterParams entry in a context, and
 * CopyCounter takes them from another counter container. The force-compute members pass through to
 * a counter manager that InitCounterManager creates from the node, so that call must come before
 * them.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;
using P2CTypes;

namespace P2CModel.CounterLogic
{
    internal class CounterContentHelper
    {
        /// <summary>
        /// Stays null until a count is read or set, so MessagesReaded reports whether it has a
        /// value, while MessageCount gives 0 in the meantime.
        /// </summary>
        protected int? messageCount;
        protected int subFoldersMessageCount;
        protected bool savedTotalCount;
        /// <summary>
        /// Starts at -1, meaning unknown; CountingMessages sets it to 0 when it finds
        /// CounterParams, which makes SubFoldersReaded true.
        /// </summary>
        protected int childFoldersCounter = -1;
        private ICounterManager counterManager;

        public CounterContentHelper()
        {
        }

        public void InitCounterManager(StorageNode node)
        {
            // Only the first call creates the manager; a later call with a different node keeps
            // the first manager.
            if (counterManager == null)
                counterManager = new DefaultCounterManager(node);
        }
        public void CountingMessages(ContextData contextData)
        {
            var counterParams = contextData[typeof (CounterParams)] as CounterParams;
            if (counterParams != null)
            {
                savedTotalCount = true;
                childFoldersCounter = 0;
                // A negative ItemsCount leaves messageCount as it was (for example, still null and
                // unread), but TotalItemsCount is copied in every case.
                if (counterParams.ItemsCount >= 0)
                    messageCount = counterParams.ItemsCount;
                subFoldersMessageCount = counterParams.TotalItemsCount;
            }
        }

        public int MessageCount
        {
            get { return messageCount.GetValueOrDefault(); }
            set { messageCount = value; }
        }

        public bool MessagesReaded
        {
            get
            {
                return messageCount.HasValue;
            }
        }

        public int SubFoldersMessageCount
        {
            get { return subFoldersMessageCount; }
            set { subFoldersMessageCount = value; }
        }

        public int ChildFoldersCounter
        {
            get { return childFoldersCounter; }
            set { childFoldersCounter = value; }
        }

        public bool SavedTotalCount
        {
            get { return savedTotalCount; }
            set { savedTotalCount = value; }
        }

        public bool SubFoldersReaded
        {
            get { return childFoldersCounter == 0; }
        }

        public void CopyCounter(ICounterContainer counterContainer)
        {
            messageCount = counterContainer.MessageCount;
            subFoldersMessageCount = counterContainer.SubFoldersMessageCount;
        }

        public bool ForceComputingCompleted
        {
            // counterManager starts null, so InitCounterManager must already have run.
            get { return counterManager.ForceComputingCompleted; }
        }

        public bool ForceComputingRunning
        {
            get { return counterManager.ForceComputingRunning; }
        }

        public void StartForceCompute()
        {
            counterManager.StartForceCompute();
        }

        public void StopForceCompute()
        {
            counterManager.StopForceCompute();
        }
    }
}
