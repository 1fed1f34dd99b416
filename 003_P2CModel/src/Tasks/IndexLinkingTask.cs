/*
 * Links indexed MD5 entries of the active case to external hash databases on a worker thread. The
 * constructor keeps only connected database nodes; WorkFunc then pulls entries from the case
 * provider in batches, starting at lastId, and tests each entry against every database node. The
 * matches become a bit mask, which is written back in the chosen LinkingMode. BeforeFinish, called
 * by ThreadTask after the final state is set, refreshes the hash root and any open storages. Clear
 * then removes the Disposed handlers that WorkFunc subscribed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Nodes.Hashes;
using System.Diagnostics;
using P2CModel.Model;
using P2CModel.NodesLogic;
using dorlafen.Interfaces;
using P2CModel.Nodes;

namespace P2CModel.Tasks
{
    public class IndexLinkingTask : ThreadTask
    {
        /// <summary>
        /// Passed to GetIndexMD5 together with lastId as the batch size for each provider call.
        /// </summary>
        private const int maxCount = 50;
        /// <summary>
        /// Updated for each delivered entry, including skipped ones, so each later GetIndexMD5 call
        /// is given the newest Id.
        /// </summary>
        private int lastId;
        private LinkingMode linkingMode;
        private List<DatabaseRootNode> hashesDBNodes = new List<DatabaseRootNode>();
        /// <summary>
        /// These resource strings are read once, when the type is first used, so MainModel and its
        /// ResourceManager must already exist by then.
        /// </summary>
        private static string strName = Model.Model.MainModel.ResourceManager.GetMessage("IndexLinkingTask.Name");
        private static string strAlreadyRunning = Model.Model.MainModel.ResourceManager.GetMessage("IndexLinkingTask.AlreadyRunning");
        private static string strHashesLinked = Model.Model.MainModel.ResourceManager.GetMessage("IndexLinkingTask.HashesLinked");

        /// <summary>
        /// Entries whose Md5 equals this value are neither counted nor linked, but lastId still
        /// moves past them.
        /// </summary>
        private static string strZeroFileHash = "D41D8CD98F00B204E9800998ECF8427E";

        /// <summary>
        /// Counts the entries that were actually examined. linkedCounter counts changed entries in
        /// Add mode and matching node hits in the update modes.
        /// </summary>
        private int counter;
        private int linkedCounter;
        // storage nodes for updating after finishing Index linking task
        private List<StorageNode> storagesForUpdate;

        /// <summary>
        /// Same as the full constructor, with no storages to refresh at the end.
        /// </summary>
        public IndexLinkingTask(int lastId, IEnumerable<DatabaseRootNode> hashesDBNodes, LinkingMode linkingMode)
            : this(lastId, hashesDBNodes, linkingMode, null)
        { 

        }

        public IndexLinkingTask(int lastId, IEnumerable<DatabaseRootNode> hashesDBNodes, LinkingMode linkingMode, 
            List<StorageNode> storagesForUpdate)
        {
            // Construction fails while the task pool already reports a running index linking task;
            // WorkFunc checks this again when the thread starts.
            if (Model.Model.MainModel.TaskPool.CheckRunningIndexLinkingTask())
                throw new Exception(strAlreadyRunning);
            this.linkingMode = linkingMode;
            this.lastId = lastId;
            if (storagesForUpdate != null)
            {
                // A copy is taken, so later changes to the caller's list do not affect which
                // storages get refreshed.
                this.storagesForUpdate = new List<StorageNode>(storagesForUpdate);
            }
            // Nodes that are disconnected now are dropped here; WorkFunc drops any that are
            // disposed or disconnected by the time it runs.
            foreach (var node in hashesDBNodes)
                if (node.IsConnected)
                    this.hashesDBNodes.Add(node);

            taskInfo.Name = strName;
        }

        public override string IconName
        {
            get { return "external_link"; }
        }

        public override string SessionId
        {
            get { return ""; }
        }

        public override bool IsAgentTask
        {
            get { return false; }
        }

        protected override void WorkFunc()
        {
            if (Model.Model.MainModel.TaskPool.CheckRunningIndexLinkingTask())
                throw new Exception(strAlreadyRunning);

            StringBuilder strBuilder = new StringBuilder();
            string category = Model.Model.MainModel.ResourceManager.GetHeader("LinkinWithHashesDB");

            strBuilder.Append("Linking task started");
            Trace.WriteLine(strBuilder.ToString(), category);
            strBuilder.Remove(0, strBuilder.Length);

            try
            {

                // Iterates over an ArrayList copy because nodes are removed from hashesDBNodes
                // inside the loop.
                foreach (DatabaseRootNode hashesNode in new ArrayList(hashesDBNodes))
                {
                    if (hashesNode.IsDisposed || !hashesNode.IsConnected)
                    {
                        hashesDBNodes.Remove(hashesNode);
                        continue;
                    }

                    // If any remaining node is disposed, the handler requests a stop without
                    // joining. Clear removes this subscription again.
                    hashesNode.Disposed += new ICallDisposableDelegate(databaseRootNode_Disposed);
                }

                // With no usable node left, the task reports itself finished at once, using the
                // current counter values.
                if (hashesDBNodes.Count == 0)
                {
                    taskInfo.Progress = string.Format(strHashesLinked, counter, linkedCounter);
                    OnUpdate(TaskState.tsFinished);
                    return;
                }

                dorlafen.Interfaces.CaseDB.IDataProvider provider;
                {
                    Case caseGroup;
                    Model.Model.MainModel.GetActiveCaseThrow(out caseGroup);
                    provider = caseGroup.Provider;
                }

                
                
                int beginId = lastId;
                // Number of Ids beyond lastId; for example, lastId 100 and a provider maximum of
                // 500 give 400. Zero or less means nothing to link.
                int length = provider.LastIndexMD5Id() - lastId;
                counter = 0;
                linkedCounter = 0;

                if (length > 0)
                {

                    // The callback runs for each entry of a batch and sets _continue to false on
                    // abort. The loop repeats while the call returns a positive value.
                    while (provider.GetIndexMD5(delegate(IndexMd5 md5, ref bool _continue)
                    {

                        // Blocks here while the task is paused, because Pause resets runEvent.
                        runEvent.WaitOne();
                        _continue = !CheckAbort();

                        lock (syncTask)
                            taskState = TaskState.tsRunning;

                        lastId = md5.Id;
                        if (_continue && (md5.Md5 != strZeroFileHash))
                        {
                            // With beginId 100, length 400 and lastId 300, this gives 50, shown as
                            // "200/400 (50 %)".
                            int perc = (int)((100.0 * (lastId - beginId)) / length);
                            taskInfo.Progress = string.Format("{0}/{1} ({2} %)", lastId - beginId, length, perc);
                            OnUpdate();

                            // Add mode starts from the existing link bits, so it can only set
                            // bits. The update modes rebuild the mask from the current matches
                            // only.
                            int link = 0;
                            if (linkingMode == LinkingMode.Add)
                                link = md5.ExternalLink;

                            foreach (var node in hashesDBNodes)
                            {
                                if (node.CheckMd5(md5.Md5) > 0)
                                {
                                    // Each database sets the bit at its attached hash Id; a match
                                    // on Id 2 with existing link 1 gives 5.
                                    link |= (1 << node.AttachedHash.Id);
                                    if (linkingMode != LinkingMode.Add)
                                        linkedCounter++;
                                }
                            }

                            if (linkingMode == LinkingMode.Add)
                            {
                                // Add mode writes, and counts, only when a new bit appeared. The
                                // update modes always write and pass whether this is a FullUpdate.
                                if (link != md5.ExternalLink)
                                {
                                    provider.AddExternalLink(md5.Id, link);
                                    linkedCounter++;
                                }
                            }
                            else
                            {
                                provider.UpdateExternalLink(md5.Id, link, linkingMode == LinkingMode.FullUpdate);
                            }
                            counter++;
                        }
                    }, lastId, maxCount) > 0) 
                    {
                        // Between batches, waits again if paused and leaves the loop on abort;
                        // CheckAbort has already set the state to stopped.
                        runEvent.WaitOne();
                        if (CheckAbort())
                        {
                            strBuilder.Append("Linking task aborted");
                            Trace.WriteLine(strBuilder.ToString(), category);
                            break;
                        }

                        lock (syncTask)
                            taskState = TaskState.tsRunning;
                    }
                }
            }
            finally
            {

                // Logs a summary chosen by the state at the moment this block runs.
                switch (taskState)
                {
                    case TaskState.tsError:
                        strBuilder.Append("Linking task finished with error");
                        break;
                    case TaskState.tsStopped:
                        strBuilder.Append("Linking task stopped");
                        break;
                    default:
                        strBuilder.Append("Linking task finished - ");
                        strBuilder.Append(linkedCounter);
                        strBuilder.Append(" items linked, ");
                        strBuilder.Append(counter);
                        strBuilder.Append(" items processed");
                        break;
                }

                Trace.WriteLine(strBuilder.ToString(), category);
            }
        }

        void databaseRootNode_Disposed(ICallDisposable node)
        {
            // Stops without joining, so the code disposing the node is not made to wait for this
            // thread.
            ThreadStop(false);
        }

        private void Clear()
        {
            // Unsubscribes the handler added in WorkFunc, so the nodes no longer call back into
            // this task.
            foreach (DatabaseRootNode hashesNode in hashesDBNodes)
            {
                hashesNode.Disposed -= new ICallDisposableDelegate(databaseRootNode_Disposed);
            }
            hashesDBNodes.Clear();
        }

        public override void Dispose()
        {
            lock (this)
            {
                // Stops the thread through the base Dispose before the node list is cleared.
                base.Dispose();
                Clear();
            }
        }

        protected override void BeforeFinish()
        {
            try
            {
                // Only a finished run with nodes left marks the hashes root as modified. The first
                // node's parent is taken to be the HashesRootNode shared by all the nodes.
                if (taskState == TaskState.tsFinished && hashesDBNodes.Count > 0)
                {
                    ((HashesRootNode)hashesDBNodes[0].Parent).MakeValidLastModified(hashesDBNodes);
                }

                taskInfo.Progress = string.Format(strHashesLinked, counter, linkedCounter);
                if (storagesForUpdate != null)
                {
                    //update indexed data in open storages
                    foreach (var storage in storagesForUpdate)
                    {
                        // Skips storages that are disposed, have no parent, have a disposed
                        // parent, or use another reader type.
                        if (!storage.IsDisposed && storage.Parent != null && !storage.Parent.IsDisposed && storage.Reader is StorageNode.StorageNodeReader)
                        {
                            ((StorageNode.StorageNodeReader)storage.Reader).UpdateIndexedData();
                        }
                    }
                }
            }
            finally
            {
                // Runs even if a storage update throws, so handlers and node references are always
                // released.
                Clear();
            }
        }

        /// <summary>
        /// Add only sets new bits. PartialUpdate and FullUpdate overwrite the stored link and pass
        /// their difference on as a flag to UpdateExternalLink.
        /// </summary>
        public enum LinkingMode
        { 
            Add,
            PartialUpdate,
            FullUpdate
        }
    }
}
