using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;

using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;
using P2CModel.Tasks.Helpers;
using P2CModel.Utils;

using P2CModel.Sessions;
using P2CModel.Model;
using UtilsLib.Utills;

namespace P2CModel.Tasks.Storage
{
    /// <summary>
    /// Context task which exports data to export party
    /// </summary>
    public class ExportTask : SessionTask
    {
        #region inner classes
        
        /// <summary>
        /// Task to export from single root
        /// </summary>
        [Serializable]
        public class ExportTaskParams
        {
            /// <summary>
            /// Paths in export party of saved items
            /// </summary>
            public List<string> paths;
            /// <summary>
            /// URLs to export
            /// </summary>
            public List<string> urls;
            /// <summary>
            /// URL of node, which is the root for exporting items
            /// </summary>
            public string rootStorageNodeUrl;
            /// <summary>
            /// Root storage node
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public StorageNode rootStorageNode;

            [System.Xml.Serialization.XmlIgnore]
            private List<StorageNode> nodesToExport;

            /// <summary>
            /// Exported nodes in the case of direct export
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public List<StorageNode> NodesToExport
            {
                get { return nodesToExport; }
            }

            [System.Xml.Serialization.XmlIgnore]
            public bool directExport;

            /// <summary>
            /// URLs of the database or mailbox nodes holding the exported nodes
            /// </summary>
            public List<string> databaseUrls;


            /// <summary>
            /// Parameterless constructor for serialization purposes only.
            /// </summary>
            public ExportTaskParams()
            {
            }

            /// <summary>
            /// Constructor for a single root export task
            /// </summary>
            /// <param name="paths"></param>
            /// <param name="urls"></param>
            public ExportTaskParams(List<string> paths, List<string> urls) : this(paths, urls, null) 
            { 
            }

            /// <summary>
            /// Constructor for a single root export tasks
            /// </summary>
            /// <param name="paths"></param>
            /// <param name="urls"></param>
            /// <param name="root"></param>
            public ExportTaskParams(List<string> paths, List<string> urls, StorageNode root)
            {   // single root
                // Each URL is paired with the path at the same index, so the two lists must stay
                // the same length; the loop below removes entries from both together.
                if (urls.Count != paths.Count)
                    throw new ArgumentException("URLs count is not equal to paths count");
                this.paths = paths;
                this.urls = urls;

                // use provided root
                if (root != null)
                {
                    // With an explicit root the URLs are not checked against it, and an empty URL
                    // list is accepted on this path.
                    rootStorageNode = root;
                    rootStorageNodeUrl = root.URL;
                    return;
                }

                // remove nodes without root
                if (this.urls.Count == 0)
                    throw new ArgumentException("URLs collection must not be empty"); // no nodes

                StorageNode tmpRoot = null;
                for (int i = 0; i < urls.Count; i++)
                {
                    // Every URL must resolve to one shared root; a URL whose root cannot be found
                    // is dropped from both lists.
                    var r = URLNavigator.GetRootStorageNode(urls[i]);
                    if (r == null)
                    {
                        Trace.WriteLine(String.Format("Root node not exists for \"{0}\"", urls[i]), 
                            Model.Model.MainModel.ResourceManager.GetMessage("Warning"));
                        // remove problem node
                        urls.RemoveAt(i);
                        paths.RemoveAt(i);
                        // Steps back so the element shifted into slot i is checked on the next
                        // pass.
                        --i;
                        continue;
                    }
                    if (tmpRoot == null)
                    { // got first root
                        tmpRoot = r;
                        continue;
                    }
                    // Roots are compared by reference, so two distinct node objects with the same
                    // URL still count as different roots.
                    if (!ReferenceEquals(tmpRoot, r))
                        throw new ArgumentException("URLs in collection has different root nodes");
                    
                }

                // Reached when every URL was dropped for having no root, which leaves both lists
                // empty.
                if (tmpRoot == null)
                {
                    throw new ArgumentException("None of URLs has live root node");
                }
                rootStorageNode = tmpRoot;
                rootStorageNodeUrl = tmpRoot.URL;
            }

