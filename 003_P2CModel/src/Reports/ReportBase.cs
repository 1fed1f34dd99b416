/*
 * Provides the shared machinery for report generators. CreateReport picks a concrete subclass by
 * report type. The case-bound constructor captures the active case's name, bookmark root and
 * detected virtual-file-system pairs, and prepares two file watchers. Subclasses implement
 * GenerateReport using these helpers: reading nodes with error capture, exporting mail storages
 * through the native export processor, exporting files and folders with MD5 sidecars, mounting
 * virtual folders, copying supplementary files and case logs, and rendering report.tmp through an
 * XSLT stylesheet into the final file plus an MD5 file. Progress goes out through a lock-free
 * event. Setting Aborted makes the export and read helpers throw AbortReadingException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using P2CModel.NodesLogic;
using P2CTypes;
using P2CModel.NativeWrappers;
using P2CModel.Utils;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using UtilsLib.Utills;
using P2CModel.Nodes.Storage.NTFS;
using System.Drawing;
using System.Xml;
using System.Runtime.Serialization;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.Nodes.Storage.Chat.ICQold;
using P2CModel.Nodes.Storage.Chat.ICQ;
using P2CModel.PluginContexts;
using P2CModel.Tasks.Helpers;
using UtilsLib.Generic;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Threading;
using system = System;

namespace P2CModel.Reports
{
    public abstract class ReportBase:IDisposable
    {
        /// <summary>
        /// syncNodeRead guards currentNode and the abort check in SafeReadNode. syncError guards
        /// readException, which node_Error sets and SafeReadNode takes and clears.
        /// </summary>
        private object syncNodeRead = new object();
        private object syncError = new object();
        /// <summary>
        /// Backing delegate for the UpdateProgress event. The add and remove accessors swap it
        /// atomically, and OnUpdateProgress reads it once per raise.
        /// </summary>
        private UpdateProgressDelegate updateProgress;
        private ManualResetEvent pauseEvent = new ManualResetEvent(true);
        /// <summary>
        /// Static, so at most one watched mail export runs at a time across every ReportBase
        /// instance in the process.
        /// </summary>
        private static object emailExportLock = new object();

        /// <summary>
        /// While enabled, these watchers record the name of the last .eml or .mht file changed in
        /// the export folder. ExportMailStorage reads that name as the exported message file.
        /// </summary>
        private FileSystemWatcher emlFileSystemWatcher;
        private FileSystemWatcher mhtFileSystemWatcher;
        private string lastEmailExportedName;

        /// <summary>
        /// Resolved once, when the type initializes, from the resource manager. strReadingNode and
        /// strExporting are used as format strings with one {0} argument.
        /// </summary>
        public static string strName = Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Name");
        public static string strReadingNode = Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.NodeRead");
        public static string strExporting = Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.Exporting");
        public abstract void GenerateReport();
        /// <summary>
        /// Filled by AddNodes. Duplicates are kept and no filtering is done here.
        /// </summary>
        protected INodeCollection sourceNodes = new INodeCollection();
        /// <summary>
        /// Used as a set: keys only, all values null. Log records whose category is a key are left
        /// out of exported and embedded case logs. Filled by the static constructor.
        /// </summary>
        protected static Dictionary<string, object> excludedCategories = new Dictionary<string, object>();
        /// <summary>
        /// When true, GetImageFromResource copies images and the case-log link stays relative to
        /// the report folder. When false, no images are copied and the link is made absolute.
        /// </summary>
        protected bool withImages = true;
        /// <summary>
        /// Last error reported through a node's Error event during SafeReadNode. It is rethrown
        /// once the read finishes, then cleared.
        /// </summary>
        private Exception readException;
        /// <summary>
        /// Non-null only while SafeReadNode is reading that node. It is exposed through
        /// CurrentNode.
        /// </summary>
        protected INode currentNode;

        protected INode bookmarksRootNode;
        protected CaseInfo investigatorInfo; 
        /// <summary>
        /// Resource name of the stylesheet applied to report.tmp. fileExt is appended to the output
        /// file name, so it should include the leading dot.
        /// </summary>
        protected string xsltStyleSheet;
        protected string fileExt;
        protected ReportSettings reportSettings = new ReportSettings();

        /// <summary>
        /// Holds the XSLT processor created by the last SaveReport or SaveReportFromGuard call.
        /// </summary>
        protected XSLTProcessor processor;

        protected ReportWriter currentWriter;
        protected ReportWriter mainXmlWriter;
        protected ReportWriter vfsXmlWriter;

        /// <summary>
        /// caseName is the active case name passed through FixWinName by the constructor.
        /// folderPath is concatenated directly with file and folder names throughout, so it is
        /// expected to end with a backslash.
        /// </summary>
        protected string caseName;
        protected string folderPath;
        protected string filePath;
        protected string p2cVersion;
        /// <summary>
        /// Created lazily by the SuppFiles getter. ProcessSupAndLogs skips supplementary files only
        /// while this is still null.
        /// </summary>
        protected List<string> suppFiles;

        
        /// <summary>
        /// Copy of the case's detected VFS pairs: a URL key with a list of plugin ids, taken when
        /// the report is constructed.
        /// </summary>
        protected SerializableList2 vfspairs = new SerializableList2();
        private bool aborted;
        /// <summary>
        /// A VFS pair is mounted as a virtual folder by ProcessVfsNodes only if one of its plugin
        /// ids appears here, looked up through vfmPluginsMap.
        /// </summary>
        protected static string[] vfmPlugins = 
        {
            "hello_import",
            "icq_1999-2003a_import",
            "icq03bImport",
            "icq6Import",
            "icq7import",
            "skype_import",
            "msnImport",
            "yahoo_import",
            "trillian_import",
            "gw_import",
            "bat_plugin",
            "thunderbird_plugin",
            "dbx_import",
            "eudora_plugin",
            "windows_mail_plugin",
            "firefox_plugin"
        };

        /// <summary>
        /// The localized plugin name of each id here becomes an excluded log category.
        /// </summary>
        protected static string[] pluginIds = 
        { 
            "aol_import",    
            "edb_5.5_import",    
            "edb_import",
            "edb_2013_import",
            "gw_import",    
            "nsf_import",   
            "pst_import",   
            "bat_plugin",   
            "thunderbird_plugin",    
            "dbx_import",    
            "eudora_plugin",    
            "eml_plugin",   
            "windows_mail_plugin",   
            "emx_plugin",   
            "pst_export",   
            "msg_export",   
            "emx_export",   
            "eml_export",   
            "att_export", 
            "mht_export",
        };

        /// <summary>
        /// Dictionary used as a set so ContainsInVfmPluginsMap can test membership by key.
        /// </summary>
        protected static Dictionary<string, object> vfmPluginsMap = new Dictionary<string, object>();

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so type initialization fails if an id repeats
        /// in vfmPlugins or two headers collide. A collision happens when two plugin ids localize
        /// to the same header, or a header equals "Error", "Warning" or "Native". Ids listed in
        /// both arrays, such as gw_import, are fine because they go into different dictionaries.
        /// </summary>
        static ReportBase()
        {
            foreach (string str in vfmPlugins)
            {
                vfmPluginsMap.Add(str, null);
            }

            foreach (string pluginId in pluginIds)
            {
                excludedCategories.Add(Model.Model.MainModel.ResourceManager.GetHeader("PluginName." + pluginId), null);
            }
            excludedCategories.Add("Error", null);
            excludedCategories.Add("Warning", null);
            excludedCategories.Add("Native", null);
        }
        public string P2cVersion
        {
            set { this.p2cVersion = value; }
        }
        /// <summary>
        /// Set from outside to request a stop. ExportMessages, RecursiveExport and SafeReadNode
        /// check it and throw AbortReadingException.
        /// </summary>
        public bool Aborted
        {
            set { aborted = value; }
            get { return aborted; }
        }

        /// <summary>
        /// Replaces the whole settings object. The ReportType stored by the constructor lives on
        /// the initial object, so a replacement must carry its own ReportType.
        /// </summary>
        public ReportSettings NewReportSettings
        {
            set { reportSettings = value; }
            get { return reportSettings; }
        }

        /// <summary>
        /// The first access creates an empty list. From then on, ProcessSupAndLogs runs the
        /// supplementary step even if nothing was added.
        /// </summary>
        public List<string> SuppFiles
        {
            get
            {
                if (suppFiles == null)
                {
                    suppFiles = new List<string>();
                }
                return suppFiles;
            }
        }

        /// <summary>
        /// Lock-free subscribe. Delegates are immutable, so a combined copy is built and swapped in
        /// only if updateProgress still holds the value it was built from. If another thread changed updateProgress in the
        /// meantime, the loop retries with the new value.
        /// </summary>
        public event UpdateProgressDelegate UpdateProgress
        {
            add
            {
                UpdateProgressDelegate orig;
                UpdateProgressDelegate curr = updateProgress;
                do
                {
                    orig = curr;
                    UpdateProgressDelegate newUpdateProgress = (UpdateProgressDelegate)Delegate.Combine(orig, value);
                    curr = Interlocked.CompareExchange(ref updateProgress, newUpdateProgress, orig);
                } while (curr != orig);
            }
            // Unsubscribe uses the same compare-and-swap loop. Removing a handler that was never
            // added leaves updateProgress unchanged.
            remove
            {
                UpdateProgressDelegate orig;
                UpdateProgressDelegate curr = updateProgress;
                do
                {
                    orig = curr;
                    UpdateProgressDelegate newUpdateProgress = (UpdateProgressDelegate)Delegate.Remove(orig, value);
                    curr = Interlocked.CompareExchange(ref updateProgress, newUpdateProgress, orig);
                } while (curr != orig);
            }
        }

        /// <summary>
        /// Returns the plugin id only for the four listed node types, and only when that id is
        /// non-null. Otherwise it returns StorageType. For example, an NEMX_MailboxNode with
        /// PluginId "pst_import" yields "pst_import", while any other node yields its storage type
        /// string.
        /// </summary>
        public static string GetEvidenceDescription(StorageNode node)
        {
            if (node.PluginId != null)
            {
                if (node is NEMX_DatabaseNode
                    || node is NEMX_MailboxNode
                    || node is ICQold_MainNode
                    || node is ICQ_2003b_DatabaseNode)
                {
                    return node.PluginId;
                }
            }
            return node.StorageType;
        }

        public string FolderPath
        {
            set { this.folderPath = value; }
            get { return folderPath;}
        }

        public string FilePath
        {
            set { this.filePath = value; }
            get { return filePath; }
        }

        public CaseInfo InvestigatorInfo
        {
            get { return investigatorInfo; }
            set { this.investigatorInfo = value; }
        }

        /// <summary>
        /// Read without taking syncNodeRead, so a caller on another thread sees a snapshot that may
        /// change immediately.
        /// </summary>
        public INode CurrentNode
        {
            get { return currentNode;}
        }

        /// <summary>
        /// When true, SaveReportFromGuard transforms report.tmp with the stylesheet. When false, it
        /// copies report.tmp unchanged. Subclasses override this to choose.
        /// </summary>
        public virtual bool Translable
        {
            get { return true; }
        }

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reportType"></param>
        public ReportBase(ReportTypes reportType)
        {
            reportSettings.ReportType = reportType;
            OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.Preparing"));

            Case curCase;
            // Binds the report to the case active at construction. Switching cases later does not
            // update caseName, bookmarksRootNode or vfspairs.
            Model.Model.MainModel.GetActiveCaseThrow(out curCase);
            caseName = NameChecker.FixWinName(curCase.Info.CaseName);
            bookmarksRootNode = curCase.RootBookmarkFolderNode;
            // Each detected VFS entry is copied into vfspairs so later processing does not depend
            // on the case's list.
            foreach (KeyListValuePair pair in curCase.Info.VfsDetected)
            {
                vfspairs.AddPair(pair.Key, pair.Values);
            }
            // The watchers are created without a Path and with events off. ExportMailStorage sets
            // the Path and enables them only around a single export.
            this.emlFileSystemWatcher = new FileSystemWatcher();
            emlFileSystemWatcher.Filter = "*.eml";
            this.emlFileSystemWatcher.Changed += onFileSystemWatcher_Changed;
            this.mhtFileSystemWatcher = new FileSystemWatcher();
            mhtFileSystemWatcher.Filter = "*.mht";
            this.mhtFileSystemWatcher.Changed += onFileSystemWatcher_Changed;
        }

        /// <summary>
        /// Runs on a thread-pool thread. Only the most recent name is kept, so when several
        /// messages are written, the last change wins. e.Name is relative to the watcher's Path.
        /// </summary>
        void onFileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            lastEmailExportedName = e.Name;
        }

        /// <summary>
        /// Does not bind to a case or create watchers, so caseName, bookmarksRootNode and both
        /// watchers stay null. Dispose tolerates the null watchers.
        /// </summary>
        public ReportBase()
        {
        }

        /// <summary>
        /// Subclasses override this to write a different format. The base writes XML to the given
        /// stream with the given encoding.
        /// </summary>
        protected virtual ReportWriter GetWriter(Stream s, Encoding enc)
        {
            return new XmlReportWriter(s, enc);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Appends nodes collection to task
        /// </summary>
        /// <param name="nodes">nodes collection</param>
        public void AddNodes(System.Collections.IEnumerable nodes)
        {
            // Each element is cast to INode, so a non-INode element throws InvalidCastException
            // partway through. Nodes added before that point stay in sourceNodes.
            foreach (INode node in nodes)
            {
                sourceNodes.Add(node);
            }
        }

        /// <summary>
        /// Static method wich produce report of selected type
        /// </summary>
        /// <param name="reportType">report type </param>
        /// <returns>new report instanse</returns>
        public static ReportBase CreateReport(ReportTypes reportType)
        {
            // Maps each supported ReportTypes value to one subclass. Any other value throws
            // ArgumentException.
            ReportBase report = null;
            switch (reportType)
            {
                case ReportTypes.HTML_Summary:
                    report = new SummaryReport();
                    break;

                case ReportTypes.HTML_Investigator:
                    report = new HTMLReport();
                    break;

                case ReportTypes.RTF_SimpleText:
                    report = new RTFSimpleReport();
                    break;

                case ReportTypes.SimpleText:
                    report = new TextReport();
                    break;

                case ReportTypes.CSV_Text:
                    report = new CsvReport();
                    break;

                case ReportTypes.HTML_SearchResult:
                    report = new HTMLSearchResultReport();
                    break;

                case ReportTypes.CSV_SearchResult:
                    report = new CsvSearchResultReport();
                    break;

                case ReportTypes.HTML_Email:
                    report = new HTMLEmailReport();
                    break;

                case ReportTypes.CSV_MalwareScanResultsReport:
                    report = new CsvMalwareScanResultsReport();
                    break;

                default:
                    throw new ArgumentException("Invalid report type");
            }

            return report;
        }

        /// <summary>
        /// Update progress event
        /// </summary>
        /// <param name="progress"></param>
        public void OnUpdateProgress(string progress)
        {
            // The delegate is copied to a local so a concurrent unsubscribe cannot null it between
            // the check and the call. Handlers run synchronously on the calling thread.
            UpdateProgressDelegate temp = updateProgress;
            if (temp != null)
            {
                temp(progress);
            }
        }

        /// <summary>
        /// Callback for CreateNodesChain. It initializes a chain node with the connection that
        /// NodeUtils resolves from the URL.
        /// </summary>
        private void InitFirst(StorageNode node, string url)
        {
            NativeWrappers.Connection conn = NodeUtils.GetConnectionByURL(url);
            node.InjectionInit(conn, url);
        }

        /// <summary>
        /// Opens the storage at url, builds its node and exports its messages into path, returning
        /// the node's name. The return is "" when opening fails. Non-abort exceptions are traced
        /// and swallowed. When fileName is given, its Value receives the last .eml or .mht file
        /// seen by the watchers. If none was seen, it gets the name ExportMessages leaves in path:
        /// the node name plus extension.
        /// </summary>
        protected string ExportMailStorage(string url, string path, ObjectRef<string> fileName, ExportType exportType)
        {
            string rez = "";
            List<IDisposable> toDispose = null;
            StorageWrapper storeWarp = null;
            try
            {
                ObjectRef<URLNavigator.OpenByURLParam> param = new ObjectRef<URLNavigator.OpenByURLParam>(null);
                storeWarp = URLNavigator.OpenStorageByURL(url, out toDispose, param);
                if (storeWarp != null)
                {
                    StorageNode node = null;
                    List<StorageNode> nodeChain = new List<StorageNode>();
                    // URLs containing "*VFM" or "*binary_file" address nested storages. The
                    // factory builds the whole chain; its last node is the export target. The rest
                    // stay in nodeChain, and only nodeChain[0] is disposed below. toDispose is
                    // cleared so the outer finally does not pass these objects to
                    // ClearObjectsToDispose.
                    if (url.Contains("*VFM") || url.Contains("*binary_file"))
                    {
                        Model.Model.MainModel.StorageNodeFactory.CreateNodesChain(
                            toDispose,
                            nodeChain,
                            InitFirst,
                            storeWarp,
                            url
                            );
                        node = nodeChain[nodeChain.Count - 1];
                        nodeChain.RemoveAt(nodeChain.Count - 1);
                        toDispose = null;
                    }
                    else
                    {
                        // Plain URLs produce a single node. It is built from the storage type and
                        // from the plugin node that OpenStorageByURL returned through param.
                        node = Model.Model.MainModel.StorageNodeFactory.CreateNode(
                            storeWarp.StorageType,
                            param.Value.PluginNode,
                            storeWarp);
                    }
                    try
                    {
                        // The node now owns the wrapper, so the outer finally must not dispose it
                        // a second time.
                        storeWarp = null;
                        rez = node.Name;
                        Directory.CreateDirectory(path);
                        if (fileName != null)
                        {
                            // The lock is held across the whole export. The name is reset, both
                            // watchers point at path and are enabled only for this export, and the
                            // finally disables them even when the export throws. The captured name
                            // is read only after that.
                            lock (emailExportLock)
                            {
                                lastEmailExportedName = null;
                                try
                                {

                                    emlFileSystemWatcher.Path = path;
                                    emlFileSystemWatcher.EnableRaisingEvents = true;
                                    mhtFileSystemWatcher.Path = path;
                                    mhtFileSystemWatcher.EnableRaisingEvents = true;
                                    ExportMessages(node, ref path, exportType);
                                }
                                finally
                                {
                                    emlFileSystemWatcher.EnableRaisingEvents = false;
                                    mhtFileSystemWatcher.EnableRaisingEvents = false;
                                }
                                fileName.Value = lastEmailExportedName;
                                if (fileName.Value == null)
                                {
                                    fileName.Value = path;
                                }
                            }
                        }
                        else
                        {
                            // With no name holder supplied, the export runs without the watchers
                            // or the static lock.
                            ExportMessages(node, ref path, exportType);
                            if (fileName != null)
                            {
                                fileName.Value = path;
                            }
                        }
                        
                    }
                    finally
                    {
                        // Disposes the target node and, for chained URLs, the head of the chain,
                        // whether or not the export succeeded.
                        if (node != null)
                        {
                            node.Dispose();
                            node = null;
                        }
                        if (nodeChain.Count > 0)
                        {
                            nodeChain[0].Dispose();
                        }
                    }
                }
            }
            catch (AbortReadingException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);

            }
            finally
            {
                // storeWarp is still set here only if it was opened but no node took ownership of
                // it, for example when node creation threw.
                if (storeWarp != null)
                {
                    storeWarp.Dispose();
                    storeWarp = null;
                }
                URLNavigator.ClearObjectsToDispose(toDispose);
                toDispose = null;
            }

            return rez;
        }

        /// <summary>
        /// path works in both directions. On input it is the destination folder; "" means
        /// folderPath plus exported_messages\. On return it holds the node name plus ".eml" or
        /// ".mht", made Windows-safe.
        /// </summary>
        protected void ExportMessages(StorageNode sNode,ref string path, ExportType exportType)
        {
            if (Aborted)
            {
                throw new AbortReadingException();
            }
            List<StorageWrapper> storages = new List<StorageWrapper>();
            List<string> relativePaths = new List<string>();

            string folderPath ="";
            if (path =="") {
                folderPath = this.folderPath + "exported_messages\\";
            }
            else {
                folderPath = path;
            }
            storages.Add(sNode.Storage);
            StorageNode currNode = sNode;
            StringBuilder currPathBuilder = new StringBuilder();
            // Builds the node's path relative to its nearest NEMX_DatabaseNode ancestor, excluding
            // that database, or up to the topmost StorageNode. For a chain Database > Inbox > Sub,
            // the builder holds "Inbox\Sub\" after the loop.
            while (currNode != null && !(currNode is NEMX_DatabaseNode))
            {
                currPathBuilder.Insert(0, "\\");
                currPathBuilder.Insert(0, currNode.Name);

                if (currNode.Parent is StorageNode)
                {
                    currNode = (StorageNode)currNode.Parent;
                }
                else
                {
                    currNode = null;
                }
            }
            // Drops the trailing backslash, so "Inbox\Sub\" becomes "Inbox\Sub". An empty builder
            // stays empty.
            if (currPathBuilder.Length > 1)
            {
                currPathBuilder.Remove(currPathBuilder.Length - 1, 1);
            }
            relativePaths.Add(currPathBuilder.ToString());
            using (StorageContainer container = new StorageContainer())
            {
                // Option names and values are read by the native export processor, which defines
                // their meaning. This code only fixes them for every export.
                container.AddStream("recursive", true);
                container.AddStream("save_attachments",false);
                container.AddStream("x_tags_prefix", "");
                container.AddStream("save_folder_hierarchy", true);
                container.AddStream("md5_file_name", false);
                container.AddStream("limit_file_name", -1);
                container.AddStream("export_all_messages", 0);
                container.AddStream("export_to_separate", false);
                container.AddStream("eml_x_tags", "");
                container.AddStream("export_subfolder", true);
                container.AddStream("bookmark_messages_with_errors", -1);

                using (EnumObserver observer = new EnumObserver())
                {

                    // Only eml_export and mht_export are handled. Any other type throws
                    // ArgumentException before anything is exported.
                    switch (exportType)
                    {
                        case ExportType.eml_export:
                        case ExportType.mht_export:
                            // The exporter receives one database URL. It is the nearest
                            // NEMX_DatabaseNode ancestor, counting sNode itself, or failing that
                            // the nearest NEMX_MailboxNode whose parent is a MountPointNode. If
                            // neither is found, ArgumentException is thrown.
                            List<string> dblistforeml = new List<string>();
                            INode maybeDatabase1 = sNode;
                            while (maybeDatabase1 != null)
                            {
                                if (maybeDatabase1 is NEMX_DatabaseNode)
                                {
                                    dblistforeml.Add(maybeDatabase1.URL);
                                    break;
                                }
                                maybeDatabase1 = maybeDatabase1.Parent;
                            }
                            if (dblistforeml.Count == 0)
                            {
                                maybeDatabase1 = sNode;
                                while (maybeDatabase1 != null)
                                {
                                    if ((maybeDatabase1 is NEMX_MailboxNode) && (maybeDatabase1.Parent is MountPointNode))
                                    {
                                        dblistforeml.Add(maybeDatabase1.URL);
                                        break;
                                    }
                                    maybeDatabase1 = maybeDatabase1.Parent;
                                }
                            }
                            if (dblistforeml.Count == 0)
                            {
                                throw new ArgumentException("Invalid export database type");
                            }
                            // exportType.ToString() passes the enum member name, such as
                            // "eml_export", as the exporter id.
                            exportMailNode(
                            sNode,
                            exportType.ToString(),
                            storages,
                            relativePaths,
                            container,
                            folderPath,
                            observer,
                            dblistforeml);
                            break;
                        default:
                            throw new ArgumentException("Invalid export message type");
                    }
                }
            }
            // The value written back through path is derived from the node name, not from the
            // files the exporter actually produced.
            if (ExportType.mht_export == exportType)
            {
                path = NameChecker.FixWinName(sNode.Name + ".mht");
            }
            else
            {
            path = NameChecker.FixWinName(sNode.Name + ".eml");
            }
        }

        /// <summary>
        /// The progress handler is attached only for the duration of the native call. It is
        /// detached in finally so the observer stops forwarding once the export returns or throws.
        /// </summary>
        private void exportMailNode(StorageNode sNode, 
            string exportType, 
            List<StorageWrapper> storages, 
            List<string> paths, 
            StorageContainer storageContainer,
            string outpath, 
            EnumObserver enumObserver,
            List<string> databaseUrls
        )
        {
            try
            {
                enumObserver.Progress +=
                    enumObserver_Progress;

                sNode.Connection.ExportProcessor.ExportByPathDirect(
                    sNode.Connection.UserContext,
                    exportType,
                    storages,
                    paths,
                    storageContainer,
                    outpath,
                    enumObserver,
                    databaseUrls
                );

            }
            finally
            {
                enumObserver.Progress -=
                   enumObserver_Progress;
            }

        }

        /// <summary>
        /// Reports the current count with digit grouping and ignores maximum. continue_ is left
        /// unchanged.
        /// </summary>
        private void enumObserver_Progress(long current, long maximum, ref bool continue_)
        {
            OnUpdateProgress(String.Format(strExporting, NumberWithSeparator.Convert(current)));
        }

        /// <summary>
        /// Returns only the first detected category: Unknown when detection finds nothing or fails.
        /// The size and type ids are computed and discarded.
        /// </summary>
        protected DetectCategoryType GetFileCategory(StorageFileNode node)
        {
            long size = 0;
            int[] types = new int[1];
            return GetFileCategory(node, ref size, ref types)[0];
        }

       

        /// <summary>
        /// Opens the node's "binary_file" stream and runs every stream detector. The result is
        /// never empty: Unknown is added when nothing matches. On an exception, the caller's types
        /// array is left unchanged and {Unknown} is returned. size may already hold the stream size
        /// if the failure came after it was read.
        /// </summary>
        protected DetectCategoryType[] GetFileCategory(StorageFileNode node, ref long size, ref int[] types)
        {

            try
            {
                using (var strm =
                    (RandomStreamWrapper)node.Storage.OpenStream("binary_file"))
                {
                    size = strm.Size;
                    List<int> typesList = new List<int>();
                    List<DetectCategoryType> rezults = new List<DetectCategoryType>();
                    node.Connection.StreamDetectorManager.DetectStream(strm, typesList, rezults);
                    if (rezults.Count == 0)
                    {
                        rezults.Add(DetectCategoryType.Unknown);
                    }
                    types = typesList.ToArray();
                    return rezults.ToArray();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                DetectCategoryType[] defCategory = new DetectCategoryType[1];
                defCategory[0] = DetectCategoryType.Unknown;
                return defCategory;
            }
        }

        /// <summary>
        /// get types of file node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected int[] GetFileTypes(StorageFileNode node, ref long size)
        {
            try
            {
                using (var strm =
                    (RandomStreamWrapper)node.Storage.OpenStream("binary_file"))
                {
                    // size is assigned only after detection succeeds. On any exception it keeps
                    // the caller's value and an empty id array is returned.
                    int[] res = node.Connection.StreamDetectorManager.DetectStream(strm);
                    size = strm.Size;
                    return res;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                return new int[0];
            }
        }

        /// <summary>
        /// Internal method getting descriptions by type identifiers
        /// </summary>
        /// <param name="types">Identifiers</param>
        /// <returns></returns>
        protected string[] GetFileTypeDescr(int[] types)
        {
            // Returns one description per id, in the same order. Any exception, including a null
            // array, makes the whole result null rather than a partial array.
            try
            {
                string[] res = new string[types.Length];
                for (int i = 0; i < types.Length; i++)
                {
                    res[i] = DetectHelper.GetDescription(types[i]);
                }
                return res;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                return null;
            }
        }

        /// <summary>
        /// Only the first id is described. "unknown format" is returned for a null or empty array,
        /// an empty description, or any exception from the lookup, including a null description.
        /// </summary>
        protected string GetFirstFileTypeDescription(int[] types)
        {
            string desc = "unknown format";
            if (types == null || types.Length == 0)
            {
                return desc;
            }
            try
            {
                string locDesc = DetectHelper.GetDescription(types[0]);
                if (locDesc.Length != 0)
                {
                    desc = locDesc;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }

            return desc;
        }

        /// <summary>
        /// name is a comma-separated list of image keys. For example, "a.png,b.png" writes two
        /// files into folderPath\images\. Entries are not trimmed. An existing file is not
        /// overwritten, so each image is written once per output folder.
        /// </summary>
        protected void GetImageFromResource(string name)
        {
            if (withImages)
            {
                string pathToCopy = folderPath + "images\\";
                //Create 'images' folder 
                if (!Directory.Exists(pathToCopy))
                {
                    Directory.CreateDirectory(pathToCopy);
                }
                string[] images = name.Split(',');
                Image ima;
                foreach (string image in images)
                {
                    if (!File.Exists(pathToCopy + image))
                    {
                        ima = Model.Model.MainModel.ImageKeeper.GetImage(image);
                        // GDI+ opens the path itself, where MONO_IOMAP turns no '\' into '/'.
                        ima.Save(pathToCopy.Replace('\\', Path.DirectorySeparatorChar) + image);
                    }
                }
            }
        }

        /// <summary>
        /// Each file is copied into folderPath\Supplementary_files, overwriting any copy already
        /// there. An IOException is traced and only that file is skipped. Other exceptions leave
        /// the method.
        /// </summary>
        protected List<SuppFileRow> SuppFilesProcessing(List<string> files)
        {
            List<SuppFileRow> suppList = new List<SuppFileRow>();

            OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.SuppFiles"));
            //Copy and add supplementary files to output report
            foreach (string file in files)
            {
                try
                {
                    SuppFileRow suppRow = new SuppFileRow();
                    string suppFolder = folderPath + "Supplementary_files";
                    // LastIndexOf returns -1 when there is no backslash, so adding 1 starts at 0
                    // and the whole string is taken as the name. For example, "C:\docs\a.txt"
                    // gives "a.txt".
                    string suppName = file.Substring(file.LastIndexOf("\\") + 1);
                    Directory.CreateDirectory(suppFolder);
                    File.Copy(file, String.Format(@"{0}\{1}", suppFolder, suppName), true);
                    // Name keeps the full source path. Path is relative to the report folder, such
                    // as "Supplementary_files\a.txt". Link is folderPath, caseName and the file
                    // name joined directly.
                    suppRow.Name = file;
                    suppRow.Path = "Supplementary_files\\" + NameChecker.FixWinName(suppName);
                    suppRow.Link = String.Format(@"{0}{1}{2}", folderPath, caseName, suppName);
                    suppList.Add(suppRow);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(ex);
                }
            }

            return suppList;
        }


        /// <summary>
        /// export to path name of file or folder specified by a URL
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="outPath"></param>
        /// <returns></returns>
        protected string ExportByUrl(string URL, string dataName, string outPath)
        {
            List<IDisposable> toDispose = null;
            StorageWrapper wrapper = null;
            string rez = string.Empty;
            try
            {
                ObjectRef<URLNavigator.OpenByURLParam> param = new ObjectRef<URLNavigator.OpenByURLParam>(null);
                wrapper =
                    URLNavigator.OpenStorageByURL(URL, out toDispose, param);
                if (wrapper != null)
                {
                    using (StorageNode node =
                               Model.Model.MainModel.StorageNodeFactory.CreateNode(
                                   wrapper.StorageType,
                                   param.Value.PluginNode,
                                   wrapper))
                    {
                        // The node owns the wrapper from here, so the finally must not dispose it.
                        // The using statement disposes the node on return.
                        wrapper = null;
                        rez = outPath + caseName + "_files";
                        Directory.CreateDirectory(rez);
                        return ExportToPath(node, rez);
                    }
                }
            }
            catch (AbortReadingException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            finally
            {
                if (wrapper != null)
                {
                    wrapper.Dispose();
                    wrapper = null;
                }
                URLNavigator.ClearObjectsToDispose(toDispose);
                toDispose = null;
            }
            return rez;
        }

        /// <summary>
        /// exports file or folder(recursive) to specified path, import-based plugins data support
        /// </summary>
        /// <param name="child">importent: StorageNode type expected</param>
        /// <param name="path">destination path</param>
        /// <returns>file path</returns>
        protected string ExportToPath(StorageNode child, string path)
        {
            // File nodes are written as data plus an .md5 sidecar and the destination path is
            // returned. NTFS attribute nodes and the "NTFS/File/Data" storage type are excluded.
            // Folder nodes get a directory and a recursive export, and that directory is returned.
            // Any other node returns "". For example, file "a.doc" into "D:\R\C_files" yields
            // "D:\R\C_files\a.doc" and "D:\R\C_files\a.md5".
            StorageNode parNode = (StorageNode)child;
            if ((parNode is StorageFileNode)
                && !(parNode is NTFSAttributeNode)
                && parNode.StorageType != "NTFS/File/Data"
                )
            {

                string dstPath = NameChecker.PathCombine(path, NameChecker.FixWinName(child.Name));
                using (var wrapper = parNode.Storage.OpenStream("binary_file"))
                {
                    SaveStream(wrapper, dstPath);
                    SaveMD5(
                        NodesLogic.StorageNode.GetMd5(wrapper),
                        dstPath
                    );
                    return dstPath;
                }
            }
            else
            {
                if (child is StorageFolderNode)
                {
                    // Folder names are combined as they are. Only file names go through
                    // FixWinName.
                    string dstpath = NameChecker.PathCombine(path, child.Name);
                    Directory.CreateDirectory(dstpath);
                    RecursiveExport(parNode, dstpath);
                    return dstpath;

                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Aborted is checked once per folder, not per file. DeterminatedRead hands each child to
        /// ExportToPath, which calls back here for subfolders, so the whole tree is exported
        /// depth-first into path.
        /// </summary>
        protected void RecursiveExport(StorageNode node, string path)
        {
            if (Aborted)
            {
                throw new AbortReadingException();
            }
            node.DeterminatedRead(
                  delegate(IDeterminatedNode child, ObjectRef<bool> _continue)
                  {
                      StorageNode parNode = (StorageNode)child;
                      ExportToPath(parNode, path);
                  }

          );

        }

        /// <summary>
        /// exports file attached to the specified,which type is StorageNode, Image not included
        /// </summary>
        /// <param name="node">file node</param>
        /// <param name="outPath">destination path</param>
        /// <returns>filename of exported file</returns>
        protected string ExportStorageFile(StorageNode node, string outPath)
        {
            string exportedFilePath = "";
            try
            {
                string fileName = node.Name;
                if (fileName.Contains("/"))
                {
                    fileName = fileName.Substring(fileName.LastIndexOf("/") + 1);
                }
                exportedFilePath = GetExportedFileName(node.Path, fileName, outPath);
                using (var strm = node.Storage.OpenStream("binary_file"))
                {
                    SaveStream(strm, exportedFilePath);
                    SaveMD5(NodesLogic.StorageNode.GetMd5(strm), exportedFilePath);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }

            return Path.GetFileName(exportedFilePath);
        }

        /// <summary>
        /// The URL is rewritten by CorrectUrl before opening. toDispose starts as an empty list so
        /// the finally always has a list, even when the open throws before assigning the out
        /// parameter.
        /// </summary>
        protected string ExportFileByUrl(string URL, string nodePath, string FileName, string outPath)
        {
            List<IDisposable> toDispose = new List<IDisposable>();
            string exportedFilePath = "";
            try
            {
                URL = CorrectUrl(URL);
                exportedFilePath = GetExportedFileName(nodePath, FileName, outPath);
                using (var strm =
                    URLNavigator.OpenStreamByURL(URL, "binary_file", out toDispose))
                {
                    SaveStream(strm, exportedFilePath);
                    SaveMD5(NodesLogic.StorageNode.GetMd5(strm), exportedFilePath);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            finally
            {
                URLNavigator.ClearObjectsToDispose(toDispose);
                toDispose = null;
            }
            return Path.GetFileName(exportedFilePath);
        }

        /// <summary>
        /// The target folder is outPath itself when it already ends in "_files\". Otherwise it is
        /// outPath plus caseName plus "_files\"; for example, "D:\Rep\" with case "C1" gives
        /// "D:\Rep\C1_files\". When CreateUniqueFileName must rename because of a clash, a line
        /// "sourcePath - newName" is appended to duplicates.txt.
        /// </summary>
        protected string GetExportedFileName(string sourcePath, string FileName, string outPath)
        {
            string dstPath = outPath;
            if (!dstPath.EndsWith("_files\\"))
            {
                dstPath = outPath + caseName + "_files\\";
            }
            if (!Directory.Exists(dstPath))
            {
                Directory.CreateDirectory(dstPath);
            }
            string dstFilePath = NameChecker.PathCombine(dstPath, NameChecker.FixWinName(FileName));
            string exportedFilePath = NameChecker.CreateUniqueFileName(dstFilePath);
            if (exportedFilePath != dstFilePath)
            {
                // duplicates.txt goes into the folder part of outPath, up to and including its
                // last backslash. "D:\Rep\" gives "D:\Rep\duplicates.txt". "D:\Rep\C1_files\"
                // gives a file inside C1_files, because there the last backslash is the final
                // character.
                string duplicatesPath = outPath.Substring(0, outPath.LastIndexOf("\\") + 1) + "duplicates.txt";
                
                // The localized header line is written only when the file is first created. Later
                // duplicates just append.
                if (!File.Exists(duplicatesPath))
                {
                    using (StreamWriter w = File.AppendText(duplicatesPath))
                    {
                        w.WriteLine(Model.Model.MainModel.ResourceManager.GetMessage("Reports.DuplicatesText"));
                    }



                }
                using (StreamWriter w = File.AppendText(duplicatesPath))
                {
                    w.WriteLine(String.Format("{0} - {1}", sourcePath, Path.GetFileName(exportedFilePath)));
                }
            }
            return exportedFilePath;
        }

        protected void SaveStream(StreamWrapper wrapper, string path)
        {

            // The copy runs in 512,000-byte chunks until Read returns 0, so a 1,200,000-byte
            // stream takes three reads plus the final zero read. A null wrapper.Value creates no
            // file. The source stream is disposed here, and File.Create overwrites an existing
            // target.
            int bufSize = 512 * 1000;
            if (wrapper.Value != null)
            {
                using (Stream inStrm = (Stream)wrapper.Value)
                {
                    using (FileStream outStrm = File.Create(path))
                    {
                        while (true)
                        {
                            byte[] localBuf = new byte[bufSize];
                            int read = inStrm.Read(localBuf, 0, bufSize);
                            if (read == 0)
                            {
                                break;
                            }
                            outStrm.Write(localBuf, 0, read);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sidecar replaces the file's extension: "x\a.jpg" gets "x\a.md5". A name without an
        /// extension gets ".md5" appended.
        /// </summary>
        protected void SaveMD5(string md5,string path )
        {
            //save file's MD5
            using (StreamWriter sw = File.CreateText(Path.ChangeExtension(path, "md5")))
            {
                sw.Write(md5);

            }
        }

        /// <summary>
        /// correct link fore hidden or virtual files
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        protected string CorrectUrl(string url)
        {
            string rez = url;
            //if url has virtual part
            if (url.Contains("?"))
            {
                int questionIndex = url.IndexOf("?");
                string str = url.Substring(questionIndex);
                rez = url.Replace(url.Substring(questionIndex, str.IndexOf("=") + 1), "/");

                //find class
                if (rez.Contains("page=att"))
                {
                    string urlClass = rez.Substring(rez.IndexOf("page=att"));
                    rez = rez.Substring(0, rez.IndexOf("page=att") - 1);
                    urlClass = urlClass.Substring(urlClass.LastIndexOf("att"));
                    rez = String.Format(@"{0}/Attachments/{1}", rez, urlClass);
                }
                else if (rez.Contains("&"))
                {
                    rez = rez.Substring(0, rez.IndexOf("&"));
                }

                int n = rez.LastIndexOf("#");
                if (n > -1)
                {
                    str = rez.Substring(n);
                    if (str.Contains("/") && !str.Contains("/Attachments"))
                    {
                        str = str.Remove(str.IndexOf("/"));
                        rez = rez.Remove(rez.LastIndexOf("#")) + str;
                    }
                }
            }
            return rez;
        }

        /// <summary>
        /// write report to result file
        /// </summary>
        protected virtual void SaveReportFromGuard()
        {
            OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.Saving"));
            string folderPath = this.folderPath;

            string tmpOutputFileName = NameChecker.PathCombine(folderPath, "report.tmp");

            // This local caseName shadows the field. The output name comes from investigatorInfo,
            // not from the case captured in the constructor.
            string caseName = "report";
            caseName = NameChecker.FixWinName(investigatorInfo.CaseName);

            filePath = folderPath + caseName + fileExt; ;
            if (Translable)
            {
                using (Stream inStrm = System.IO.File.Open(tmpOutputFileName, System.IO.FileMode.Open))
                {
                    using (Stream outStrm = System.IO.File.Create(filePath))
                    {
                        using (Stream xslt = Model.Model.MainModel.ResourceManager.GetReportStream(xsltStyleSheet))
                        {
                            processor = new XSLTProcessor(xslt);
                            processor.GenReport(inStrm, outStrm);

                        }
                    }
                }
            }
            else
            {
                // File.Copy without overwrite throws if the target report already exists.
                System.IO.File.Copy(tmpOutputFileName, filePath);
            }

            try
            {
                System.IO.File.Delete(tmpOutputFileName);
            }
            catch
            {
            }
            string md5 = XSLTProcessor.CalcFileMD5(filePath);
            using (Stream sw = System.IO.File.Create(filePath + ".MD5"))
            {
                using (StreamWriter sr = new StreamWriter(sw))
                {
                    sr.Write(md5);
                }
            }


        }

        /// <summary>
        /// Serializes reportKeeper into folderPath\report.tmp, rewinds that same stream and
        /// transforms it into filePath. filePath is built before caseName is reassigned, so the
        /// output is folderPath plus "report" plus fileExt, such as "D:\Rep\report.html".
        /// report.tmp is deleted in finally even when the transform fails.
        /// </summary>
        protected virtual void SaveReport(IReportKeeper reportKeeper)
        {
            OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.Saving"));
            string targetXmlReport = null;
            string caseName = "report";

            filePath = FolderPath + caseName + fileExt;
            try
            {
                targetXmlReport = NameChecker.PathCombine(folderPath, "report.tmp");

                caseName = NameChecker.FixWinName(investigatorInfo.CaseName);

                using (Stream outStrm = File.Create(filePath))
                {
                    using (FileStream targetXmlReportStream = File.Create(targetXmlReport))
                    {
                        // The serializer is built for the runtime type so members declared by the
                        // concrete keeper class are included.
                        XmlSerializer xmlSerializer = new XmlSerializer(reportKeeper.GetType());
                        xmlSerializer.Serialize(targetXmlReportStream, reportKeeper);
                        targetXmlReportStream.Seek(0, SeekOrigin.Begin);
                        using (Stream xslt = Model.Model.MainModel.ResourceManager.GetReportStream(xsltStyleSheet))
                        {
                            processor = new XSLTProcessor(xslt);
                            processor.GenReport(targetXmlReportStream, outStrm);
                        }
                    }
                }

            }
            finally
            {
                try
                {
                    if (targetXmlReport != null)
                    {
                        File.Delete(targetXmlReport);
                    }
                }
                catch
                {
                }
            }
            {

                // This plain block follows the try/finally, so the hash file is written only when
                // the transform completed without an exception.
                string md5 = XSLTProcessor.CalcFileMD5(filePath);
                using (Stream sw = System.IO.File.Create(filePath + ".MD5"))
                {
                    using (StreamWriter sr = new StreamWriter(sw))
                    {
                        sr.Write(md5);
                    }
                }
            }

        }

        /// <summary>
        /// Returns true as soon as any value is a known mounting plugin id. An empty list returns
        /// false.
        /// </summary>
        private bool ContainsInVfmPluginsMap(List<string> values)
        {
            foreach (string val in values)
            {
                if (vfmPluginsMap.ContainsKey(val))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles one detected VFS pair: the key is a URL and the values are plugin ids. It opens
        /// and initializes the node against its mount point with its restored name path, then hands
        /// children to processNode. Mounter nodes with a known plugin are mounted as virtual
        /// folders and each mounted child is passed on. Other nodes are read and their children
        /// passed on. Only BaseNativeException is traced; other exceptions propagate after cleanup.
        /// </summary>
        protected void ProcessVfsNodes(
            KeyListValuePair pair,
            INodeDelegate processNode)
        {
            List<IDisposable> toDispose = null;
            List<StorageWrapper> wraps = null;
            IntPtr processedPtr = IntPtr.Zero;
            StorageNode node = null;
            StorageWrapper wrapper = null;
            try
            {
                ObjectRef<URLNavigator.OpenByURLParam> param = new ObjectRef<URLNavigator.OpenByURLParam>(null);
                wrapper = URLNavigator.OpenStorageByURL(pair.Key, out toDispose, param);
                if (wrapper != null)
                {

                    node = Model.Model.MainModel.StorageNodeFactory.CreateNode(
                        wrapper.StorageType,
                        null,
                        wrapper);

                    wrapper = null;

                    // The name path is rebuilt from the URL prefix plus "/" and the node's own
                    // name.
                    string addPath =
                        Model.Model.MainModel.StorageNodeFactory.RestoreNamePath(
                        toDispose, param.Value.UrlBegin);

                    addPath += "/" + node.Name;

                    node.InjectionInit((Connection)param.Value.MountPointNode.Connection, pair.Key, addPath, param.Value.MountPointNode);
                    URLNavigator.RestoreCheckStateFromReaded(node);
                    bool rezPluginFind = ContainsInVfmPluginsMap(pair.Values);
                    // Mounting needs both a node implementing IVirtualFolderMounter and at least
                    // one plugin id in vfmPluginsMap. The evidence context's plugin list is used
                    // when it knows the key as a virtual folder. Otherwise the pair's own values
                    // are used.
                    if ((node is IVirtualFolderMounter) && rezPluginFind)
                    {
                        List<string> plugins = null;
                        if (!node.MountPointNode.EvidenceContextData.IsVirtualFolder(pair.Key, ref plugins))
                        {
                            plugins = new List<string>();
                            plugins = pair.Values;
                        }

                        // A native mount failure is swallowed. wraps then stays null and no
                        // children are processed.
                        try
                        {
                            wraps = node.Connection.StorageProcessor.MountVirtualFolder(
                                node.UserContext,
                                node.Storage,
                                plugins,
                                ref processedPtr,pair.Key,null);
                        }
                        catch (BaseNativeException)
                        {
                        }

                        if (wraps != null)
                        {
                            for (int i = 0; i < wraps.Count; i++)
                            {
                                // Each wrapper becomes a child node marked as a "VFM" result and
                                // added to node.Nodes. Its slot is nulled so the finally disposes
                                // only wrappers not yet turned into nodes. The child is disposed
                                // when processNode returns, so processNode must finish with it
                                // before then.
                                using (StorageNode child = Model.Model.MainModel.StorageNodeFactory.
                                 CreateNode(wraps[i].StorageType,
                                                node,
                                                wraps[i]))
                                {
                                    child.SetAsStreamResult("VFM");
                                    child.EndInit();
                                    node.Nodes.Add(child);
                                    wraps[i] = null;
                                    processNode(child);
                                }
                            }
                        }
                    }
                    else
                    {
                        // In the non-mount path, file nodes get InsertMode off before reading, and
                        // attachment nodes are not read at all.
                        if (node is StorageFileNode)
                        {
                            ((StorageFileNode)node).InsertMode = false;
                        }
                        if (!(node is NEMX_AttachmentNode))
                        {
                            node.Read();

                            for (int j = 0; j < node.Nodes.Count; j++)
                            {
                                INode childNode = node.Nodes[j];
                                // Among NTFS attribute children, only binary, non-ADS attributes
                                // are read, and their non-pseudo stream children are passed on.
                                // Other attributes are skipped. Other StorageNode children get a
                                // fresh UserContext and are passed on. Non-storage children are
                                // skipped.
                                NTFSAttributeNode childAttr = childNode as NTFSAttributeNode;
                                if (childAttr != null)
                                {
                                    if (childAttr.IsBinary && !childAttr.IsADS)
                                    {
                                        childAttr.UserContext = new UserContext(childAttr.Connection, true);
                                        childNode.Read();
                                        for (int k = 0; k < childNode.Nodes.Count; k++)
                                        {
                                            INode streamChild = childNode.Nodes[k];
                                            if (!(streamChild is Nodes.Storage.PseudoStreamNode))
                                            {
                                                processNode(streamChild);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (childNode is StorageNode)
                                    {
                                        StorageNode storageChildNode = (StorageNode)childNode;
                                        storageChildNode.UserContext = new UserContext(storageChildNode.Connection, true);
                                        processNode(storageChildNode);
                                    }
                                }//if 
                            }//for j
                        }//if !->NEMX_AttachmentNode
                    }
                }
            }
            catch (BaseNativeException ex)
            {
                Trace.WriteLine(new Exception(
                string.Format(
                "Error on processing VFS pair:\n\tURL={0}\n\tPlugins={1}",
                    pair.Key,
                    String.Join(",", pair.Values.ToArray())),
                    ex
                    ));
            }
            finally
            {
                // A non-null wrapper here means node creation never happened, so only the wrapper
                // needs disposing. Otherwise leftover mounted wrappers are disposed. Native
                // virtual-folder state is released through processedPtr if MountVirtualFolder set
                // it, and then the node is disposed.
                if (wrapper != null)
                {
                    wrapper.Dispose();
                    wrapper = null;
                }
                else
                {
                    if (wraps != null)
                    {
                        foreach (StorageWrapper w in wraps)
                        {
                            if (w != null)
                            {
                                w.Dispose();
                            }
                        }
                        wraps.Clear();
                        wraps = null;
                    }
                    if (node != null)
                    {
                        if (processedPtr != IntPtr.Zero)
                        {
                            node.Connection.StorageProcessor.OnDestroyVirtualFolderCall(
                                processedPtr);
                        }
                        node.Dispose();
                        node = null;
                    }
                }
                URLNavigator.ClearObjectsToDispose(toDispose);
                toDispose = null;
            }
        }

        /// <summary>
        /// Output goes to reportKeeper when it is non-null, otherwise to the guard's XML stream.
        /// Supplementary files are handled only if SuppFiles was ever accessed. The case log is
        /// handled only when IncludeCaseLog is set: it is either exported to a file and linked, or
        /// embedded as a list.
        /// </summary>
        protected void ProcessSupAndLogs(IReportKeeper reportKeeper, ElementGuard guard)
        {
            if (suppFiles != null)
            {
                List<SuppFileRow> suppList = SuppFilesProcessing(suppFiles);
                if (reportKeeper != null)
                {
                    reportKeeper.SuppFiles = new SuppFiles();
                    reportKeeper.SuppFiles.Rows.AddRange(suppList);
                }
                else
                {
                    guard.SerializeObject(suppList);
                }
            }

            if (reportSettings.IncludeCaseLog)
            {
                Case curCase;
                Model.Model.MainModel.GetActiveCaseThrow(out curCase);
                OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.LogProcess"));


                if (reportSettings.ExportCaseLog)
                {
                    string logPath = folderPath + @"case_log\";
                    if (!Directory.Exists(logPath))
                    {
                        Directory.CreateDirectory(logPath);
                    }
                    logPath = logPath + caseName + ".log";

                    // The null-coalescing expression just creates the delegate once and passes it.
                    // Each non-excluded record is written as "[Category] Date : text" with the
                    // text decrypted, then CRLF.
                    ResultDataDelegate sw = null;
                    using (StreamWriter sr = File.CreateText(logPath))
                    {

                        curCase.Provider.GetLogs(sw ?? (sw = delegate(object result)
                        {
                            LogRecord log = (LogRecord)result;
                            if (!excludedCategories.ContainsKey(log.Category))
                            {
                                string rez = string.Format("[{0}] {1} : {2}\r\n", log.Category, log.Date, LogCryptor.Decrypt(log.Text));
                                sr.Write(rez);
                            }
                        }));

                    }
                    // The link is relative, "case_log\C1.log", when withImages is true. Otherwise
                    // folderPath is prefixed to make it absolute.
                    string casePath = @"case_log\" + caseName + ".log";

                    if (!withImages)
                    {
                        casePath = casePath.Insert(0, folderPath);
                    }

                    if (reportKeeper != null)
                    {
                        reportKeeper.CaseLogPath = casePath;
                    }
                    else
                    {
                        guard.WriteElement("CaseLogHeader", "");
                        guard.WriteElement("CaseLogPath", casePath);
                    }
                }
                else
                {
                    if (reportKeeper != null)
                    {
                        reportKeeper.Logs = new DelegateSerializableList(this);
                    }
                    else
                    {
                        guard.WriteElement("CaseLogHeader", "");
                        DelegateSerializableList logList = new DelegateSerializableList(this);
                        guard.SerializeObject(logList);
                    }
                }
            }
        }

        /// <summary>
        /// Writes each non-excluded log record as a "string" element into writer, using the same
        /// filter and line format as the exported log file.
        /// </summary>
        internal void LogRead(XmlWriter writer)
        {
            Case curCase;
            Model.Model.MainModel.GetActiveCaseThrow(out curCase);
            curCase.Provider.GetLogs(delegate(object result)
            {
                LogRecord log = (LogRecord)result;
                if (!excludedCategories.ContainsKey(log.Category))
                {
                    string rez = string.Format("[{0}] {1} : {2}\r\n", log.Category, log.Date, LogCryptor.Decrypt(log.Text));
                    writer.WriteElementString("string", rez);
                }
            });
        }

        #endregion

        /// <summary>
        /// Serializable holder of optional from and to dates for creation, modification and
        /// last-access times.
        /// </summary>
        [Serializable]
        public class FsFilters
        {
            public DateTime? CreatedFrom;
            public DateTime? CreatedTo;
            public DateTime? ModifiedFrom;
            public DateTime? ModifiedTo;
            public DateTime? LastAccessedFrom;
            public DateTime? LastAccessedTo;
        }
        /// <summary>
        /// Already-read nodes are skipped. The abort check and currentNode update happen under
        /// syncNodeRead, but Read runs outside that lock. Errors raised through the node's Error
        /// event during Read are stored and rethrown after the read, once, and cleared. Exceptions
        /// thrown by Read itself propagate directly after the cleanup.
        /// </summary>
        protected void SafeReadNode(INode node)
        {
            if (!node.NodesReaded)
            {
                try
                {
                    lock (syncNodeRead)
                    {
                        if (Aborted)
                        {
                            throw new AbortReadingException();
                        }

                        currentNode = node;
                        if (node is BaseContainerNode)
                        {
                            // Only container nodes produce a progress message, which keeps
                            // per-file reads from flooding the progress event.
                            OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage(String.Format(strReadingNode, node.Name)));
                        }
                    }

                    node.Error +=
                        node_Error;

                    node.Read();

                }
                finally
                {
                    node.Error -= node_Error;
                    lock (syncNodeRead)
                    {
                        currentNode = null;
                    }
                }
                lock (syncError)
                {
                    if (readException != null)
                    {
                        Exception rez = readException;
                        readException = null;
                        throw rez;
                    }
                }
            }
        }

        /// <summary>
        /// If a node raises several errors during one read, only the last one is kept and later
        /// rethrown.
        /// </summary>
        protected void node_Error(INode node, Exception ex)
        {
            lock (syncError)
            {
                readException = ex;
            }
        }

        /// <summary>
        /// Detaches and disposes both watchers under a lock on this instance. The null checks make
        /// repeated calls, including the finalizer's, harmless.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (emlFileSystemWatcher != null)
                {
                    emlFileSystemWatcher.Changed -= onFileSystemWatcher_Changed;
                    emlFileSystemWatcher.Dispose();
                    emlFileSystemWatcher = null;
                }
                if (mhtFileSystemWatcher != null)
                {
                    mhtFileSystemWatcher.Changed -= onFileSystemWatcher_Changed;
                    mhtFileSystemWatcher.Dispose();
                    mhtFileSystemWatcher = null;
                }
            }
            GC.SuppressFinalize(this);
        }

        ~ReportBase()
        {
            Dispose();
        }

        /// <summary>
        /// Serializable bundle of every report option. Clone makes a deep copy through a serializer
        /// round trip, so the copied lists and dictionaries are independent of the original.
        /// </summary>
        [Serializable]
        public class ReportSettings : ICloneable
        {
            public ReportTypes ReportType;
            
            public bool OpenReportOnFinish;
            public bool IncludeInvInfo = true;
            //Bookmarks
            public Including IncludeBookmarks;
            public bool BookmarksInsertThumbnails;
            public bool AddProperties;
            public bool BookmarksAllToExternal;

            public List<string> BookmarksPropertiesToAdd = new List<string>();
            
            //NEMX
            public Including IncludeNEMX;
            public bool MailIncludeGraphix;
            public bool MailExportMessagesToFolder;
            public ExportType ExportType;
            public List<string> MailPropertiesToAdd = new List<string>();
            
            //Chat
            public Including IncludeChat;
            public bool ChatIncludeHelloPicture;
            public List<string> ChatPropertiesToAdd = new List<string>();
            
            //File system
            public Including IncludeFS;
            public bool FSShowByTypes;
            public bool FSIncludeGraphix;
            public bool FSIncludeExifInfo;
            public bool FSIncludeAttr;
            public bool FSUseFilters;
            public List<DateTimeFilter> SearchFilters;

            public List<string> CommonFSPropertiesToAdd = new List<string>();
            
            /// <summary>
            /// Keyed by Int32, with a detection category as each value. ToString prints only the
            /// categories.
            /// </summary>
            public UtilsLib.Generic.SerializableDictionary<Int32, DetectCategoryType> FSFilesToAdd = 
                new UtilsLib.Generic.SerializableDictionary<Int32, DetectCategoryType>();
            public UtilsLib.Generic.SerializableDictionary<Int32, DetectCategoryType> FSFilesToExport = 
                new UtilsLib.Generic.SerializableDictionary<Int32, DetectCategoryType>();

            //NTFS catalog extended info
            public List<string> FSInfoPropertiesToAdd = new List<string>();
            //NTFS only
            public List<string> NTFSInfoPropertiesToAdd = new List<string>();
            public List<string> FATInfoPropertiesToAdd = new List<string>();
            public List<string> HFSInfoPropertiesToAdd = new List<string>();
            public List<string> EXTInfoPropertiesToAdd = new List<string>();
           
            //Other
            public Including IncludeOle;
            public bool OleGeneral;
            public Including IncludeArchive;
            public Including IncludeFileStorage;
            public Including IncludeDSCase;
            public Including IncludeIPhoneBackup;
            public Including IncludeSQLite;
            public Including IncludeIE;
            public bool IncludeIEPics;
            public List<string> IEPropertiesToAdd = new List<string>();
            public List<string> FirefoxPropertiesToAdd = new List<string>();
            public List<string> ChromePropertiesToAdd = new List<string>();
            
            //Registry
            public Including IncludeRegistry;
            public List<string> RegistryKeyPropertiesToAdd = new List<string>();
            public List<string> RegistryValuePropertiesToAdd = new List<string>();
            
            //Malware
            public List<string> MalwareScanPropertiesToAdd = new List<string>();
            
            //Case log
            public bool IncludeCaseLog;
            public bool ExportCaseLog;
            
            //Sorted Files Report
            public Including IncludeSortedFiles;
            public bool ExportSortedFiles;

            //VFS note
            public bool IncludeVfs = true;

            /// <summary>
            /// Builds a readable summary from localized format strings, one section per area,
            /// separated by CRLF and a tab. Each property-name list is appended as "a,b," directly
            /// after its section. Date filters are listed only when FSUseFilters is set and
            /// SearchFilters is non-null.
            /// </summary>
            public override string ToString()
            {
                StringBuilder rez = new StringBuilder();
                rez.Append(
				    String.Format(
				    Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.Common"),
				    IncludeInvInfo,
				    IncludeVfs,
				    IncludeCaseLog,
				    ExportCaseLog,
				    IncludeBookmarks,
				    BookmarksInsertThumbnails,
                    BookmarksAllToExternal
				    )
				    );
                
                foreach (string pName in BookmarksPropertiesToAdd)
                {
                    rez.Append(pName);
                    rez.Append(",");
                }
                
                rez.Append("\r\n\t");
                rez.Append(
				    String.Format(
				    Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.NEMX"),
				    IncludeNEMX,
				    MailIncludeGraphix,
				    MailExportMessagesToFolder,
				    ExportType
				    ));
                
                foreach (string pName in MailPropertiesToAdd)
                {
                    rez.Append(pName);
                    rez.Append(",");
                }
                
                rez.Append("\r\n\t");
                rez.Append(String.Format(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.Chat"),
				    IncludeChat,
				    ChatIncludeHelloPicture));
                
                foreach (string pName in ChatPropertiesToAdd)
                {
                    rez.Append(pName);
                    rez.Append(",");
                }

                rez.Append("\r\n\t");
                rez.Append(
				    String.Format(
				    Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.FS"),
				    IncludeFS,
				    FSShowByTypes,
				    FSIncludeGraphix,
				    FSIncludeAttr,
				    FSUseFilters));
                
                if (FSUseFilters && SearchFilters != null)
                {
                    foreach (DateTimeFilter filter in SearchFilters)
                    {
                        rez.Append("\r\n\t");
                        rez.Append(
					    String.Format(
					    Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.SearchFilters"),
					    filter.OperatorIDStr,
					    filter.TypeOfDateIDStr,
					    filter.FromStr,
					    filter.ToStr));
                    }
                }
                
                rez.Append("\r\n\t");
                rez.Append(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.FSAddedInfo"));
                foreach (string pName in CommonFSPropertiesToAdd)
                {
                    rez.Append(pName);
                    rez.Append(",");
                }
                
                rez.Append("\r\n\t");
                rez.Append(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.FSAddedType"));
                foreach(DetectCategoryType type in FSFilesToAdd.Values)
                {
               
                    // Boxing selects Append(object), so the enum's member name is appended rather
                    // than its numeric value.
                    object tmp = type;
                    rez.Append(tmp);
                    rez.Append(",");
                }

                rez.Append("\r\n\t");
                rez.Append(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.FSAddedTypeExport"));
                foreach (DetectCategoryType type in FSFilesToExport.Values)
                {
                    object tmp = type;
                    rez.Append(tmp);
                    rez.Append(",");
                }
                
                rez.Append("\r\n\t");
                rez.Append(
				    String.Format(
				    Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.Other"),
				    IncludeOle,
				    OleGeneral,
				    IncludeArchive,
				    IncludeDSCase,
				    IncludeIPhoneBackup,
				    IncludeIE,
				    IncludeSQLite,
				    IncludeFileStorage
				    ));
                
                foreach (string pName in IEPropertiesToAdd)
                {
                    rez.Append(pName);
                    rez.Append(",");
                }
                
                foreach (string pName in FirefoxPropertiesToAdd)
                {
                    rez.Append(pName);
                    rez.Append(",");
                }

                foreach (string pName in ChromePropertiesToAdd)
                {
                    rez.Append(pName);
                    rez.Append(",");
                }
                
                rez.Append("\r\n\t");
                rez.Append(String.Format(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.Internet"),
				    IncludeIEPics,
				    IncludeRegistry));

                foreach (string pName in  RegistryKeyPropertiesToAdd)
                {
                    rez.Append(pName);
                    rez.Append(",");
                }

                rez.Append("\r\n\t");
                rez.Append(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.RegistryProperties"));
                foreach (string pName in  RegistryValuePropertiesToAdd)
                {
                    rez.Append(pName);
                    rez.Append(",");
                }
                
                rez.Append("\r\n\t");
                rez.Append(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Parameters.OpenReport"));
                rez.Append(OpenReportOnFinish.ToString());

                rez.Append("\r\n\t");
                return rez.ToString();
            }

            /// <summary>
            /// DataContractSerializer handles [Serializable] types by copying their fields, so
            /// every field, list included, is reproduced. The result has the runtime type of this
            /// object and must be cast by the caller.
            /// </summary>
            public object Clone()
            {
                object clone = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    DataContractSerializer serializer = new DataContractSerializer(GetType());
                    serializer.WriteObject(ms, this);
                    ms.Position = 0;
                    clone = serializer.ReadObject(ms);
                }
                return clone;
            }
        }
    }
}
