using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UtilsLib.Generic;
using P2CModel.NativeWrappers;
using P2CModel.Reports;
using P2CModel.Nodes.Storage.NEMX;
using System.Xml.Serialization;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.SQLite;
using P2CModel.Nodes.Storage;

namespace P2CModel.Tasks.Storage
{
    /// <summary>
    /// One source to mount. Instances are ordered by path with ordinal string comparison, which
    /// puts a parent folder before the paths nested under it.
    /// </summary>
    public class MountSource : IComparable<MountSource>
    {
        public P2CModel.Nodes.Storage.MountSourceType sourceType;
        public int CompareTo(MountSource other)
        {
            return this.path.CompareTo(other.path);
        }
        public string path = "";
        /// <summary>
        /// Candidate plugins are tried in list order. A path that one plugin mounts is skipped by
        /// every later source whose path contains it.
        /// </summary>
        public List<string> pluginId = new List<string>();
    }
    /// <summary>
    /// Mount task
    /// </summary>
    public class MountTask : BaseTask
    {
        private List<MountSource> toMount;
        private List<P2CModel.Nodes.Storage.MountPointNode> mounted = new List<Nodes.Storage.MountPointNode>();
        private List<string> mountedPathes = new List<string>();
        private Thread mountingThread;
        P2CModel.NativeWrappers.Connection connection = P2CModel.Model.Model.MainModel.ConnectionManager.LocalConnection;
        private ManualResetEvent pauseEvent = new ManualResetEvent(true);
        private bool cancelMount;
        
        public MountTask(List<MountSource> toMount)
        {
            this.toMount = toMount;
        }

        public override string IconName
        {
            get { return "counting"; }
        }
        /// <summary>
        /// Override from ITask
        /// </summary>
        public override bool IsAgentTask
        {
            get { return false; }
        }

        /// <summary>
        /// Override from ITask
        /// </summary>
        public override string SessionId
        {
            get { return ""; }
        }

        /// <summary>
        /// Start mounting execution
        /// </summary>
        public override void Start()
        {
            StartMounting();
        }
        /// <summary>
        /// Stops mounting execution
        /// </summary>
        public override void Stop()
        {
            StopMounting();
        }
        /// <summary>
        /// Override from ITask
        /// </summary>
        public override void Pause()
        {
            pauseEvent.Reset();
            lock (syncTask)
                taskState = TaskState.tsPaused;
            OnUpdate();
        }

        /// <summary>
        /// Override from ITask
        /// </summary>
        public override void Resume()
        {
            base.Resume();
            pauseEvent.Set();
            lock (syncTask)
                taskState = TaskState.tsRunning;
            OnUpdate();
        }

        /// <summary>
        /// Stops mounting
        /// </summary>
        public override void Dispose()
        {
            Stop();
        }

        //Creates thread for mounting process
        private void StartMounting()
        {
            // Any earlier run is stopped and joined first so that two mounting threads never
            // share the toMount and mounted lists.
            StopMounting();
            if (mountingThread != null)
                mountingThread.Join();
            lock (syncTask)
            {
                this.taskState = TaskState.tsReady;
                cancelMount = false;
            }

            mountingThread = new Thread(MountThreadRun);
            mountingThread.Start();
        }

        //Stops mounting process
        private void StopMounting()
        {
            // The thread is not aborted. It sees cancelMount before its next source and then still
            // marks the task finished.
            if (mountingThread != null && mountingThread.IsAlive)
            {
                lock (syncTask)
                {
                    cancelMount = true;
                    this.taskState = TaskState.tsStopped;
                    taskInfo.Progress = "";
                }
            }

            // The pause event is released so that a paused worker cannot stay blocked while a stop
            // is pending.
            pauseEvent.Set();
        }

        //Method, that executed inside thread
        private void MountThreadRun()
        {
            try
            {
                lock (syncTask)
                    this.taskState = TaskState.tsRunning;
                OnStateChanged();
                // Sources are processed in list order, so the skip check below only works if
                // parents come before their children, as a sort by path would arrange.
                for (int i = 0; i < toMount.Count; i++)
                {
                    MountSource m = toMount[i];
                    // Progress is reported every 50 items and on the last one. For example, with
                    // 120 sources the updates fire at i = 0, 50, 100 and 119, giving 0%, 41%, 83%
                    // and 99%.
                    if (i % 50 == 0 || i == toMount.Count - 1)
                    {
                        int currentProgress = i * 100 / toMount.Count;
                        taskInfo.Progress = string.Format("{0}%", currentProgress);
                        taskInfo.ProgressCount = currentProgress.ToString();
                        OnUpdate();
                    }
                    // Cancellation is checked only between sources. A mount already in progress is
                    // never interrupted.
                    pauseEvent.WaitOne();
                    if (cancelMount)
                        break;

                    bool alreadyMounted = false;
                    foreach (string p in mountedPathes)
                    {
                        // This is a substring test, not a prefix test, so any path that contains a
                        // mounted path anywhere in it is treated as already mounted.
                        if (m.path.Contains(p))
                        {
                            alreadyMounted = true;
                            break;
                        }
                    }
                    if (!alreadyMounted)
                        foreach (string pl in m.pluginId)
                        {
                            try
                            {
                                if (P2CModel.Nodes.Storage.MountPointNode.CanBeMounted(connection, m.path, pl, m.sourceType))
                                {
                                    // The node is named after the last backslash-separated
                                    // segment. A path with no backslash gives LastIndexOf = -1, so
                                    // the whole path is used.
                                    string name = m.path.Substring(m.path.LastIndexOf('\\') + 1);
                                    P2CModel.Nodes.Storage.MountPointNode node = new P2CModel.Nodes.Storage.MountPointNode(null, name, connection, "");
                                    node.Mount(m.path, m.sourceType, pl);
                                    mounted.Add(node);
                                    mountedPathes.Add(m.path);
                                }
                            }
                            catch (Exception ex)
                            {
                                System.Diagnostics.Trace.WriteLine(ex);
                            }
                        }
                }
                lock (syncTask)
                    this.taskState = TaskState.tsFinished;
                OnStateChanged();
            }
            catch (Exception ex)
            {
                P2CModel.Model.Model.MainModel.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Mounted nodes
        /// </summary>
        public List<P2CModel.Nodes.Storage.MountPointNode> MountedNodes
        {
            get { return mounted; }
        }

        /// <summary>
        /// Mounted pathes
        /// </summary>
        public List<string> MountedPathes
        {
            get { return mountedPathes; }
        }


    }
}