            /// <summary>
            /// Constructor for multiple root nodes export
            /// </summary>
            /// <param name="nodes"></param>
            /// <param name="paths"></param>
            public ExportTaskParams(List<StorageNode> nodes, List<string> paths) : this (nodes, paths, false)
            { }

            /// <summary>
            /// Constructor for multiple root nodes export
            /// </summary>
            /// <param name="nodes"></param>
            /// <param name="paths"></param>
            /// <param name="directExport">Perform export without processing the root node</param>
            public ExportTaskParams(List<StorageNode> nodes, List<string> paths, bool directExport)
            {
                // directExport and NodesToExport are excluded from XML and from the binary task
                // params, so a task restored after a restart always goes through the single root
                // constructor with directExport false.
                this.directExport = directExport;
                
                if (nodes.Count != paths.Count)
                    throw new ArgumentException("Nodes count is not equal to paths count");
                this.paths = paths;

                if (nodes.Count == 0)
                    throw new ArgumentException("Nodes collection must not be empty"); // no nodes
                
                // Direct export takes the first node as the nominal root and exports the given
                // nodes as they are; no URLs are recorded, so the urls list stays null on this
                // path.
                if (this.directExport)
                {
                    rootStorageNode = nodes[0];
                    nodesToExport = nodes;
                    
                }
                else
                {
                    // using MountPointNode as a container
                    var mpNode = nodes[0].MountPointNode;
                    if (mpNode == null)
                        throw new ArgumentException("Node to export has no MountPointNode");
                    // ProcessNodes runs before the mount point check in the loop below, so the
                    // root is chosen from nodes[0] even when a later node is rejected.
                    ProcessNodes(mpNode, nodes);
                    rootStorageNodeUrl = rootStorageNode.URL;
                    urls = new List<string>();
                    foreach (var node in nodes)
                    {
                        if (!ReferenceEquals(node.MountPointNode, mpNode))
                            throw new ArgumentException("Nodes collection must have a same MountPointNode");

                        urls.Add(node.URL);
                    }
                }

                databaseUrls = new List<string>();

                foreach (var node in nodes)
                {
                    INode p;
                    // Walks up the parents to the nearest database or mailbox node; nodes with no
                    // such ancestor add no entry, so databaseUrls can be shorter than nodes.
                    for (p = node; p != null && !(p is Nodes.Storage.NEMX.NEMX_DatabaseNode) && !(p is Nodes.Storage.NEMX.NEMX_MailboxNode); p = p.Parent) ;
                    if (p != null)
                        databaseUrls.Add(p.URL);
                }
            }

            /// <summary>
            /// Picks the export root. A triage URL with several nodes uses the storage root and
            /// keeps the nodes for direct export; a single triage node is its own root. Otherwise a
            /// mount point with exactly one child uses that child as the root.
            /// </summary>
            private void ProcessNodes(MountPointNode mpNode, List<StorageNode> nodes)
            {
                // The URL is split on '/' and matched against whole segments only, so
                // "Data_Triage" inside a longer segment does not count.
                var urls = nodes[0].URL.Split('/');
                
                // check if triage case
                if (Array.IndexOf(urls, "Data_Triage") != -1)
                {
                    if (nodes.Count > 1)
                    {
                        rootStorageNode = URLNavigator.GetRootStorageNode(nodes[0].URL);
                        nodesToExport = nodes;
                        return;
                    }
                    else
                    {
                        rootStorageNode = nodes[0];
                        return;
                    }
                }

                // default processing (if single child - then this is root)
                if (mpNode.Nodes.Count > 1)
                {
                    rootStorageNode = URLNavigator.GetRootStorageNode(nodes[0].URL);
                }
                else
                {
                    // Assumes the mount point has at least one child; an empty Nodes list throws
                    // here.
                    rootStorageNode = (StorageNode)mpNode.Nodes[0];
                }
            }
        }

        /// <summary>
        /// Task serialization information
        /// </summary>
        [Serializable]
        public class ExportTaskSerializationInfo : TaskSerializationInfo
        {
            /// <summary>
            /// Parameterless constructor for serialization purposes only.
            /// </summary>
            public ExportTaskSerializationInfo()
            {
            }

