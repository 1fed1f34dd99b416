/*
 * Counts the folders and messages under a storage node on a background thread, with pause, resume
 * and stop. Start runs StartForceCompute, which stops and joins any earlier walk before launching
 * ForceComputeThreadRun. That method builds a fresh node over its own storage handle, walks it
 * depth first through RecursiveRead, and in its finally blocks sets the final state and disposes
 * everything it opened. Pause and Resume toggle pauseEvent, which the walk waits on before each
 * folder, and Stop sets abortCalculating, which the walk checks after each subtree. A task
 * restored from its serialized form holds only the start URL and reopens the node for each run.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Threading;
using P2CModel.NodesLogic;
using P2CModel.CounterLogic;
using P2CModel.NativeWrappers;
using System.Diagnostics;
using P2CModel.Model;
using P2CModel.Tasks.Helpers;
using P2CModel.Utils;
using dorlafen.Interfaces;

using UtilsLib.Utills;

namespace P2CModel.Tasks.Storage
{
    public class ComputingTask : BaseTask
    {
        #region CountingTaskCreator
        /// <summary>
        /// Persisted form of the task; the only field it adds to the base info is the start node
        /// URL.
        /// </summary>
        [Serializable]
        public class CountingTaskSerializationInfo : TaskSerializationInfo
        {
            public string startingNodeURL;

            public CountingTaskSerializationInfo() { }

            public CountingTaskSerializationInfo(ComputingTask task) : base(task)
            {
                // Takes the live node's URL when one is held, otherwise the stored URL, so a
                // restored task that has not run, or whose reopened node was released after a run,
                // still serializes the same address.
                startingNodeURL = task.startNode == null? task.startNodeURL: task.startNode.URL;
            }
        }

        public class CountingTaskCreator : ITaskCreator
        {
            #region ITaskDeserializerCreator Members

            public ITask Create(dorlafen.Interfaces.CaseDB.Task taskData)
            {
                // Rebuilds a task from the serialized text in the case record; the result has no
                // start node until it runs.
                CountingTaskSerializationInfo info = Serializer<CountingTaskSerializationInfo>.Deserialize(taskData.Value);

                return new ComputingTask(info);
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Resource texts are loaded once per type; strCurrentFolder is used as a format string
        /// taking the subfolder name and a whole percentage.
        /// </summary>
        static string strName = Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.Name");
        static string strCurrentFolder = Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.CurrentFolder");

        /// <summary>
        /// Starts signalled so the walk runs; Pause resets it, which blocks the worker at its next
        /// WaitOne in RecursiveRead until Resume or Stop sets it again.
        /// </summary>
        ManualResetEvent pauseEvent = new ManualResetEvent(true);

        StorageNode startNode;
        /// <summary>
        /// Set only by the restoring constructor and used when startNode is null.
        /// </summary>
        string startNodeURL;

        Thread forceComputeThread;

        /// <summary>
        /// sycError guards readException, which node_Error fills from a node's Error event and
        /// RecursiveRead rethrows; sycCurrentNodeRead guards currentNode, the node whose folders
        /// are being read.
        /// </summary>
        object sycError = new object();
        object sycCurrentNodeRead = new object();
        Exception readException;
        INode currentNode;

        /// <summary>
        /// Set under syncTask by StopForceCompute and checked by the walk on entry to each node and
        /// after each subtree; StartForceCompute clears it.
        /// </summary>
        bool abortCalculating;

        internal ComputingTask(CountingTaskSerializationInfo info) : base(info)
        {
            // Restores state and source URL; the start node itself is opened later by
            // ForceComputeThreadRun.
            taskInfo = info.Info;
            SetFinishedState(info);

            startNodeURL = info.startingNodeURL;
        }

        public ComputingTask(StorageNode _startNode)
        {
            // Used with a live node: the task starts ready and the node's URL becomes the task
            // source.
            startNode = _startNode;

            taskState = TaskState.tsReady;
            taskInfo.Name = strName;
            taskInfo.Source = startNode.URL;
        }

        public override string TaskSerializationInfo
        {
            get
            {
                CountingTaskSerializationInfo info = new CountingTaskSerializationInfo(this);
                return Serializer<CountingTaskSerializationInfo>.Serialize(info);
            }
        }
        public override string IconName
        {
            get
            {
                return "counting";
            }
        }

        public override bool IsAgentTask
        {
            get { return false; }
        }

        public override string SessionId
        {
            get { return ""; }
        }

        #region ITask Members

        public override void Start()
        {
            StartForceCompute();
        }

        public override void Stop()
        {
            StopForceCompute();
        }

        public override void Pause()
        {
            pauseEvent.Reset();
            lock (syncTask)
            {
                taskState = TaskState.tsPaused;
            }
            OnUpdate();
        }

        public override void Resume()
        {
            base.Resume();
            pauseEvent.Set();

            lock (syncTask)
            {
                taskState = TaskState.tsRunning;
            }
            OnUpdate();
        }

        #endregion
        #region ICallDisposable Members
        public override void Dispose()
        {
            // Disposal only signals the walk to stop; it does not wait for the worker thread to
            // end.
            Stop();
        }

        #endregion
        private void StartForceCompute()
        {
            // Stops a walk already running before starting a new one, and waits for the old
            // thread to finish its finally block.
            StopForceCompute();
            if (forceComputeThread != null)
                forceComputeThread.Join();

            lock (syncTask)
            {
                taskState = TaskState.tsReady;
                abortCalculating = false;
            }

            forceComputeThread = new Thread(this.ForceComputeThreadRun);
            forceComputeThread.Start();
        }

        private void StopForceCompute()
        {
            // Marks the run stopped only while the worker is alive, but always sets pauseEvent so
            // a paused worker wakes, reaches a checkpoint and sees abortCalculating.
            if (forceComputeThread != null && forceComputeThread.IsAlive)
            {
                lock (syncTask)
                {
                    abortCalculating = true;
                    taskState = TaskState.tsStopped;
                    taskInfo.Progress = "";
                }
            }
            pauseEvent.Set();
        }

        /// <summary>
        /// Worker body. Any error, including one a node reports through its Error event, ends as
        /// tsError with the message as progress; a normal end is tsFinished with a count, while an
        /// aborted run keeps the stopped state set by StopForceCompute.
        /// </summary>
        private void ForceComputeThreadRun()
        {
            lock (sycError)
            {
                // Clears any error left from a previous run, since node_Error only ever sets it.
                readException = null;
            }
            bool finished = true;

            StorageNode node = null;
            List<IDisposable> historyForDispose = null;

            StorageWrapper storage = null;
            bool startFromRoot = false;


            /// Начало try
            try
            {
                /// Если стартовая нода не определена
                if (startNode == null)
                {
                    // A restored task opens its start node from the stored URL; startFromRoot
                    // makes the finally block dispose it and reset startNode to null, so the next
                    // run reopens it.
                    List<IDisposable> objectsToDispose = new List<IDisposable>();
                    startNode = NodeUtils.OpenNodeByURL(startNodeURL, objectsToDispose, true) as StorageNode;
                    startFromRoot = true;
                }

                /// Если у стоваой ноды есть родитель (проще говоря, это не стыковая нода с складом данных)
                if (startNode.Parent != null && startNode.Parent is StorageNode)
                {
                    // Opens a separate storage handle for the node's URL; historyForDispose
                    // receives the objects opened along the way and is released in the finally
                    // block.
                    storage = URLNavigator.OpenStorageByURL(startNode.URL, out historyForDispose);

                    lock (syncTask)
                    {
                        // A stop that arrived while the storage was opening ends the run here; the
                        // finally block still releases what was opened.
                        if (abortCalculating)
                            return;
                    }

                }
                else
                {
                    // A node not under a storage parent carries its own storage, so a clone gives
                    // the walk a separate handle.
                    storage = startNode.Storage.Clone();
                }                   //то это означает, что склад данных - и есть родитель ноды.  Local: Case 1 -> Evidence 1 -> abc.pst

                // The walk reads this new node rather than startNode, and the new node is disposed
                // when the run ends.
                node = Model.Model.MainModel.StorageNodeFactory.CreateNode(
                    storage.StorageType,
                    startNode.Parent,
                    storage
                );
                // Once handed to the node, the storage is left to it; clearing the variable keeps
                // the finally block from disposing it, which happens only if a failure comes
                // before this line.
                storage = null;

                /* New distribute mechanism */
                {
                    if (startNode.SourceStreamName != null)
                    {
                        // Copies the stream name, the local connection with the start URL, and the
                        // plugin id of startNode onto the new node.
                        node.SetAsStreamResult(startNode.SourceStreamName);
                    }

                    node.InjectionInit(
                        Model.Model.MainModel.ConnectionManager.LocalConnection,
                        startNode.URL
                    );

                    node.PluginId = startNode.PluginId;
                }
                /* END New distribute mechanism */

                lock (syncTask)
                {
                    taskState = TaskState.tsRunning;
                }
                OnUpdate();

                // Only counter containers are walked; any other node type finishes at once with
                // progress Done.
                ICounterContainer cc = node as ICounterContainer;

                if (cc != null)
                {
                    RecursiveRead(cc);
                }
            }

            catch (ThreadAbortException)
            {
                // A thread abort is reported as stopped with empty progress.
                finished = false;

                lock (syncTask)
                {
                    taskState = TaskState.tsStopped;
                    taskInfo.Progress = "";
                }
            }
            catch (Exception ex)
            {
                finished = false;

                lock (syncTask)
                {
                    taskState = TaskState.tsError;
                    /// Ошибка
                    taskInfo.Progress = ex.Message;

                    try
                    {
                        // Tracing is wrapped so a failure while logging cannot escape after the
                        // error state is set.
                        Trace.WriteLine(new Exception("Error while executing task", ex), 
                            Model.Model.MainModel.ResourceManager.GetHeader("TaskListControl.Title"));
                    }
                    catch (Exception)
                    {
                    }
                 }
            }
            finally
            {
                try
                {
                    // A stopped run skips the finished state and count; either way listeners get
                    // OnUpdate and then OnStateChanged.
                    if (!abortCalculating)
                    {
                        if (finished == true)
                        {
                            lock (syncTask)
                            {
                                taskState = TaskState.tsFinished;
                                ICounterContainer cc = node as ICounterContainer;
                                if (cc != null)
                                {
                                    // Progress shows subfolder plus direct message counts,
                                    // formatted with separators and placed into the container's
                                    // ProcessedString format.
                                    taskInfo.Progress = string.Format(cc.ProcessedString, NumberWithSeparator.Convert(cc.SubFoldersMessageCount + cc.MessageCount));
                                }
                                else
                                {
                                    taskInfo.Progress = "Done";
                                }
                            }

                            // Refreshes the start node for its listeners unless it was disposed
                            // during the walk.
                            if (!startNode.IsDisposed)
                                startNode.OnUpdate();
                        }
                    }
                    OnUpdate();
                }
                finally
                {
                    // Inner finally so the state change is announced and the node, storage and
                    // opened objects are released even if the updates above throw.
                    OnStateChanged();

                    if (node != null)
                    {
                        node.Dispose();
                        node = null;
                    }

                    if (storage != null)
                    {
                        storage.Dispose();
                        storage = null;
                    }


                    if (historyForDispose != null)
                    {
                        URLNavigator.ClearObjectsToDispose(historyForDispose);
                        historyForDispose = null;
                    }

                    if (startFromRoot)
                    {
                        startNode.Dispose();
                        startNode = null;
                    }
                }
            }
        }

        /// <summary>
        /// Reads one container depth first: its folder list, then each child container, then its
        /// own message count, publishing counters after the folder read and again at the end.
        /// Returns early when the node is disposed or the task is aborting.
        /// </summary>
        private void RecursiveRead(ICounterContainer node)
        {
            pauseEvent.WaitOne();

            if (node.IsDisposed)
            {
                return;
            }
            lock (syncTask)
            {
                if (abortCalculating) 
                    return;
            }

            // A container whose folders were already read is left as is; one whose folders this
            // walk read is cleared and refreshed in the finally block after its subtree, even on
            // error or abort.
            bool clearNeeded = true;

            try
            {
                try
                {
                    lock (sycCurrentNodeRead)
                    {
                        currentNode = node;
                    }
                    // The handler is attached only around ReadFolders; removing it with a new
                    // delegate works because delegates on the same target and method compare
                    // equal.
                    node.Error += new INodeErrorDelegate(node_Error);
                    if (node.FoldersReaded)  // если уже все прочитанли то overhead
                        clearNeeded = false;
                    else
                        node.ReadFolders(); // INFO: Чтение Folders Count и SubFolders Messages Count
                }
                finally
                {
                    node.Error -= new INodeErrorDelegate(node_Error);
                    lock (sycCurrentNodeRead)
                    {
                        currentNode = null;
                    }
                }

                // An error raised through the Error event during ReadFolders is rethrown here,
                // ending the whole walk in ForceComputeThreadRun's error handler.
                lock (sycError)
                {
                    if (readException != null)
                    {
                        throw readException;
                    }
                }


                ICounterContainer cc = node as ICounterContainer;
                if (cc != null)
                {
                    Model.Model.MainModel.OnUpdateCounters(cc);
                }

                // Progress percent uses the child's index before it is read: child 3 of 8 gives 3
                // * 100.0 / 8 = 37.5, cast to 37, so the last child still shows below 100.
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    INode subNode = node.Nodes[i];

                    // Checked before each child so a pause takes effect between siblings as well
                    // as on entry to a node.
                    pauseEvent.WaitOne();

                    lock (syncTask)
                    {
                        /// Идет обработка
                        taskInfo.Progress = string.Format(strCurrentFolder, subNode.Name, (int)((i * 100.0) / node.Nodes.Count));
                    }

                    cc = subNode as ICounterContainer;
                    /// Начало рекурсивного спуска до самого последнего
                    if (cc != null)    // если слой не последний падет вниз
                    {
                        // An abort inside the subtree stops the loop at once, skipping this node's
                        // message count.
                        RecursiveRead(cc);

                        lock (syncTask)
                        {
                            if (abortCalculating) 
                                return;
                        }
                    }
                }

                /// INFO: Подсчет сообщений в папках вообще
                node.ReadMessageCount();

                cc = node as ICounterContainer;
                if (cc != null)
                {
                    Model.Model.MainModel.OnUpdateCounters(cc);
                }
            }
            finally
            {
                if (clearNeeded == true)
                {
                    node.Clear();
                    ((BaseContainerNode)node).OnUpdate(true);
                }
            }

        }

        /// <summary>
        /// Runs on whichever thread raises the node's Error event; only the latest exception is
        /// kept.
        /// </summary>
        private void node_Error(INode node, Exception ex)
        {
            lock (sycError)
            {
                readException = ex;
            }
        }
    }
}
