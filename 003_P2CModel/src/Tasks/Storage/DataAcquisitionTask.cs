/*
 * Acquires storage items, given as URLs or as selected nodes, into a destination path, either as
 * ordinary files or through a StorageWriter into a forensic container. Each constructor fills the
 * tasks list with TaskInfo entries and hooks the DataAcquisitionHelper events. Start builds a
 * start buffer for tasks[taskIndex] and runs one DataAcquisitionSession; when a session succeeds
 * and entries remain, SessionObserver_Finished advances taskIndex and calls Start again, so
 * entries run one after another. Helper callbacks log progress, write per-file .MD5 files and
 * append lines to per-directory summary streams, which are closed and hashed on completion or
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using dorlafen.Interfaces;
using System.Diagnostics;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.NFS;
using P2CModel.Model;
using P2CModel.Sessions;
using P2CModel.Tasks.Helpers;
using P2CModel.Utils;
using P2CModel.Reports;

namespace P2CModel.Tasks.Storage
{
    /*<DataAcquisitionTaskSerialization>*/
    /// <summary>
    /// Class for performing data acquisition
    /// </summary>
    public class DataAcquisitionTask : SessionTask, IAcquisitionProvider
    {
        /// <summary>
        /// Persisted form of the task: base task data plus each entry's url, the destination path,
        /// the recursive flag and the container flag. Node-based details such as rootNode,
        /// evidencePath, plugins and itemsToAcquire are not stored, so a restored task rebuilds its
        /// entries from URLs and resolves roots again in Start.
        /// </summary>
        public class DataAcquisitionTaskSerInfo : TaskSerializationInfo
        {
            public string path = null;
            public bool recursive;
            public bool toForensicContainer;

            public List<string> URLs = new List<string>();

            public DataAcquisitionTaskSerInfo(DataAcquisitionTask task)
                : base(task)
            {
                // For node-based entries info.url is the parent node's URL, so after a restore the
                // individual selected child names are no longer known, only that URL.
                foreach (TaskInfo info in task.tasks)
                {
                    URLs.Add(info.url);
                }

                path = task.helper.Path;
                recursive = task.recursive;
                toForensicContainer = task.toForensicContainer;
            }

            /// <summary>
            /// Leaves every field at its default; used when the task is rebuilt from its stored
            /// text by DataAcquisitionTaskCreator.
            /// </summary>
            public DataAcquisitionTaskSerInfo()
            {
            }

        }
        /*</DataAcquisitionTaskSerialization>*/

        /*<Constructors>*/
        internal DataAcquisitionTask(DataAcquisitionTaskSerInfo serInfo)
            : base(serInfo)
        {
            // The container flag is restored, but no StorageWriter is created on this path, so
            // CanBeStarted reports false for a restored container task.
            toForensicContainer = serInfo.toForensicContainer;
            InitFromURLs(serInfo.recursive, serInfo.path, serInfo.URLs);
            SetStoppedState(serInfo);
        }

        /// <summary>
        /// Single-URL acquisition to an ordinary destination. isNormalPath is false for P2x paths;
        /// it later decides whether helper_EndStreamAcquisition writes MD5 files or closes a native
        /// handle.
        /// </summary>
        public DataAcquisitionTask(string URL, string path, bool recursive)
        {
            this.recursive = recursive;
            isNormalPath = !NativeUtils.IsP2xPath(path);

            taskInfo.Name = DataAcquisitionHelper.strName;
            taskInfo.Source = URL;
            taskInfo.Destination = path;

            tasks.Add(TaskInfoFromUrl(URL));

            helper = new DataAcquisitionHelper(this, path);
            Hook(helper);
        }

        /// <summary>
        /// Acquisition of selected child nodes of parentNode. When parentNode is null, the first
        /// node becomes the parent and the caller's collection is cleared, so the whole of that
        /// node is acquired; nodes must then hold at least one item.
        /// </summary>
        public DataAcquisitionTask(StorageNode parentNode, INodeCollection nodes, string path, bool recursive)
        {
            this.recursive = recursive;

            if (parentNode == null)
            {
                parentNode = nodes[0] as StorageNode;
                nodes.Clear();
            }

            isNormalPath = !NativeUtils.IsP2xPath(path);

            taskInfo.Name = DataAcquisitionHelper.strName;
            taskInfo.Source = parentNode.URL;
            taskInfo.Destination = path;
            tasks.Add(TaskInfoFromNodes(parentNode, nodes));

            helper = new DataAcquisitionHelper(this, path);
            Hook(helper);
        }

        /// <summary>
        /// Same as the single-URL constructor but writes into a forensic container through a
        /// StorageWriter built from the connection found for the URL.
        /// </summary>
        public DataAcquisitionTask(string URL, string path, IntPtr storageContainer, bool recursive)
        {
            this.recursive = recursive;
            toForensicContainer = true;
            isNormalPath = !NativeUtils.IsP2xPath(path);

            taskInfo.Name = DataAcquisitionHelper.strName;
            taskInfo.Source = URL;
            taskInfo.Destination = path;

            tasks.Add(TaskInfoFromUrl(URL));

            helper = new DataAcquisitionHelper(this, path);
            Hook(helper);

            Connection conn = NodeUtils.GetConnectionByURL(URL);
            storageWriter = new StorageWriter(conn.UserContext, conn.StorageProcessor, storageContainer, path, helper);

            // Registers the task with the main model under the lower-cased destination; the same
            // key is used by OnDataAcquisitionTaskFinished in SessionObserver_Finished and
            // Dispose.
            Model.Model.MainModel.OnDataAcquisitionTaskStart(Info.Destination.ToLower(), this);
        }

        public DataAcquisitionTask(StorageNode parentNode, INodeCollection nodes, string path, 
            IntPtr storageContainer, bool recursive)
        {
            this.recursive = recursive;
            toForensicContainer = true;

            if (parentNode == null)
            {
                parentNode = nodes[0] as StorageNode;
                nodes.Clear();
            }

            isNormalPath = !NativeUtils.IsP2xPath(path);
            
            taskInfo.Name = DataAcquisitionHelper.strName;
            taskInfo.Source = parentNode.URL;
            taskInfo.Destination = path;
            tasks.Add(TaskInfoFromNodes(parentNode, nodes));

            helper = new DataAcquisitionHelper(this, path);
            Hook(helper);

            // Here the writer uses the parent node's own user context and connection instead of a
            // URL lookup.
            storageWriter = new StorageWriter(parentNode.UserContext, parentNode.Connection.StorageProcessor, storageContainer, path, helper);

            Model.Model.MainModel.OnDataAcquisitionTaskStart(Info.Destination.ToLower(), this);
        }

		/// <summary>
		/// Several URLs into one forensic container; each URL becomes its own entry, and the
		/// writer's connection is looked up with an empty URL.
		/// </summary>
		public DataAcquisitionTask(IList<string> urls, string path, IntPtr storageContainer, bool recursive)
        {
            toForensicContainer = true;
            InitFromURLs(recursive, path, urls);

    		Connection conn = NodeUtils.GetConnectionByURL("");
            storageWriter = new StorageWriter(conn.UserContext, conn.StorageProcessor, storageContainer, path, helper);

			Model.Model.MainModel.OnDataAcquisitionTaskStart(Info.Destination.ToLower(), this);
		}

		/// <summary>
		/// Several URLs to an ordinary destination; storageWriter stays null, so sessions are
		/// started without a writer.
		/// </summary>
		public DataAcquisitionTask(IList<string> urls, string path, bool recursive)
        {
            InitFromURLs(recursive, path, urls);
        }

        /// <summary>
        /// Shared setup for URL lists. Source is left empty because there may be many sources; each
        /// URL is parsed into a separate TaskInfo run in list order.
        /// </summary>
        private void InitFromURLs(bool recursive, string path, IList<string> urls)
        {
            this.recursive = recursive;
            isNormalPath = !NativeUtils.IsP2xPath(path);

            taskInfo.Name = DataAcquisitionHelper.strName;
            taskInfo.Source = "";
            taskInfo.Destination = path;
            foreach (string url in urls)
            {
                tasks.Add(TaskInfoFromUrl(url));
            }

            helper = new DataAcquisitionHelper(this, path);
            Hook(helper);
        }

        /// <summary>
        /// Splits a URL into its parent URL and the names to acquire under it. If the parent ends
        /// in *VFM or *binary_file, the URL itself is treated as the parent and the name list is
        /// emptied, so the whole item is taken. rootNode stays null and is resolved later in Start.
        /// </summary>
        private static TaskInfo TaskInfoFromUrl(string url)
        {
            TaskInfo info = new TaskInfo();
            info.url = url;

            info.parentURL = URLHelper.GetURLNames(url, out info.itemsToAcquire);
            if (info.parentURL.EndsWith(@"*VFM") || info.parentURL.EndsWith(@"*binary_file"))
            {
                info.parentURL = url;
                info.itemsToAcquire.Clear();
            }

            // parentPath is the parent URL with the project prefix removed; Start passes it to
            // URLNavigator.GetRootStorageNode.
            info.parentPath = info.parentURL.Replace(ProjectsDefinition.p2c_prefics, "");
            
            info.rootNode = null;

            return info;
        }

        /// <summary>
        /// Builds one entry for a node selection. rootNode is found by walking up Parent while it
        /// is a StorageNode. For example, files a and b under folder F give evidencePath = [F.URL]
        /// and itemsToAcquire = [a, b].
        /// </summary>
        private static TaskInfo TaskInfoFromNodes(StorageNode parentNode, INodeCollection nodes)
        {
            TaskInfo info = new TaskInfo();

            info.rootNode = parentNode;
            info.url = parentNode.URL;
            while (info.rootNode.Parent is StorageNode)
            {
                info.rootNode = (StorageNode)info.rootNode.Parent;
            }

            string rootOrFS_URL = string.Empty;
            if (nodes.Count > 0)
            {
                foreach (INode node in nodes)
                {
                    StorageNode sNode = node as StorageNode;

                    if (node.URL.Contains(@"*VFM"))
                    {
                        // Nodes inside a virtual mount point contribute the plugins of their mount
                        // point; a later such node overwrites the list of an earlier one.
                        info.plugins = URLNavigator.GetMountPointPluginsByURL(node.URL, sNode.MountPointNode);
                    }

                    // A node that has a source stream, is of FS type and whose parent has no
                    // source stream is treated as an evidence or file system root: its URL goes
                    // into evidencePath and the name list is cleared, discarding names of nodes
                    // seen before it.
                    if (sNode != null && sNode.SourceStreamName != null && parentNode.SourceStreamName == null && NodeTypeAttribute.ContainsNodeType(node, @"FS"))
                    {
                        rootOrFS_URL = node.URL;
                        // clean AcquireList
                        info.itemsToAcquire.Clear();
                        // add Evidence or FS_node url
                        if (!info.evidencePath.Contains(rootOrFS_URL))
                        {
                            info.evidencePath.Add(rootOrFS_URL);
                        }
                    }
                    else
                    {
                        // add node url if it is not Evidence
                        if (!info.evidencePath.Contains(parentNode.URL))
                        {
                            info.evidencePath.Add(parentNode.URL);
                        }
                        // add file name into AcquireList
                        info.itemsToAcquire.Add(node.URLName);
                    }
                }
            }

            // parentURL and parentPath come from the parent of parentNode, one level above the
            // folder holding the selection.
            info.parentURL = parentNode.Parent.URL;
            info.parentPath = parentNode.Parent.Path;

            return info;
        }
        /*</Constructors>*/

        private void helper_Update(Dictionary<UpdateValue, string> changes)
        {
            // Null change sets are ignored; others are copied into taskInfo under syncTask so
            // readers of the task info see a consistent update.
            if (changes != null)
            {
                lock (syncTask)
                {
                    Tasks.Helpers.BaseTaskHelper.ChangesToTaskInfo(changes, taskInfo);
                }
            }
        }

        /// <summary>
        /// Only logs; static because it uses no task state. Tabs are replaced by four spaces before
        /// tracing, as in the other log builders here.
        /// </summary>
        private static void helper_BeginFolderAcquisition(string url, string path)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Acquire folder\r\n\t    ");
            sb.Append(url);
            sb.Append("\r\n\t    Destination folder\r\n\t    ");
            sb.Append(path);
            sb.Append(" created.");
            Trace.WriteLine(sb.Replace("\t", "    ").ToString(), DataAcquisitionHelper.Category);
        }

        private void helper_EndStreamAcquisition(string url, string path)
        {
            // For ordinary destinations the file's MD5 is written to "<path>.MD5" and the line
            // "path<TAB>hash" is appended to every summary stream whose directory key occurs in
            // the path, so a file in a nested folder is also listed in summaries of enclosing
            // folders. Failures are only traced and do not stop the task.
            if (isNormalPath)
            {
                try
                {
                    string hashValue = XSLTProcessor.CalcFileMD5(path);
                    string strLine = path + '\t' + hashValue + "\r\n";

                    UnicodeEncoding unicodeEncoding = new UnicodeEncoding();

                    using (StreamWriter sw = new StreamWriter(path + ".MD5"))
                    {
                        sw.WriteLine(hashValue);

                        lock (syncSummaryStreams)
                        {
                            foreach (KeyValuePair<string, FileStream> pair in summaryFileStreams)
                            {
                                if (path.Contains(pair.Key))
                                {
                                    if (pair.Value != null)
                                    {
                                        // Summary lines are encoded as UTF-16 bytes; GetBytes adds
                                        // no byte order mark.
                                        pair.Value.Write(unicodeEncoding.GetBytes(strLine), 0, unicodeEncoding.GetByteCount(strLine));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }
            }
            else
            {
                // For P2x destinations no hash is computed; the native handle for the path and URL
                // is closed instead.
                NativeUtils.CloseHandle(path, url);
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("Acquired\r\n\t    ");
            sb.Append(url);
            Trace.WriteLine(sb.Replace("\t", "    ").ToString(), DataAcquisitionHelper.Category);
        }

        private void helper_CreateSummaryStream(string path)
        {
            try
            {
                // The stream is keyed by the directory of the summary file; for a root path
                // GetDirectoryName returns null and the root itself is used.
                string dir = Path.GetDirectoryName(path);
                if (dir == null)
                {
                    dir = Path.GetPathRoot(path);
                }

                lock (syncSummaryStreams)
                {
                    // Only the first summary file per directory is opened, exclusively; later
                    // requests for the same directory are ignored. Errors are traced and leave no
                    // entry.
                    if (!summaryFileStreams.ContainsKey(dir))
                    {
                        summaryFileStreams[dir] = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
        }

        private void helper_EndFolderAcquisition(FolderData folderData)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Folder\r\n\t    ");
            sb.Append(folderData.Path);
            sb.Append(" acquired.");
            Trace.WriteLine(sb.Replace("\t", "    ").ToString(), DataAcquisitionHelper.Category);
        }

        /*<IAcquisitionProvider>*/

        private Dictionary<string, FileStream> summaryFileStreams = new Dictionary<string, FileStream>();
        /// <summary>
        /// Guards summaryFileStreams, which is written by helper callbacks and closed by
        /// WriteSummaryMD5Files.
        /// </summary>
        protected object syncSummaryStreams = new object();

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Creates read-write stream for changing file timestamp and attribute flags
        /// </summary>
        /// <param name="filePath">File path at destination evidence</param>
        /// <returns>File stream for operation</returns>
        public FileStream CreateFile(string url, string filePath)
        {
            // The url argument is not used; the stream wraps a writable native handle obtained for
            // the destination path.
            return new FileStream(NativeUtils.GetWritableHandle(filePath), FileAccess.ReadWrite);
        }

        public void CloseFile(FileStream fileStream)
        {
            fileStream.Close();
        }

        /*</IAcquisitionProvider>*/ 
    
        #region TaskInfo
        class TaskInfo
        {
            /// <summary>
            /// url is the source item; parentURL and parentPath locate its parent; evidencePath is
            /// the list sent in the start buffer; rootNode is null until resolved; itemsToAcquire
            /// holds names relative to the parent.
            /// </summary>
            public string url = null;

            public string parentPath = null;
            public string parentURL = null;
            public List<string> evidencePath = new List<string>();
            public StorageNode rootNode = null;
            public List<string> plugins = new List<string>();
            public List<string> itemsToAcquire = new List<string>();
        }
        #endregion

        #region ProgrammerVariables

        DataAcquisitionHelper helper;

        #endregion

        #region FieldsForSessionOnly

        /// <summary>
        /// Entries are run in list order, indexed by taskIndex.
        /// </summary>
        private List<TaskInfo> tasks = new List<TaskInfo>();

        #endregion

        #region StorageWriteSupport

        public bool toForensicContainer = false;
        /// <summary>
        /// Index of the entry currently running; advanced only in SessionObserver_Finished.
        /// </summary>
        private int taskIndex = 0;

        /// <summary>
        /// Null for ordinary destinations; set to null once completed or disposed.
        /// </summary>
        private StorageWriter storageWriter;
        

        #endregion

        public bool isNormalPath = true;
        public bool recursive = false;

        #region TaskInterfaceImplementation
        public override string TaskSerializationInfo
        {
            get
            {
                // Builds a fresh snapshot on every read, so it reflects the current entries and
                // path.
                return Serializer<DataAcquisitionTaskSerInfo>.Serialize(new DataAcquisitionTaskSerInfo(this));
            }
        }

        public override string IconName
        {
            get { return "export"; }
        }

        protected override void ProcessProgress(byte[] data)
        {
            try
            {
                // Session progress data is parsed by the helper, which raises the Update and
                // acquisition events handled above; any exception stops the task asynchronously.
                helper.OnProgress(data);
            }
            catch (Exception e)
            {
                AsyncStopOnException(e);
            }
        }

        public override bool IsAgentTask
        {
            get { return true; }
        }

        public override void Start()
        {
            lock (sync)
            {
                try
                {
                    // Does nothing while a session exists; SessionObserver_Finished clears session
                    // before calling Start for the next entry.
                    if (session == null)
                    {
                        TaskInfo info = tasks[taskIndex];

                        // URL-based entries are resolved here: evidencePath is rebuilt and the
                        // root node found from parentPath.
                        if (info.rootNode == null)
                        {
                            info.evidencePath.Clear();

                            string url = info.parentURL;

                            info.rootNode = URLNavigator.GetRootStorageNode(info.parentPath);

                            // If the parent URL is not under the resolved root, the entry falls
                            // back to acquiring the whole root: url and parentURL become the root
                            // URL and the name list is cleared.
                            if (!info.parentURL.Contains(info.rootNode.URL))
                            {
                                url = info.url = info.parentURL = info.rootNode.URL;
                                info.parentPath = info.parentURL.Replace(ProjectsDefinition.p2c_prefics, "");
                                info.itemsToAcquire.Clear();
                            }

                            // Attachment pages acquire from the Attachments child of the evidence
                            // URL instead of the parent itself.
                            if (info.url.Contains(@"&page=attach"))
                            {
                                url += @"/Attachments";
                            }

                            info.evidencePath.Add(url);
                        }

                        // The entry is a sub-item acquisition when the second URL level of the
                        // item differs from that of its root; folder disks never are. In that case
                        // root URL, paths and names are sent empty, leaving evidencePath and
                        // plugins to select data.
                        bool isSubItemAcq = (URLHelper.GetURLLevel(info.url, 2) != URLHelper.GetURLLevel(info.rootNode.URL, 2));
                        IFolderDisk folderDisk = info.rootNode as IFolderDisk;
                        if (folderDisk != null && folderDisk.IsFolderDisk)
                            isSubItemAcq = false;


                        byte[] startBuffer = helper.GetStartBuffer(info.evidencePath,
                            isSubItemAcq ? string.Empty : info.rootNode.URL,
                            isSubItemAcq ? string.Empty : info.parentPath,
                            isSubItemAcq ? string.Empty : info.parentURL,
                            isSubItemAcq ? new List<string>() : info.itemsToAcquire,
                            recursive, info.plugins);

                        StringBuilder sb = new StringBuilder();
                        sb.Append("Starting the acquisition task for source(s):\r\n\t    ");
                        foreach (string name in info.itemsToAcquire)
                        {
                            sb.Append(name);
                            sb.Append("\r\n\t    ");
                        }
                        sb.Append("Destination folder:\r\n\t    ");
                        sb.Append(helper.Path);
                        Trace.WriteLine(sb.Replace("\t", "    ").ToString(), DataAcquisitionHelper.Category); 

                        // A null root is reported through OnException with the message "URL is not
                        // valid".
                        if (tasks[taskIndex].rootNode == null)
                        {
                            throw new Exception("URL is not valid");
                        }

                        DataAcquisitionSession newSession = new DataAcquisitionSession(tasks[taskIndex].rootNode.Connection, storageWriter);
                        newSession.SessionObserver.AsyncMod = false;
                        HookToSession(newSession);

                        taskInfo.Progress = "";
                        // Queued state is reported only for the first entry, so chained starts of
                        // later entries do not announce it again.
                        if (taskIndex == 0)
                        {
                            OnUpdate(TaskState.tsQueuedToRun);
                        }
                        newSession.Start(tasks[taskIndex].rootNode, startBuffer);
                    }
                }
                catch (Exception e) 
                {
                    OnException(e);
                }
            }
        }

        protected override void SessionObserver_Started()
        {
            taskInfo.Progress = DataAcquisitionHelper.strPreparing;
            Trace.WriteLine("The acquisition task started", DataAcquisitionHelper.Category);
            base.SessionObserver_Started();
        }

        protected override void SessionObserver_Finished(SessionFinishState state, byte[] data)
        {
            taskInfo.Progress = DataAcquisitionHelper.strPreparing;
            // The whole task ends when the session was stopped, failed, or ran the last entry. For
            // three URLs: entry 0 succeeds, taskIndex becomes 1 and Start runs again; after index
            // 2, 2 >= 2 ends the task.
            if (session != null && session.Stopped || state != SessionFinishState.sfsSuccess || taskIndex >= tasks.Count - 1)
            {
                Model.Model.MainModel.OnDataAcquisitionTaskFinished(taskInfo.Destination.ToLower(), this);

                base.SessionObserver_Finished(state, data);
            }
            else
            {
                taskIndex++;

                UnhookFromSession();
                // Clearing session lets the session == null check in Start pass for the next
                // entry.
                session = null;

                Start();
            }
        }

        protected override void OnFinished()
        {
            // Completion work runs only after the last entry and not in error state. With a
            // writer, the writer completes and is disposed; otherwise DoCompleted finishes the
            // helper and writes summary hashes.
            if (taskIndex >= tasks.Count - 1 && taskState != TaskState.tsError)
            {
                OnStateChanged(TaskState.tsFinished);

                if (storageWriter != null)
                {
                    storageWriter.OnCompleted();
                    storageWriter.Dispose();
                    storageWriter = null;
                }
                else
                {
                    DoCompleted();
                }
            }
        }

        protected override void OnStopped()
        {
            // Same completion as OnFinished but for any entry, since stopping ends the whole task.
            if (taskState != TaskState.tsError)
            {
                OnStateChanged(TaskState.tsStopped);

                if (storageWriter != null)
                {
                    storageWriter.OnCompleted();
                    storageWriter.Dispose();
                    storageWriter = null;
                }
                else
                {
                    DoCompleted();
                }
            }
        }

        public override bool CanBeStarted
        {
            get
            {
                // Tasks writing into a forensic container report that they cannot be started
                // through this property.
                return (!toForensicContainer);
            }
        }

        public override void Dispose()
        {
            // Model notification and summary hashing happen before the helper is released;
            // WriteSummaryMD5Files does nothing if completion already cleared the streams.
            Model.Model.MainModel.OnDataAcquisitionTaskFinished(taskInfo.Destination.ToLower(), this);

            WriteSummaryMD5Files();

            lock (sync)
            {
                UnHook(helper);
                
                // Unhooking first keeps helper events from reaching this task during and after
                // helper disposal.
                helper.Dispose();
                helper = null;

                if (storageWriter != null)
                {
                    storageWriter.Dispose();
                    storageWriter = null;
                }
            }

            base.Dispose();
        }

        /// <summary>
        /// Writes the MD5 of a finished summary file next to it, overwriting any earlier one.
        /// Unlike per-file hashing, failures here are raised through OnException.
        /// </summary>
        private void CreateSummaryMD5File(string path)
        {
            try
            {
                string hashValue = XSLTProcessor.CalcFileMD5(path);

                using (StreamWriter sw = new StreamWriter(path + @".MD5", false))
                {
                    sw.WriteLine(hashValue);
                }
            }
            catch (Exception ex)
            {
                OnException(ex);
            }
        }

        private void WriteSummaryMD5Files()
        {
            lock (syncSummaryStreams)
            {
                if (summaryFileStreams.Count > 0)
                {
                    foreach (KeyValuePair<string, FileStream> pair in summaryFileStreams)
                    {
                        if (pair.Value != null)
                        {
                            // The name is read before Close, and closing before hashing ensures
                            // all written bytes are in the file.
                            string path = pair.Value.Name;
                            pair.Value.Close();
                            CreateSummaryMD5File(path);
                        }
                    }

                    // Clearing makes later calls, such as from Dispose after completion, do
                    // nothing.
                    summaryFileStreams.Clear();
                }
            }
        }

        private void DoCompleted()
        {
            // Helper completion uses the parent URL of the current entry, which is the last one
            // run; the log message is chosen from the task state and ends with the current
            // progress text.
            helper.OnCompleted(tasks[taskIndex].parentURL);
            WriteSummaryMD5Files();

           StringBuilder sb = new StringBuilder();
            sb.Remove(0, sb.Length);
            sb.Append("The acquisition task ");
            switch (this.TaskState)
            {
                case TaskState.tsError:
                    sb.Append("finished with error. ");
                    break;
                case TaskState.tsStopped:
                    sb.Append("stopped. ");
                    break;
                default:
                    sb.Append("finished. ");
                    break;
            }
            sb.Append(taskInfo.Progress);
            Trace.WriteLine(sb.ToString(), DataAcquisitionHelper.Category);
        }

        #endregion

        private void Hook(DataAcquisitionHelper helper)
        {
            // Each subscription is removed in UnHook; removal works with new delegate instances
            // because delegates compare equal by target and method.
            helper.Update += new UpdateProgressDelagate(helper_Update);
            helper.BeginFolderAcquisition += new AcquisitionDelegate(helper_BeginFolderAcquisition);
            helper.EndStreamAcquisition += new AcquisitionDelegate(helper_EndStreamAcquisition);
            helper.CreateSummaryStream += new FolderCreatedDelegate(helper_CreateSummaryStream);
            helper.EndFolderAcquisition += new FolderAcquiredDelegate(helper_EndFolderAcquisition);
        }

        private void UnHook(DataAcquisitionHelper helper)
        {
            helper.Update -= new UpdateProgressDelagate(helper_Update);
            helper.BeginFolderAcquisition -= new AcquisitionDelegate(helper_BeginFolderAcquisition);
            helper.EndStreamAcquisition -= new AcquisitionDelegate(helper_EndStreamAcquisition);
            helper.CreateSummaryStream -= new FolderCreatedDelegate(helper_CreateSummaryStream);
            helper.EndFolderAcquisition -= new FolderAcquiredDelegate(helper_EndFolderAcquisition);
        }

        /// <summary>
        /// Rebuilds a task from its stored serialized text via the serialization-info constructor.
        /// </summary>
        internal class DataAcquisitionTaskCreator : ITaskCreator
        {
            /*<ICasedTaskCreator>*/

            public ITask Create(dorlafen.Interfaces.CaseDB.Task taskData)
            {
                DataAcquisitionTaskSerInfo serInfo = Serializer<DataAcquisitionTaskSerInfo>.Deserialize(taskData.Value);
                DataAcquisitionTask task = new DataAcquisitionTask(serInfo);
                return task;
            }

            /*</ICasedTaskCreator>*/
        }
    }
}