            /// <summary>
            /// Creates serialization information for the task
            /// </summary>
            /// <param name="task"></param>
            public ExportTaskSerializationInfo(ExportTask task) : base(task)
            {
                // Only URL and path pairs are stored per entry; roots are looked up again from the
                // URLs when the task is loaded.
                PathToExport = task.helper.PathToExport;

                using(MemoryStream ms = new MemoryStream())
                {
                    using(BinaryWriter bw = new BinaryWriter(ms))
                    {
                        // Layout: entry count, then for each entry its pair count followed by
                        // alternating URL and path strings. TaskParamsList reads it back in the
                        // same order, so both must change together.
                        bw.Write(task.tasks.Count);
                        foreach (ExportTaskParams p in task.tasks)
                        {
                            // For direct export urls is null, so the URLs of the exported nodes are written instead.
                            var urls = p.urls ?? p.NodesToExport.Select(n => n.URL).ToList();
                            bw.Write(urls.Count);
                            for (int i = 0; i < urls.Count; i++)
                            {
                                bw.Write(urls[i]);
                                bw.Write(p.paths[i]);
                            }
                        }

                        bw.Flush();
                        // The compressed binary block is stored as Base64 so it can sit in an XML
                        // string field.
                        TaskParams = Convert.ToBase64String(Compressor.Compress(ms.ToArray()));
                    }
                }
                OutputFormat = task.helper.OutputFormat;
                Options = task.helper.ExportOptions;
            }
            /// <summary>
            /// Paths to export
            /// </summary>
            public string PathToExport;

            [System.Xml.Serialization.XmlIgnore]
            public List<ExportTaskParams> TaskParamsList
            {
                get
                {
                    // Each entry is rebuilt with the single root constructor, so URLs whose root
                    // no longer exists are dropped again, and the whole read throws if an entry
                    // has no live root left.
                    var data = Convert.FromBase64String(this.TaskParams);
                    var list = new List<ExportTaskParams>();
                    using (MemoryStream ms = new MemoryStream(Compressor.Decompress(data)))
                    {
                        using (var br = new BinaryReader(ms))
                        {
                            int c = br.ReadInt32();
                            for (int i = 0; i < c; i++)
                            {
                                var tmpCount = br.ReadInt32();
                                List<string> urls = new List<string>();
                                List<string> paths = new List<string>();
                                for (int j = 0; j < tmpCount; j++)
                                {
                                    urls.Add(br.ReadString());
                                    paths.Add(br.ReadString());
                                }
                                list.Add(new ExportTaskParams(paths, urls));
                            }
                        }
                    }
                    return list;
                }
            }

            /// <summary>
            /// Task parameters
            /// </summary>
            public String TaskParams;

            /// <summary>
            /// Resulting format
            /// </summary>
            public ExportOutputFormat OutputFormat;

            /// <summary>
            /// Export options
            /// </summary>
            public ExportOptions Options;
        }

        /// <summary>
        /// The XML serializer ignores the Serializable attribute; public fields of this type are
        /// saved through ExportTaskSerializationInfo.Options.
        /// </summary>
        [Serializable]
        /// <summary>
        /// Options to export procedure
        /// </summary>
        public class ExportOptions
        {
            /// <summary>
            /// True if we are export all child data
            /// </summary>
            public Boolean Recursive;

            /// <summary>
            /// True if attachments should be printed too
            /// </summary>
            public Boolean SaveAttachments;

            /// <summary>
            /// Prefix for all X-Tags
            /// </summary>
            public String XTagsPrefics = "";

            /// <summary>
            /// True if exported folder structure should be Export/(FolderPath)
            /// else it would be Export/UniqFolderName                  
            /// </summary>
            public Boolean SaveFoldersHierarchy;

            /// <summary>
            /// Md5 file names for export 
            /// </summary>
            public Boolean MD5FileNames;

            /// <summary>
            /// email filter in BLOB
            /// </summary>
            public byte[] Filters;

            /// <summary>
            /// From to limit file name length
            /// </summary>
            public Int32 LimitFileName;


            /// <summary>
            /// Export mode for the mail store (
            /// 0 - set by channel
            /// 1 - in all folders
            /// 2 - deduped
            /// )         
            /// </summary>
            public Int32 ExportAllMessages;

            /// <summary>
            /// Export subfolders of selected folder or not (can be enabled only if selected single root
            /// </summary>
            public Boolean ExportSubFolders;

            /// <summary>
            /// True if we should bookmark messages with error with specified limit
            /// </summary>
            public Int32 BookMarkMessagesWithErrorsLimit;
            public string EMLXTags = "";

            /// <summary>
            /// Export objects to separate files with specified names
            /// </summary>
            public Boolean ToSeparateFiles;

            /// <summary>
            /// Paths to save exported data when exporting objects to separate files
            /// </summary>
            public List<string> SeparateFileNames;

            /// <summary>
            /// Export into multiple pst files (limiting each of them with the LIMIT_PST_FILE_MEGABYTES)
            /// </summary>
            public Boolean LimitPstSize;

            /// <summary>
            /// Create storage container out of the options
            /// </summary>
            /// <returns></returns>
            internal StorageContainer CreateStorageContainer()
            {
                StorageContainer sc = new StorageContainer();
                sc.AddStream("recursive", this.Recursive);
                sc.AddStream("save_attachments", this.SaveAttachments);
                sc.AddStream("x_tags_prefix", this.XTagsPrefics);
                sc.AddStream("save_folder_hierarchy", this.SaveFoldersHierarchy);
                sc.AddStream("md5_file_name", this.MD5FileNames);
                sc.AddStream("limit_file_name", this.LimitFileName);
                sc.AddStream("export_all_messages", this.ExportAllMessages);
                sc.AddStream("export_subfolder", this.ExportSubFolders);
                sc.AddStream("bookmark_messages_with_errors", this.BookMarkMessagesWithErrorsLimit);
                sc.AddStream("limit_pst_size", this.LimitPstSize);
                // The PST size limit in megabytes comes from the global config at the time the
                // container is built, not from these options.
                sc.AddStream("user_limit_pst_size_mb", Model.Model.MainModel.Config.LimitPstSizeMb);

                // An empty array is sent instead of null so the "filters" stream is always
                // present.
                sc.AddStream("filters", this.Filters == null ? new byte[] { } : this.Filters);

                // The "eml_x_tags" stream is added only when tags are set; it throws if EMLXTags
                // is null.
                if (EMLXTags.Length > 0)
                {
                    sc.AddStream("eml_x_tags", EMLXTags);
                }
                sc.AddStream("export_to_separate", ToSeparateFiles);
                if (ToSeparateFiles)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (BinaryWriter bw = new BinaryWriter(ms))
                        {
                            // Format: an Int32 count, then each name written by
                            // ParseHelper.WriteWString. SeparateFileNames must not be null when
                            // ToSeparateFiles is set.
                            bw.Write(SeparateFileNames.Count);
                            foreach (var file in SeparateFileNames)
                            {
                                ParseHelper.WriteWString(bw, file);
                            }

                            // GetBuffer may return more bytes than were written, so the length is
                            // passed to limit the stream to the real data.
                            sc.AddStream("separate_filenames", ms.GetBuffer(), (int)ms.Length);
                        }
                    }
                }
 
                return sc;
            }
            }

        internal class ExportTaskCreator : ITaskCreator
        {
            public ITask Create(Task taskData)
            {
                ExportTaskSerializationInfo info = Serializer<ExportTaskSerializationInfo>.Deserialize(taskData.Value);
                return new ExportTask(info);
            }
        }
        #endregion

        private ExportTask(ExportTaskSerializationInfo info)
            : this(info.OutputFormat, 
                    info.TaskParamsList, 
                    info.Options,
                    info.PathToExport)
        {
            // Overwrites the info set up by the chained constructor with the saved info so the
            // saved state, name and progress carry over.
            this.taskInfo = info.Info;
            taskInfo.Task = this;
            // A task saved in any state other than queued is restored as stopped, not started
            // again.
            if (info.Info.TaskState != TaskState.tsQueuedToRun)
                SetStoppedState(info);    
        }

        /// <summary>
        /// Task to export multiple ranges into separate files in single root node
        /// </summary>
        /// <param name="outputFormat">PST/EML</param>
        /// <param name="paths">Paths</param>
        /// <param name="URLs">URLs to export from</param>
        /// <param name="options">Export options</param>
        /// <param name="pathToExport">Where to save the result</param>
        /// <param name="rootStorageNode">Root storage url</param>
        public ExportTask(ExportOutputFormat outputFormat, List<string> paths, List<string> URLs, 
                        ExportOptions options, String pathToExport, StorageNode rootStorageNode)
        {
            this.helper = new ExportHelper(outputFormat, options, pathToExport);
            this.helper.Update += new UpdateProgressDelagate(helper_Update);
            this.helper.Error += new ErrorDelegate(helper_Error);
            this.tasks = new List<ExportTask.ExportTaskParams>();
            this.tasks.Add(new ExportTaskParams(paths, URLs, rootStorageNode));
            this.taskInfo.Name = ExportHelper.strName;
            this.taskState = TaskState.tsQueuedToRun;
            this.taskInfo.Destination = String.Format(helper.shortFormatString, pathToExport);
            // Throws when rootStorageNode is null, even though ExportTaskParams would find the
            // root from the URLs in that case.
            this.taskInfo.Source = rootStorageNode.URL;
        }

        /// <summary>
        /// Guards helper against being cleared by Dispose while OnError or OnStopped read its
        /// counts.
        /// </summary>
        private object syncHelperDestroyed = new object();

        /// <summary>
        /// Constructor for direct export
        /// </summary>
        /// <param name="outputFormat">PST/EML</param>
        /// <param name="storages">Storage nodes in the mount point to export</param>
        /// <param name="paths">Paths to export</param>
        /// <param name="startNode">Node which was used to navigate lo this location</param>
        /// <param name="options">Export options</param>
        /// <param name="pathToExport">Where to save the result</param>
        /// <param name="connection">Connection</param>
        public ExportTask(Connection connection, ExportOutputFormat outputFormat, List<StorageNode> storages, 
                          List<string> paths, INode startNode, ExportOptions options, String pathToExport)
                            : this(connection, outputFormat, storages, paths, startNode, options, pathToExport, false)
        {
        }

        public ExportTask(Connection connection, ExportOutputFormat outputFormat, List<StorageNode> storages,
                  List<string> paths, INode startNode, ExportOptions options, String pathToExport, bool directExport)
        {
            this.helper = new ExportHelper(outputFormat, options, pathToExport);
            startNodeConnection = connection;
            this.helper.Update += new UpdateProgressDelagate(helper_Update);
            this.helper.Error += new ErrorDelegate(helper_Error);
            this.taskInfo.Name = ExportHelper.strName;
            this.taskState = TaskState.tsQueuedToRun;
            this.taskInfo.Destination = String.Format(helper.shortFormatString, pathToExport);

            //----
            if (startNode != null)
            {
                // anytime when current navigator node is disposed -> cancel every code in context
                taskInfo.Source = startNode.URL;
                ((ICallDisposable)startNode).Disposed += new ICallDisposableDelegate(startNode_Disposed);
            }
            //----
            this.tasks = new List<ExportTask.ExportTaskParams>();
            // Built last, so if the params constructor throws, the handler for startNode disposal
            // is already attached.
            this.tasks.Add(new ExportTaskParams(storages, paths, directExport));
        }

        /// <summary>
        /// Constructor for multiple root nodes 
        /// </summary>
        /// <param name="outputFormat">PST/EML</param>
        /// <param name="tasks">Export tasks</param>
        /// <param name="options">Export options</param>
        /// <param name="pathToExport">Where to save the result</param>
        public ExportTask(ExportOutputFormat outputFormat, List<ExportTaskParams> tasks,
            ExportOptions options, string pathToExport)
        {
            this.helper = new ExportHelper(outputFormat, options, pathToExport);
            this.helper.Update += new UpdateProgressDelagate(helper_Update);
            this.helper.Error += new ErrorDelegate(helper_Error);
            this.taskInfo.Name = ExportHelper.strName;
            this.taskState = TaskState.tsQueuedToRun;
            this.taskInfo.Destination = String.Format(helper.shortFormatString,pathToExport);
            this.tasks = tasks;
        }

        /// <summary>
        /// Constructor for multiple root nodes 
        /// </summary>
        /// <param name="outputFormat">PST/EML</param>
        /// <param name="tasks">Export tasks</param>
        /// <param name="options">Export options</param>
        /// <param name="connection">Connection</param>
        /// <param name="pathToExport">Where to save the result</param>
        public ExportTask(ExportOutputFormat outputFormat, List<ExportTaskParams> tasks,
             ExportOptions options, string pathToExport, Connection connection)
            : this(outputFormat, tasks, options, pathToExport)
        {
            this.startNodeConnection = connection;
        }

        /// <summary>
        /// Task serialization information (for tasks DB)
        /// </summary>
        public override string TaskSerializationInfo
        {
            get
            {
                return Serializer<ExportTaskSerializationInfo>.Serialize(new ExportTaskSerializationInfo(this));
            }
        }

        private List<IDisposable> objectsToDispose = new List<IDisposable>();

        /// <summary>
        /// This task needs separate context
        /// </summary>
        public override bool IsAgentTask
        {
            get { return true; }
        }

        /// <summary>
        /// Result of a task
        /// </summary>
        public string StrFormat
        {
            get { return helper.strFormat; }
        }

        /// <summary>
        /// Resuming task
        /// </summary>
        public override void Resume()
        {
            // With no session the task either never started or is between chained entries, so
            // Start builds a fresh session instead of resuming one.
            if (session == null)
            {
                Start();
                return;
            }
            base.Resume();
        }

        /// <summary>
        /// Starting task
        /// </summary>
        public override void Start()
        {
            try
            {
                lock (sync)
                {
                    if (session == null)
                    {
                        // Runs one entry at a time; taskIndex moves on in
                        // SessionObserver_Finished, which calls Start again.
                        ExportTaskParams task = this.tasks[this.taskIndex];
                        if (task.rootStorageNode == null && !String.IsNullOrEmpty(task.rootStorageNodeUrl))
                        {
                            MountPointNode mpNode = (MountPointNode)NodeUtils.GetMountPointNodeByUrl(task.rootStorageNodeUrl);
                            if (mpNode == null)
                                throw new Exception(String.Format("Could not find evidence node to restore root " +
                                    "storage from \"{0}\"", task.rootStorageNodeUrl));

                            // A restored root is accepted only when it is the first child of its
                            // mount point.
                            if (mpNode.Nodes[0].URL != task.rootStorageNodeUrl)
                                throw new Exception(String.Format("Could not find root storage from \"{0}\"", task.rootStorageNodeUrl));

                            task.rootStorageNode = (StorageNode) mpNode.Nodes[0];
                        }

                        if (task.rootStorageNode == null)
                            throw new Exception("Could not restore root storage to export");;


                        // The session is created inside this delegate, so helper.Start decides
                        // when to connect. Disposal of the mount point stops the task.
                        ExportHelper.PrepareToStartDelegate PrepareToStart = delegate(out ExportSession exportSession)
                        {
                            MountPointNode mpNode = task.rootStorageNode.MountPointNode;
                            if (mpNode != null)
                            {
                                // anytime when current navigator node is disposed -> cancel every code in context
                                mpNode.Disposed += new ICallDisposableDelegate(startNode_Disposed);
                            }
                            // mpNode is used here even when the null check above did not pass, so
                            // a root with no mount point throws here.
                            Connection connection = mpNode.Connection;
                            if (connection == null)
                                connection = startNodeConnection;

                            exportSession = new ExportSession(connection, mpNode.UserContext);
                            HookToSession(exportSession);
                            OnUpdate(this.taskState);
                        };

                        taskInfo.Source = task.rootStorageNode.URL;

                        if (task.directExport)
                        {
                            // direct export
                            String tmpFolder = null;
                            // For PST, or when writing separate files, each entry gets its own
                            // subfolder named by the entry at taskIndex, so SeparateFileNames
                            // needs one name per entry.
                            if (helper.ExportOptions.ToSeparateFiles || helper.OutputFormat == ExportOutputFormat.PST)
                                tmpFolder = NameChecker.PathCombine(helper.PathToExport,
                                    helper.ExportOptions.SeparateFileNames[this.taskIndex]);

                            helper.Start(PrepareToStart, task.NodesToExport, task.paths, task.databaseUrls, tmpFolder);
                        }
                        else
                        {
                            // single root (for example Mailbox folder)
                            if (task.urls.Count == 1 && 
                                task.rootStorageNode.URL == task.urls[0])
                            {
                                // databaseUrls is null only for a task restored from saved info,
                                // since it is not written there; the root URL is used in its
                                // place.
                                if (task.databaseUrls == null)
                                {
                                    task.databaseUrls = new List<string>();
                                    task.databaseUrls.Add(task.rootStorageNode.URL);
                                }
                                helper.Start(PrepareToStart, new List<StorageNode>(new StorageNode[] { task.rootStorageNode }), 
                                    task.paths, task.databaseUrls, null);
                            }
                            else
                                if (task.urls.Count > 1 && task.NodesToExport != null)
                                {
                                    // direct export
                                    helper.Start(PrepareToStart, task.NodesToExport, task.paths, task.databaseUrls, null);
                                }
                                else
                                {
                                    String tmpFolder = null;
                                    if (helper.ExportOptions.ToSeparateFiles)
                                        tmpFolder = NameChecker.PathCombine(helper.PathToExport,
                                            helper.ExportOptions.SeparateFileNames[this.taskIndex]);

                                    helper.Start(PrepareToStart, task.urls, task.paths, task.rootStorageNode, tmpFolder);
                                }
                        }

                        if (log != null)
                            Trace.WriteLine(log,
                            ExportHelper.strCategoryExport);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from setup and from helper.Start are reported through OnException instead
                // of thrown to the caller.
                OnException(ex);
            }
        }

        private void startNode_Disposed(ICallDisposable node)
        {
            // Removing the handler first means a second dispose event from the same node cannot
            // call Stop again.
            node.Disposed -= new ICallDisposableDelegate(startNode_Disposed);
            Stop();
        }

        private void helper_Error(Exception ex)
        {
            OnException(ex);
        }
   
        private void helper_Update(Dictionary<UpdateValue, string> changes)
        {
            BaseTaskHelper.ChangesToTaskInfo(changes, taskInfo);
        }

	    /// <summary>
        /// Updating progress
        /// </summary>
        /// <param name="data"></param>
        protected override void ProcessProgress(byte[] data)
        {
            helper.OnProgress(data);
        }

        /// <summary>
        /// Finished with error
        /// </summary>
        /// <param name="data"></param>
        protected override void SessionObserver_FinishedWithError(byte[] data)
        {
            // A body with data is decoded by the helper; with no data the base handling is used.
            if (data != null && data.Length > 0)
                helper.OnFinishedWithError(data);
            else
                base.SessionObserver_FinishedWithError(data);
        }

        #region observers

        // task event handlers
        /// <summary>
        /// Task has been started
        /// </summary>
        protected override void SessionObserver_Started()
        {
            Trace.WriteLine("Export task started", ExportHelper.strCategoryExport);
            base.SessionObserver_Started();
        }

        /// <summary>
        /// Task has been finished
        /// </summary>
        /// <param name="data"></param>
        protected override void SessionObserver_Finished(SessionFinishState state, byte[] data)
        {
            // Stops listening for disposal of the root of the entry that just finished before
            // moving to the next one.
            if (this.tasks[this.taskIndex].rootStorageNode != null)
            {
                this.tasks[this.taskIndex].rootStorageNode.Disposed -= 
                    new ICallDisposableDelegate(startNode_Disposed);
            }

            // The last entry, or any error, ends the whole task; otherwise the count so far is
            // added to PrevTasksCount and the next entry starts in a new session.
            if (this.taskIndex >= this.tasks.Count -1 || state == SessionFinishState.sfsError)
            {
                base.SessionObserver_Finished(state, data);
            }
            else
            {
                helper.OnProgress(data);
                helper.PrevTasksCount += helper.LastCount;
                ++this.taskIndex;
                // session is cleared so Start does not skip its work, which runs only while
                // session is null.
                session = null;
                UnhookFromSession();
                Start();
            }
        }

        #endregion
        // ------------ events processing -----------------
        /// <summary>
        /// finished with error
        /// </summary>
        /// <param name="message"></param>
        protected override void OnError(String message)
        {
            long count = 0;
            lock (syncHelperDestroyed)
            {
                // After Dispose the helper is gone, so no progress text is written and the base
                // error handling is skipped too.
                if (helper == null)
                    return;

                count = helper.TotalCount;
            }

            taskInfo.Progress = String.Format(ExportHelper.strMessagesProcessed, 
                NumberWithSeparator.Convert(count));

            Trace.WriteLine(String.Format("Export task finished with error \"{0}\" - {1}", message, taskInfo.Progress), ExportHelper.strCategoryExport);

            base.OnError(message);
        }

        /// <summary>
        /// Task has been stopped.
        /// </summary>
        protected override void OnStopped()
        {
            long count = 0;
            lock (syncHelperDestroyed)
            {
                if (helper == null)
                    return;

                count = helper.TotalCount;
            }

            taskInfo.Progress = String.Format(ExportHelper.strMessagesProcessed, 
                NumberWithSeparator.Convert(count));

            Trace.WriteLine("Export task stopped - " + this.taskInfo.Progress, ExportHelper.strCategoryExport);

            OnStateChanged(TaskState.tsStopped);
        }

        /// <summary>
        /// Finished
        /// </summary>
        protected override void OnFinished()
        {
            // Unlike OnError and OnStopped, this reads helper without the lock or a null check.
            taskInfo.Progress = String.Format(ExportHelper.strMessagesProcessed, 
                NumberWithSeparator.Convert(helper.TotalCount));

            Trace.WriteLine("Export task finished - " + this.taskInfo.Progress, ExportHelper.strCategoryExport);

            OnStateChanged(TaskState.tsFinished);
        }

        /// <summary>
        /// Handling saving to export party finish
        /// </summary>
        /// <param name="data"></param>
        protected override void OnFinishedWithStatus(byte[] data)
        {
            int status;
            using (MemoryStream ms = new MemoryStream(data))
            using (BinaryReader br = new BinaryReader(ms))
            {
                // The body begins with an Int64 that is skipped, then an Int32 status code used to
                // look up "ExportTask.StatusText.<status>" in the resources.
                br.ReadInt64();
                status = br.ReadInt32();
            }
            String statusText = Model.Model.MainModel.ResourceManager.GetMessage(
                String.Format("ExportTask.StatusText.{0}", status));

            String processed = String.Format(ExportHelper.strMessagesProcessed,
                NumberWithSeparator.Convert(helper.TotalCount));

            taskInfo.Progress = String.Format("{0}. {1}.", statusText, processed);

            Trace.WriteLine("Export task finished - " + this.taskInfo.Progress, ExportHelper.strCategoryExport);

            OnStateChanged(TaskState.tsFinished);
        }

        public override void Dispose()
        {
            lock (sync)
            {
                // Base disposal runs first while sync is held; the helper is then unhooked and
                // cleared under its own lock so handlers running at the same time see either a
                // live helper or null.
                base.Dispose();
                lock (syncHelperDestroyed)
                {
                    if (helper != null)
                    {
                        this.helper.Update   -= new UpdateProgressDelagate(helper_Update);
                        this.helper.Error    -= new ErrorDelegate(helper_Error);
                        this.helper.Dispose();
                        this.helper = null;
                    }
                }

                URLNavigator.ClearObjectsToDispose(this.objectsToDispose);
            }
        }

        public override String IconName
        {
            get
            {
                return "export";
            }
        }

        #region variables
        /// <summary>
        /// One entry per export source; entries run one after another in list order.
        /// </summary>
        private List<ExportTaskParams> tasks;

        /// <summary>
        /// Index of parameter in the task list
        /// </summary>
        private int taskIndex;
          
        /// <summary>
        /// Connection to the page where navigation was started
        /// </summary>
        private Connection startNodeConnection;

        /// <summary>
        /// Log from exporting
        /// </summary>
        public String log;

        /// <summary>
        /// Exporting helper
        /// </summary>
        private ExportHelper helper;
        #endregion
    }
}
