/*
 * Runs a storage indexing job (the code's logs call it sorting) as an agent session. It collects
 * the chosen storage nodes, packs three things into one binary buffer: the folder hashes already
 * indexed per evidence, the source descriptions and the options. It then starts an IndexSession
 * with that buffer on a background thread. As the session reports back, ProcessProgress parses
 * records tagged with a SendMarker byte and writes folders, results, checkpoints and malware scan
 * data through the case provider. A task rebuilt from IndexTaskSerInfo first reopens its root
 * storages by URL navigation. On stop or finish, Competed hands the collected state to the model
 * and refreshes the affected nodes asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;
using P2CModel.Sessions;
using P2CModel.Tasks.Helpers;
using UtilsLib.Utills;
using P2CModel.NativeWrappers;
using P2CModel.PluginContexts;
using P2CTypes;


namespace P2CModel.Tasks.Storage
{
    /// <summary>
    /// Process indexing and sorting case storage
    /// </summary>
    public class IndexTask : SessionTask
    {
        /// <summary>
        /// These texts are looked up once, when the type is first used; strItemsIndexed is
        /// formatted with an item count, and the Processing, Calculating and Enumerating texts are
        /// formatted with a URL.
        /// </summary>
        static string strItemsIndexed = Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.ItemsIndexed");
        static string strPreparing = Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.Preparing");
        static string strIntersectionMessage = Model.Model.MainModel.ResourceManager.GetMessage("IndexingFailedCauseIntersectionWithRunningTask");
        static string strCouldNotRestart = Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.CouldNotRestart");
        static string strSourceEmpty = Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.SourceEmpty");
        static string strEnumeratingStorage = Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.EnumeratingStorage");
        static string strProcessingStorage = Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.ProcessingStorage");
        static string strCalculatingHashes = Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.CalculatingHashes");
        static string strIndexingCategory = Model.Model.MainModel.ResourceManager.GetHeader("Indexing");

        /// <summary>
        /// Indexing options
        /// </summary>
        [Serializable]
        public class IndexingOptions
        {
            /// <summary>
            /// Field initializers run before this constructor body, so the values set here win.
            /// IndexFreeSpaces, IndexDiskHash and UseImageAnalyzer therefore start as false even
            /// though their initializers say true.
            /// </summary>
            public IndexingOptions()
            {
                // Appends to the list that the SkipPluginsList field initializer has already
                // filled.
                SkipPluginsList.Add("storage_plugin");
                // Every key of FileTypes.SkippedInIndexTypes becomes a skipped type id, so the
                // session is told to skip these types by default.
                foreach (var type in FileTypes.SkippedInIndexTypes.Keys)
                    SkipSpecificTypeList.Add(type);
                IndexDeletedData = false;
                IndexDiskHash = false;
                IndexFileSlack = false;
                IndexFreeSpaces = false;
                DeepEnumerate = true;
                IndexUnknown = true;
                UseImageAnalyzer = false;
            }

            /// <summary>
            /// Calculate MD5 hash for all indexed files
            /// </summary>
            public bool CalcMD5 = true;
            /// <summary>
            /// Calculate SHA1 hash for all indexed files
            /// </summary>
            public bool CalcSha1 = true;
            /// <summary>
            /// Enable keyword index(use search terms provider)
            /// </summary>
            public bool KeywordIndexing = true;
            /// <summary>
            /// Index unknown files
            /// </summary>
            public bool IndexUnknown;
            /// <summary>
            /// Enable scan plugin for deleted resources
            /// </summary>
            public bool IndexDeletedData = false;
            /// <summary>
            /// Enable index free space(Unpartitioned space, unused space in partition, etc)
            /// </summary>
            public bool IndexFreeSpaces = true;
            /// <summary>
            /// Flag for indexing file "slack bytes"
            /// </summary>
            public bool IndexFileSlack;
            /// <summary>
            /// Calculate disk hash
            /// </summary>
            public bool IndexDiskHash = true;
            /// <summary>
            /// Write calculated folder item count
            /// </summary>
            public bool CountItemsInFolder;
            /// <summary>
            /// Write calculated folder sizes
            /// </summary>
            public bool CountFolderSizes;
            /// <summary>
            /// Enable deep enumeration(for example, virtual files and files in ZIP archive)
            /// </summary>
            public bool DeepEnumerate = true;
            /// <summary>
            /// Enable image analyzer
            /// </summary>
            public bool UseImageAnalyzer = true;
            /// <summary>
            /// Minimum sensitivity of image analyzer 
            /// </summary>
            public int EngineSensitivity = 75;
            /// <summary>
            /// Flag for exporting folder to case DB
            /// </summary>
            public bool DirectFlush;
            /// <summary>
            /// Enable file filter
            /// </summary>
            public bool UseFileFilter;
            /// <summary>
            /// File size filter minimum size in bytes
            /// </summary>
            public int MinFileSize;
            /// <summary>
            /// File size filter maximum size in bytes
            /// </summary>
            public int MaxFileSize = 2000000;
            /// <summary>
            /// Enable image filter
            /// </summary>
            public bool UseImageFilter;
            /// <summary>
            /// Image height filter minimum size in pixels
            /// </summary>
            public int MinImageH;
            /// <summary>
            /// Image height filter maximum size in pixels
            /// </summary>
            public int MaxImageH = 300000;
            /// <summary>
            /// Image width filter minimum size in pixels
            /// </summary>
            public int MinImageW;
            /// <summary>
            /// Image width filter maximum size in pixels
            /// </summary>
            public int MaxImageW = 300000;
            /// <summary>
            /// Skip indexing for OLE containers, if task type unknown
            /// </summary>
            public bool SkipUnknownOLE = true;
            /// <summary>
            /// OCR language
            /// </summary>
            public string LanguageOCR = "eng";
            /// <summary>
            /// Additional list of plugins, which need skip in sorting
            /// </summary>
            public List<string> SkipPluginsList = new List<string>
                {
                   "ntfs_plugin",
                   "fat_plugin",
                   "fatx_plugin",
                   "stfs_plugin",
                   "ext_plugin",
                   "hfs_plugin",
                   "registry_plugin",
                   "archive_plugin",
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
                   "maildir_plugin",
                   "emx_plugin",
                   "yahoo_import",
                   "icq_1999-2003a_import",
                   "icq03bImport",
                   "icq6Import",
                   "icq7Import",
                   "msnImport",
                   "miranda_import",
                   "skype_import",
                   "hello_import",
                   "trillian_import",
                   "xdbf_plugin",
                   "ie_cache_plugin",
                   "firefox_plugin",
                   "chrome_plugin",
                   "sqlite_plugin",
                   "storage_plugin",
                
                };
            /// <summary>
            /// Additional list with not searching types
            /// </summary>
            public List<int> SkipSpecificTypeList = new List<int>();
            /// <summary>
            /// Features to process
            /// </summary>
            public List<FeatureType> FeatureToProcess = new List<FeatureType>();
            /// <summary>
            /// Name for indexing task
            /// </summary>
            public string TaskName;
            /// <summary>
            /// Path to index folder
            /// </summary>
            public string IndexFolderPath;

            /// <summary>
            /// Get description string for indexing options
            /// </summary>
            /// <returns>description string for indexing options</returns>
            public override string ToString()
            {
                // Describes only a common header plus the IndexUnknown value. StartingThread
                // appends this text to its start log.
                StringBuilder sbRes = new StringBuilder();
                sbRes.Append(Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.Parameters.Common"));
                sbRes.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.Parameters.FileNemx"),IndexUnknown));
                return sbRes.ToString();
            }
            /// <summary>
            /// Write serialize options to binary stream
            /// </summary>
            /// <param name="writer">BinaryWriter instance</param>
            /// <returns>true</returns>
            public bool PackIndexOptions(BinaryWriter writer)
            {
                //
                // Stamp
                //
                writer.Write(true);
                // The order of these writes is the wire format the receiving side reads, so
                // adding, removing or reordering a field changes the protocol. The leading true
                // stamp tells the reader that options follow; StartingThread writes a lone false
                // instead when there are no options.
                writer.Write(CalcMD5);
                writer.Write(CalcSha1);
                writer.Write(KeywordIndexing);
                writer.Write(IndexUnknown);
                writer.Write(IndexDeletedData);
                writer.Write(IndexFreeSpaces);
                writer.Write(IndexFileSlack);
                writer.Write(IndexDiskHash);
                writer.Write(CountItemsInFolder);
                writer.Write(CountFolderSizes);
                writer.Write(DeepEnumerate);
                writer.Write(UseImageAnalyzer);
                // EngineSensitivity goes out as a 32-bit int in the middle of the bool flags.
                writer.Write(EngineSensitivity);
                writer.Write(UseFileFilter);
                writer.Write(UseImageFilter);
                // The file size pair comes first, then the width pair and then the height pair,
                // which is not the order the fields are declared in.
                writer.Write(MinFileSize);
                writer.Write(MaxFileSize);
                writer.Write(MinImageW);
                writer.Write(MaxImageW);
                writer.Write(MinImageH);
                writer.Write(MaxImageH);
                writer.Write(SkipUnknownOLE);
                writer.WriteWString(LanguageOCR);
                writer.Write(DirectFlush);
                // Both lists are count-prefixed: an int count, then each element, with plugin
                // names written by WriteWString and type ids as ints.
                writer.Write(SkipPluginsList.Count);
                foreach (var plugin in SkipPluginsList)
                    writer.WriteWString(plugin);
                writer.Write(SkipSpecificTypeList.Count);
                foreach (var type in SkipSpecificTypeList)
                    writer.Write(type);
                // The temp folder comes from the global config, not from the options, but it
                // travels in the same block.
                writer.WriteWString(Model.Model.MainModel.Config.TempFolder);
                //
                // Features;
                //
                writer.Write(FeatureToProcess.Count);
                // The features are sent as a count followed by the int value of each FeatureType.
                int featureValue;
                foreach (var feature in FeatureToProcess)
                {
                    featureValue = (int)feature;
                    writer.Write(featureValue);
                }
                // IndexFolderPath is the last field. The method returns true whatever it writes.
                writer.WriteWString(IndexFolderPath);
                return true;
            }
        }

        /// <summary>
        /// Serialization info for task
        /// </summary>
        [Serializable]
        public class IndexTaskSerInfo : TaskSerializationInfo
        {
            /// <summary>
            /// All indexed item count.
            /// </summary>
            public int Counter;
            /// <summary>
            /// Per-source record that is kept in the serialized task and also sent to the session
            /// in StartingThread's buffer.
            /// </summary>
            [Serializable]
            public class SourceInfo
            {
                /// <summary>
                /// Parameterless constructor, used when SourceInfo is rebuilt by deserialization.
                /// </summary>
                public SourceInfo()
                {
                }

                public SourceInfo(SourceItem sourceItem)
                {
                    int index = sourceItem.StorageNode.URL.LastIndexOf("/");
                    if (index == -1)
                        throw new ArgumentException("Wrong URL format");
                    ParentURL = sourceItem.StorageNode.URL.Substring(0, index);
                    ParentPath = sourceItem.StorageNode.Parent.Path;
                    EvidenceId = sourceItem.MountPointNode.Id;
                    index = Math.Min(sourceItem.StorageNode.URL.Length, sourceItem.RootStorageNode.URL.Length + 1);
                    PartialURL = sourceItem.StorageNode.URL.Substring(index);
                    RootStorageNumber = sourceItem.RootStorageNumber;
                    // A storage node without its own PluginId falls back to the plugin of its
                    // mount point.
                    if (sourceItem.StorageNode.PluginId == null)
                        PluginId = sourceItem.MountPointNode.PluginId;
                    else
                        PluginId = sourceItem.StorageNode.PluginId; 
                }

                /// <summary>
                /// StartingThread joins ParentURL and PartialURL with "/" in its start log.
                /// </summary>
                public string ParentURL;
                public string ParentPath;
                /// <summary>
                /// Taken from the mount point node's Id; StartingThread uses it to group the folder
                /// hashes it sends.
                /// </summary>
                public int EvidenceId;
                public string PartialURL;
                /// <summary>
                /// Index into RootNodesURLs. RestoreRootNodes renumbers it when a root storage
                /// cannot be reopened.
                /// </summary>
                public int RootStorageNumber;

                public string PluginId;
            }
            /// <summary>
            /// URL of the node the task was created on. The restore constructor uses it as the task
            /// URL and Source.
            /// </summary>
            public string BaseNodeURL;
            /// <summary>
            /// Indexing options.
            /// </summary>
            public IndexingOptions IndexingOptions;

            /// <summary>
            /// URLs of root storage nodes
            /// </summary>
            public List<string> RootNodesURLs = new List<string>();
            /// <summary>
            /// Holds one entry per source; every RootStorageNumber must be a valid index into
            /// RootNodesURLs.
            /// </summary>
            public List<SourceInfo> SourceInfos = new List<SourceInfo>();
        }

        /// <summary>
        /// Class for creating IndexTask object
        /// </summary>
        public class IndexTaskCreator : ITaskCreator
        {
            /// <summary>
            /// Rebuilds a task from the serialized text in taskData.Value. The new task has no
            /// baseNode, so StartingThread takes the restore path through RestoreRootNodes.
            /// </summary>
            public ITask Create(Task taskData)
            {
                IndexTaskSerInfo info3 = Serializer<IndexTaskSerInfo>.Deserialize(taskData.Value);
                var task = new IndexTask(info3);
                return task;
            }
        }

        /// <summary>
        /// Base node URL, used by CheckIntersection and by the pool's intersection check.
        /// </summary>
        string url;
        /// <summary>
        /// Null for restored tasks. StartingThread uses this to choose between building new
        /// serialization info and restoring it.
        /// </summary>
        INode baseNode;
        /// <summary>
        /// Filled through Sources before Start. StartingThread rejects an empty list for a new
        /// task.
        /// </summary>
        List<StorageNode> sources = new List<StorageNode>();
        /// <summary>
        /// Counts every resource record passed to the provider; it is saved as Counter and shown in
        /// progress texts.
        /// </summary>
        int counter;
        /// <summary>
        /// Folder id given to incoming resource records. A value of 0 means unknown, and the next
        /// record then looks it up with GetIndexFolderId.
        /// </summary>
        int currentFolderId = 0;
        /// <summary>
        /// Read from the provider just before the session starts, and passed to
        /// IndexSessionFinished in Competed.
        /// </summary>
        int lastMD5Id = 0;
        string currentURL;
        IDataProvider provider;
        IndexTaskSerInfo indexTaskSerInfo;
        /// <summary>
        /// Starts signalled. RestoreRootNodes resets it for each URL; the navigation callback,
        /// Stop, Dispose or OnStopped sets it again to release the waiting thread.
        /// </summary>
        ManualResetEvent waitRootStorageNavigate = new ManualResetEvent(true);
        IConfig config = Model.Model.MainModel.Config;
        /// <summary>
        /// Maps a folder URL to its id from smEnumerationStarted until its smIndexCheckpoint.
        /// smEnumerationContinue uses it to return to a folder whose enumeration was interrupted.
        /// </summary>
        Dictionary<string, int> folderIdMap = new Dictionary<string, int>();
        /// <summary>
        /// Written by navigator_NavigationComplete before it sets waitRootStorageNavigate, and read
        /// by RestoreRootNodes after the wait.
        /// </summary>
        INode navigationResult;
        /// <summary>
        /// Thread that runs StartingThread. Start checks it so that two start attempts do not
        /// overlap, and Stop, Dispose and OnStopped abort it.
        /// </summary>
        Thread threadStarting;
        /// <summary>
        /// First TextWriterTraceListener found, or null. Full-logging lines are written only when
        /// it is set.
        /// </summary>
        TraceListener logIndexing;

        IndexingOptions indexingOptions;

        /// <summary>
        /// Bitwise OR of every entry in FeatureToProcess, passed along with each folder added to
        /// the provider.
        /// </summary>
        FeatureType featuresForTask = 0;

        /// <summary>
        /// Indexing progress markers
        /// </summary>
        public enum ProgressMarker
        {
            /// <summary>
            /// Simple indexing progress marker
            /// </summary>
            pmNormal = 0,
            /// <summary>
            /// Search deleted files progress marker
            /// </summary>
            pmSearchDeleted = 1,
            /// <summary>
            /// Recover structure file progress marker
            /// </summary>
            pmRecoverStructure = 2,
            /// <summary>
            /// Build trash bin progress marker
            /// </summary>
            pmBuildingTrash = 3,
            /// <summary>
            /// Scan unallocated space for data progress marker
            /// </summary>
            pmSearchUnallocated = 4
        };

        /// <summary>
        /// Format texts for smAdditionalProgress, applied with the current URL and a percentage.
        /// </summary>
        static Dictionary<ProgressMarker, string> progressMarkerStrMap;

        /// <summary>
        /// Every ProgressMarker value gets an entry, so only a marker byte outside the enum fails
        /// the lookup in ProcessProgress.
        /// </summary>
        static IndexTask()
        {
            // progress markers
            progressMarkerStrMap = new Dictionary<ProgressMarker, string>();
            progressMarkerStrMap.Add(ProgressMarker.pmNormal, Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.pmNormal"));
            progressMarkerStrMap.Add(ProgressMarker.pmBuildingTrash, Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.pmBuildingTrash"));
            progressMarkerStrMap.Add(ProgressMarker.pmRecoverStructure, Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.pmRecoverStructure"));
            progressMarkerStrMap.Add(ProgressMarker.pmSearchDeleted, Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.pmSearchDeleted"));
            progressMarkerStrMap.Add(ProgressMarker.pmSearchUnallocated, Model.Model.MainModel.ResourceManager.GetMessage("IndexTask.pmSearchUnallocated"));
        }

        #region Content format

        /// <summary>
        /// First byte of every record in the session's progress data; it decides how
        /// ProcessProgress reads the rest of the record.
        /// </summary>
        public enum SendMarker : byte
        {
            smIndexResouceData = 0,
            smEnumerationStarted = 1,
            smIndexCheckpoint = 2,
            smProgressURL = 3,
            smCalculatingHashes = 4,
            smEnumerationContinue = 5,
            smStartedNewRootStorage = 6,
            smAdditionalProgress = 7,
            smVirtualMount = 8,
        }

        #endregion

        /// <summary>
        /// Create indexing task on node
        /// </summary>
        /// <param name="node">Node instance</param>
        /// <param name="indexingOptions">Indexing options</param>
        public IndexTask(INode node, IndexingOptions indexingOptions) 
            : base(Model.Model.MainModel.Config.EnableTaskQueue)
        {
            // Builds a new task for a node. The sources are added later through Sources, before
            // Start.
            url = node.URL;
            taskInfo.Name = indexingOptions.TaskName;
            taskInfo.Source = node.URL;
            baseNode = node;
            this.indexingOptions = indexingOptions;

            // Folds the feature list into one flag value, e.g. two entries A and B give A|B.
            foreach (var fType in this.indexingOptions.FeatureToProcess)
                featuresForTask |= fType;

            // The state is set under syncTask, the lock that the base class state handling also
            // uses.
            lock (syncTask)
                taskState = TaskState.tsReady;
            // If the base node is disposed before the task starts, baseNode_Disposed removes the
            // task from the pool.
            baseNode.Disposed += baseNode_Disposed;
            InitLogTrace();
            // Starts the 10-second throttle window used by OnUpdate.
            lastIndexUpdateTime = DateTime.Now;
        }

        /// <summary>
        /// Each iteration overwrites logIndexing, so it ends as the first TextWriterTraceListener,
        /// or null when there is none.
        /// </summary>
        void InitLogTrace()
        {
            foreach (TraceListener traceListener in Trace.Listeners)
            {
                logIndexing = traceListener as TextWriterTraceListener;
                if (logIndexing != null)
                    break;
            }
        }

        /// <summary>
        /// Restore task from serialized info
        /// </summary>
        /// <param name="indexTaskSerInfo">Serialization info</param>
        public IndexTask(IndexTaskSerInfo indexTaskSerInfo) 
            : base(indexTaskSerInfo, Model.Model.MainModel.Config.EnableTaskQueue)
        {
            // A restored task without a saved name falls back to a localized header.
            taskInfo.Name = indexTaskSerInfo.IndexingOptions.TaskName;
            if (String.IsNullOrEmpty(taskInfo.Name))
            {
                taskInfo.Name = Model.Model.MainModel.ResourceManager.GetHeader("ContentAnalysisTask.ContentAnalysis");
            }
            taskInfo.Source = indexTaskSerInfo.BaseNodeURL;
            url = indexTaskSerInfo.BaseNodeURL;
            this.indexTaskSerInfo = indexTaskSerInfo;
            // The base class state is restored under the same lock that guards taskState.
            lock (syncTask)
                DeserializeState(indexTaskSerInfo);
            counter = indexTaskSerInfo.Counter;
            indexingOptions = indexTaskSerInfo.IndexingOptions;
            
            foreach (var fType in this.indexingOptions.FeatureToProcess)
                featuresForTask |= fType;
            InitLogTrace();
            lastIndexUpdateTime = DateTime.Now;
            // The restored count shows at once, before any new progress arrives.
            taskInfo.Progress = String.Format(strItemsIndexed, UtilsLib.Utills.NumberWithSeparator.Convert(counter));
        }

        /// <summary>
        /// Processing binary data(sorting information) to provider interface 
        /// </summary>
        /// <param name="data">Binary progress data</param>
        protected override void ProcessProgress(byte[] data)
        {
            #region Parse progress binary data
            // Handles one batch of session output. The provider is fetched again on every call
            // under interlocked case access; when no case or provider exists, TaskStoppedException
            // ends the batch without an error.
            try
            {
                Model.Model.MainModel.ActiveCaseInterlockedAccess(_case =>
                {
                    if (_case == null || _case.Provider == null)
                        throw new TaskStoppedException();
                    provider = _case.Provider;
                });

                // With ASCII encoding PeekChar looks at a single byte, so the loop runs until the
                // buffer is used up. Records follow each other with no separators.
                using (MemoryStream ms = new MemoryStream(data))
                using (var reader = new BinaryReader(ms, Encoding.ASCII))
                {
                    SendMarker marker;
                    while (reader.PeekChar() != -1)
                    {
                        marker = (SendMarker)reader.ReadByte();
                        switch (marker)
                        {
                            // Layout: an int record count, then the records. A parse failure in
                            // any record aborts the whole batch before anything from it reaches
                            // the provider.
                            case SendMarker.smIndexResouceData:
                                var resourceList = new List<IndexResultData>();
                                int resCount = reader.ReadInt32();
                                for (int i = 0; i < resCount; i++)
                                {
                                    #region Parse resource data section

                                    // Field order per record: Name, StorageType, URL and Path
                                    // strings, Size, three FILETIME values, attributes, a types
                                    // block, MD5, SHA1, thumbnail, a valid-extension byte,
                                    // features, and the malware block when flagged.
                                    var result = new IndexResultData();
                                    result.Name = reader.ReadWString();
                                    result.StorageType = reader.ReadWString();
                                    result.URL = reader.ReadWString();
                                    result.Path = reader.ReadWString();
                                    result.Size = reader.ReadInt64();
                                    // URLName is the text after the last "/", e.g.
                                    // ".../dir/file.txt" gives "file.txt". A URL with no "/"
                                    // throws, which stops the task if it is still running.
                                    int indexURLName = result.URL.LastIndexOf("/");
                                    if (indexURLName == -1)
                                        throw new Exception("Not valid URL " + result.URL);
                                    result.URLName = result.URL.Substring(indexURLName + 1);
                                    // The times are Windows FILETIME ticks. Zero or negative
                                    // leaves the default, and an out-of-range value is logged
                                    // while the rest of the record is still read.
                                    long creationTime = reader.ReadInt64();
                                    long lastAccessTime = reader.ReadInt64();
                                    long lastModificationTime = reader.ReadInt64();
                                    try
                                    {
                                        if (creationTime > 0)
                                            result.CreationTime = DateTime.FromFileTimeUtc(creationTime);
                                        if (lastAccessTime > 0)
                                            result.LastAccessTime = DateTime.FromFileTimeUtc(lastAccessTime);
                                        if (lastModificationTime > 0)
                                            result.LastModificationTime = DateTime.FromFileTimeUtc(lastModificationTime);
                                    }
                                    catch (Exception ex)
                                    {
                                       Trace.WriteLine(new Exception(String.Format("Sorting result \"{0}\" has wrong DateTime value", result.URL), ex),strIndexingCategory);
                                    }
                                    result.FileAttributes = reader.ReadInt32();
                                    if (currentFolderId == 0)
                                    {
                                        string url = result.URL.Substring(0, indexURLName);
                                        const string suffix = "/*VFM";
                                        int indexSuffix = url.LastIndexOf(suffix);
                                        // The suffix is removed only when it ends the URL, not
                                        // when it appears in the middle.
                                        if (indexSuffix >= 0 &&
                                            indexSuffix == url.Length - suffix.Length)
                                        {
                                            url = url.Remove(indexSuffix);
                                        }
                                        currentFolderId = provider.GetIndexFolderId(url);
                                    }
                                    result.FolderId = currentFolderId;
                                    // Length-prefixed block, kept raw in TypesToAdd and also
                                    // parsed: an int entry count, and for each entry a type id
                                    // followed by a length-prefixed data block that is skipped
                                    // byte by byte.
                                    int sizeToAdd = reader.ReadInt32();
                                    if (sizeToAdd > 0)
                                    {
                                        result.TypesToAdd = reader.ReadBytes(sizeToAdd);
                                        using (MemoryStream msTemp = new MemoryStream(result.TypesToAdd))
                                        using (var subreader = new BinaryReader(msTemp))
                                        {
                                            int sizeToEnum = subreader.ReadInt32();
                                            for (int j = 0; j < sizeToEnum; j++)
                                            {
                                                result.Types.Add(subreader.ReadInt32());
                                                int sizeOfDataBlock = subreader.ReadInt32();
                                                for (int k = 0; k < sizeOfDataBlock; k++)
                                                    subreader.ReadByte();
                                            }
                                        }
                                    }
                                    // Length-prefixed hash. A 16-byte value becomes 32 uppercase
                                    // hex characters and a length of 0 gives an empty string; any
                                    // other length is logged and MD5 is left unset.
                                    int md5Size = reader.ReadInt32();
                                    byte[] md5 = new byte[md5Size];
                                    reader.Read(md5, 0, md5Size);
                                    if (md5Size == 0)
                                        result.MD5 = "";
                                    else if (md5Size == 16)
                                    {
                                        var sb = new StringBuilder();
                                        foreach (var item in md5)
                                            sb.Append(item.ToString("x2").ToUpper());
                                        result.MD5 = sb.ToString();
                                    }
                                    else 
                                    {
                                        Trace.WriteLine("Sorting : Wrong md5 size - " + md5Size,Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
                                    }
                                    // A length of 20 becomes 40 uppercase hex characters and 0
                                    // gives an empty string; any other length is only logged.
                                    int sha1Size = reader.ReadInt32();
                                    if (sha1Size == 0)
                                        result.SHA1 = "";
                                    else if (sha1Size == 20)
                                    {
                                        byte[] sha1 = new byte[sha1Size];
                                        reader.Read(sha1, 0, sha1Size);
                                        var sb = new StringBuilder();
                                        foreach (var item in sha1)
                                            sb.Append(item.ToString("x2").ToUpper());
                                        result.SHA1 = sb.ToString();
                                    }
                                    else
                                    {
                                        Trace.WriteLine("Sorting : Wrong sha1 size - " + sha1Size, Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
                                    }
                                    // Length-prefixed thumbnail bytes; a short read throws, which
                                    // ends the batch.
                                    int thumbnailSize = reader.ReadInt32();
                                    if (thumbnailSize > 0)
                                    {
                                        result.Thumbnail = new byte[thumbnailSize];
                                        if (reader.Read(result.Thumbnail, 0, thumbnailSize) != thumbnailSize)
                                            throw new Exception("Wrong buffer for thumbnails");
                                    }
                                    // Any nonzero byte counts as a valid extension.
                                    result.ValidExtension = reader.ReadByte() != 0;
                                    //
                                    // Features
                                    //
                                    result.Features = (FeatureType)reader.ReadInt32();
                                    // The malware block is present only when this record's own
                                    // features include feVirusTotal: a suspicious value, then a
                                    // count-prefixed list of ints.
                                    if (result.Features.HasFlag(FeatureType.feVirusTotal))
                                    {
                                        result.MalwareSuspicious = reader.ReadInt32();
                                        var length = reader.ReadInt32();
                                        for(int j = 0; j < length; j++)
                                        {
                                            var startIndex = reader.ReadInt32();
                                            result.MalwareScanResults.Add(startIndex);
                                        }
                                    }
                                    resourceList.Add(result);
                                    #endregion
                                }
                                // An empty batch skips the provider. If the case is gone or
                                // closing, the method returns and the rest of the buffer is left
                                // unread.
                                if (resourceList.Count > 0)
                                {
                                   
                                    Case _case = null;
                                    Model.Model.MainModel.GetActiveCase(out _case);
                                    if (_case == null || _case.IsClosing)
                                        return;
                                    #region Provide(EMF)
                                    // Every record adds 1 to counter whatever its flags. Scan
                                    // results are stored only when there are some, and index
                                    // results only for records flagged feIndex.
                                    foreach (var resourceData in resourceList)
                                    {
                                        if (resourceData.Features.HasFlag(FeatureType.feVirusTotal) && resourceData.MalwareScanResults.Count != 0)
                                        {
                                            provider.AddMalwareScanResults(resourceData);
                                        }
                                        if (resourceData.Features.HasFlag(FeatureType.feIndex))
                                        {
                                             provider.AddIndexResult(resourceData);
                                        }
                                        counter++;
                                    }
                                    // Set after the first non-empty batch, so
                                    // NeedCheckCaseHasIndexedFiles is called once per task
                                    // instance here.
                                    if (!firstMd5Added)
                                    {
                                        Model.Model.MainModel.NeedCheckCaseHasIndexedFiles();
                                        firstMd5Added = true;
                                    }
                                    #endregion
                                    // Progress is rewritten only while running, so the final text
                                    // set by OnStopped, OnFinished or OnError is kept.
                                    if (IsRunning)
                                        taskInfo.Progress = String.Format(strItemsIndexed, UtilsLib.Utills.NumberWithSeparator.Convert(counter));
                                }
                                break;
                            case SendMarker.smEnumerationStarted:
                            case SendMarker.smIndexCheckpoint:
                            case SendMarker.smProgressURL:
                            case SendMarker.smCalculatingHashes:
                            case SendMarker.smEnumerationContinue:
                                #region Provide(EMF)
                                // These five markers share a prefix of URL, name and an int count;
                                // only smIndexCheckpoint reads more after it.
                                string URL = reader.ReadWString();
                                string name = reader.ReadWString();
                                int atypicalFilesCount = reader.ReadInt32();
                                switch (marker)
                                {
                                    case SendMarker.smProgressURL:
                                        if (IsRunning)
                                            taskInfo.Progress = String.Format(strProcessingStorage, URL);
                                        break;
                                    case SendMarker.smCalculatingHashes:
                                        if (IsRunning)
                                            taskInfo.Progress = String.Format(strCalculatingHashes, URL);
                                        break;
                                    case SendMarker.smEnumerationStarted:
                                        {
                                            // Starting a folder makes it current for the records
                                            // that follow and remembers its id. A repeated URL
                                            // makes Dictionary.Add throw; that is logged while
                                            // running, and otherwise CheckNeedException throws
                                            // TaskStoppedException, which ends the batch quietly.
                                            currentURL = URL;
                                            var folderData = new IndexFolder();
                                            folderData.URL = URL;
                                            folderData.Name = name;
                                            currentFolderId = provider.AddIndexFolder(atypicalFilesCount, folderData,featuresForTask);
                                            try
                                            {
                                                folderIdMap.Add(URL, currentFolderId);
                                            }
                                            catch (Exception ex)
                                            {
                                                if (CheckNeedException())
                                                    Trace.WriteLine(ex, Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
                                            }
                                            if (IsRunning)
                                                taskInfo.Progress = String.Format(strEnumeratingStorage, URL);
                                            // With full logging on, folder starts and ends are
                                            // logged together with the process memory, to follow
                                            // memory use per folder.
                                            if (config.LogOptions.EnableFullLogging && logIndexing != null)
                                                logIndexing.WriteLine(String.Format("Started \"{0}\" memory {1:#,#}", name, RefCounterChecker.GetProcessMemory()),strIndexingCategory);
                                        }
                                        break;
                                    case SendMarker.smEnumerationContinue:
                                        try
                                        {
                                            currentURL = URL;
                                            // When the URL is found, currentFolderId is set to
                                            // the remembered folder id. When it is missing, it is
                                            // zero, and the next record resolves its folder
                                            // through GetIndexFolderId.
                                            if (!folderIdMap.TryGetValue(URL, out currentFolderId))
                                                currentFolderId = 0;
                                        }
                                        catch (Exception ex)
                                        {
                                            if (CheckNeedException())
                                                Trace.WriteLine(ex, Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
                                        }
                                        break;
                                    case SendMarker.smIndexCheckpoint:
                                        try
                                        {
                                            // Each feature int is recorded as its own checkpoint
                                            // and also ORed into checkpointFeature. FolderData
                                            // then reads its own fields straight from this reader,
                                            // so its layout must match the sender.
                                            int typesCount = reader.ReadInt32();
                                            var checkpointFeature = (FeatureType)0;
                                            for (int i = 0; i < typesCount; i++)
                                            {
                                                var feature = (FeatureType)reader.ReadInt32();
                                                checkpointFeature |= feature;
                                                provider.AddIndexCheckpoint(URL, feature);
                                            }
                                            var folderData = new IndexFolder();
                                            folderData.URL = URL;
                                            folderData.Name = name;
                                            folderData.folderData = new dorlafen.Interfaces.CaseDB.FolderData(reader);
                                            provider.UpdateFolderData(URL, folderData);
                                            provider.UpdateFeaturesByURL(URL, checkpointFeature);
                                            // A checkpointed folder is finished, so
                                            // smEnumerationContinue can no longer return to it.
                                            folderIdMap.Remove(URL);
                                        }
                                        catch (Exception ex)
                                        {
                                            if (CheckNeedException())
                                                Trace.WriteLine(new Exception("Failed to add sorting checkpoint : " + URL, ex), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
                                        }
                                        if (config.LogOptions.EnableFullLogging && logIndexing != null)
                                            logIndexing.WriteLine(String.Format("End \"{0}\" memory {1:#,#}", name, RefCounterChecker.GetProcessMemory()),strIndexingCategory);
                                        break;
                                }
                                #endregion
                                break;
                            case SendMarker.smStartedNewRootStorage:
                                // After a new root storage, the next resource record resolves its
                                // folder again through GetIndexFolderId.
                                currentFolderId = 0;    // reset
                                break;
                            case SendMarker.smAdditionalProgress:
                                // Layout: a marker byte, work done and work total as 64-bit
                                // values. For example 250 of 1000 gives (int)(250*100.0/1000) = 25
                                // percent. A total of 0 skips the update and avoids dividing by
                                // zero.
                                byte curProgressMarker = reader.ReadByte();
                                long workDone = reader.ReadInt64();
                                long workEnd = reader.ReadInt64();
                                try
                                {
                                    ProgressMarker pm = (ProgressMarker)curProgressMarker;
                                    if (workEnd > 0)
                                    {
                                        var progressNum = (int)(workDone * 100.0 / workEnd);

                                        if (IsRunning)
                                            taskInfo.Progress = String.Format(progressMarkerStrMap[pm], currentURL, progressNum);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A byte with no map entry throws KeyNotFoundException and is
                                    // only logged, so parsing goes on.
                                    Trace.WriteLine(new Exception("Invalid progress marker " + curProgressMarker, ex), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
                                }
                                break;
                            case SendMarker.smVirtualMount:
                                {
                                    // Layout: a signature string, a second string that is read and
                                    // discarded, the owner id, then a count-prefixed list of path
                                    // strings.
                                    var signature = reader.ReadWString();
                                    reader.ReadWString();
                                    var owner = reader.ReadInt32();
                                    var sz1 = reader.ReadInt32();
                                    var paths = new List<string>();
                                    for (int n = 0; n < sz1; ++n)
                                    {
                                        paths.Add(reader.ReadWString());
                                    }
                                    // find element
                                    foreach (var item in mapMountPointNodes)
                                    {
                                        var node = item.Value;
                                        if (node.Id == owner)
                                        {
                                            var xdata = node.EvidenceContextData.GetContextData(signature);
                                            xdata.AddVirtualFolder(paths);
                                            Case _case = null;
                                            Model.Model.MainModel.GetActiveCase(out _case);
                                            if (_case != null)
                                            {
                                                // The case info is written back only when AddPair
                                                // returns true.
                                                var one = _case.Info.VfsDetected.AddPair(signature, paths);
                                                if (one)
                                                {
                                                    _case.Provider.UpdateCaseInfo(_case.Info);
                                                }
                                            }
                                            break;
                                        }
                                    }
                                }
                                break;

                            default:
                                // An unknown marker means the rest of the buffer cannot be read,
                                // so the buffer is dumped to the debug log and the batch aborts.
                                Trace.WriteLine("Invalid marker. Stream position = " + ms.Position, "Debug");
                                Trace.WriteLine("Buffer dump: ", "Debug");
                                Trace.WriteLine(Utils.DumpFormatter.Dump(ms.GetBuffer(), 16), "Debug");
                                throw new Exception("Binary parse error - invalid marker = " + marker);
                        }
                    }
                }
            }
            catch (TaskStoppedException){}
            catch (Exception ex)
            {
                // Parse and provider errors stop the task asynchronously, but only while it is
                // still running; errors after a stop are dropped.
                if (CheckNeedException(false))
                    AsyncStopOnException(ex);
            }
            #endregion
        }

        /// <summary>
        /// Shorthand for the throwing variant, used in the per-folder catch blocks.
        /// </summary>
        private bool CheckNeedException()
        {
            return CheckNeedException(true);
        }

        /// <summary>
        /// Returns true while running. Otherwise it throws TaskStoppedException when needThrow is
        /// set, so the whole batch unwinds, or returns false.
        /// </summary>
        private bool CheckNeedException(bool needThrow)
        {
            if (!IsRunning)
            {
                if (needThrow)
                    throw new TaskStoppedException();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Signal exception that ProcessProgress catches and swallows, ending the current batch
        /// without an error.
        /// </summary>
        public class TaskStoppedException : Exception
        {
        }

        public override bool IsAgentTask
        {
            get { return true; }
        }

        public override string IconName
        {
            get { return "indexing"; }
        }

        public override bool IsSerializable
        {
            get { return true; }
        }

        public override string TaskSerializationInfo
        {
            get
            {
                // indexTaskSerInfo is null until BuildIndexTaskSerInfo or the restore constructor
                // sets it, so a new task that was never started serializes to null. Info, counter
                // and options are copied in first.
                lock (syncTask)
                {
                    if (indexTaskSerInfo == null)
                        return null;
                    indexTaskSerInfo.Info = Info;
                    indexTaskSerInfo.Counter = counter;
                    indexTaskSerInfo.IndexingOptions = indexingOptions;
                    return Serializer<IndexTaskSerInfo>.Serialize(indexTaskSerInfo);
                }
            }
        }

        /// <summary>
        /// Start binary data recieve(session creation)
        /// </summary>
        public override void Start()
        {
            // Does nothing while a session exists or a starting thread is still alive. The slow
            // preparation runs on its own thread, so the caller returns right away.
            try
            {
                lock (sync)
                {
                    if (session == null)
                    {
                        if (threadStarting!= null && threadStarting.IsAlive)
                            return;
                        taskInfo.Progress = strPreparing;
                        // The queued state is published before the thread starts and again just
                        // before the session starts.
                        OnUpdate(TaskState.tsQueuedToRun);
                        threadStarting = new Thread(StartingThread);
                        threadStarting.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                OnException(ex);
            }
        }

        /// <summary>
        /// Prepares and starts the session. Any exception other than an abort goes to OnException.
        /// </summary>
        void StartingThread()
        {
            try
            {
                Case _case = null;
                Model.Model.MainModel.GetActiveCaseThrow(out _case);

                if (session == null)
                {
                    provider = _case.Provider; 
                    List<StorageNode> rootNodes = null;
                    // A new task builds its serialization info from Sources; a restored task
                    // reopens its saved root storages instead.
                    if (baseNode != null)
                    {
                        // check sources 
                        if (sources.Count == 0)
                            throw new Exception(strSourceEmpty);

                        rootNodes = BuildIndexTaskSerInfo();
                    }
                    else
                    {
                        if (indexTaskSerInfo == null)
                            throw new Exception("No serialized data to restore");
                        rootNodes = RestoreRootNodes();
                    }

                    if (rootNodes.Count == 0)
                        throw new Exception("No root storages created");

                    //
                    // Form filesystemtypelist
                    //
                    if (indexTaskSerInfo.SourceInfos.Count == 0)
                        throw new Exception("No sources to start sorting");
                    // Used as a set of distinct evidence ids, e.g. three sources on evidences 5, 5
                    // and 7 give {5, 7}.
                    var typeIds = new Dictionary<int, int>();
                    foreach (var si in indexTaskSerInfo.SourceInfos)
                        typeIds[si.EvidenceId] = 0;

                    //
                    // Form hashes to send
                    //
                    using (var buff = new MemoryStream())
                    using (var w = new BinaryWriter(buff))
                    {
                        // Buffer layout: the evidence count, and for each evidence its id and its
                        // count of indexed folders. Each folder follows as a lowercased key
                        // written by WriteString, then a count and that many values. Source
                        // records and options come after these.
                        w.Write(typeIds.Count);
                        foreach (var eid in typeIds.Keys)
                        {
                            w.Write(eid);
                            var folders = provider.SelectIndexedFoldersHashes(eid);
                            w.Write(folders.Count);
                            foreach (var item in folders)
                            {
                                w.WriteString(item.Key.ToLower());
                                w.Write(item.Value.Count);
                                foreach (var item2 in item.Value)
                                {
                                    w.Write(item2);
                                }
                            }
                        }
                        //
                        // Indexing sources and params
                        //
                        var sb = new StringBuilder();
                        sb.Append("Starting sorting task for source(s):");
                        // Source fields are written in the order the SourceInfo fields are
                        // declared, with strings written by WriteWString.
                        w.Write(indexTaskSerInfo.SourceInfos.Count);
                        foreach (var item in indexTaskSerInfo.SourceInfos)
                        {
                            w.WriteWString(item.ParentURL);
                            w.WriteWString(item.ParentPath);
                            w.Write(item.EvidenceId);
                            w.WriteWString(item.PartialURL);
                            w.Write(item.RootStorageNumber);
                            w.WriteWString(item.PluginId);
                            sb.Append("\r\n\t    ");
                            sb.Append(item.ParentURL);
                            sb.Append("/");
                            sb.Append(item.PartialURL);
                        }
                        // Without options a single false is written, the counterpart of
                        // PackIndexOptions' true stamp.
                        if (indexingOptions != null)
                        {
                            indexingOptions.PackIndexOptions(w);
                            sb.Append("\r\n\t");
                            sb.Append(indexingOptions.ToString().Replace("\t","\t    "));
                        }
                        else
                            w.Write(false);
                        // set again. Because we need to determine the maximum.
                        lastMD5Id = provider.LastIndexMD5Id();
                        // Refuses to start when the pool reports an overlap between this task's
                        // URL and another task.
                        if (Model.Model.MainModel.TaskPool.CheckIndexingIntersection(url,this))
                            throw new Exception(strIntersectionMessage);
                        // From here on, disposing a root storage removes the task from the pool
                        // unless its mount point is reloading.
                        foreach (var node in rootNodes)
                            ((StorageNode)node).Disposed += rootNode_Disposed;
                        // Mount points are registered by name so that smVirtualMount records can
                        // find them by Id; sources that share a mount point name overwrite the
                        // same entry.
                        if (Sources.Count > 0)
                        {
                            // register all nodes
                            foreach (var item in Sources)
                            {
                                var dnode = item as StorageNode;
                                if (dnode != null)
                                {
                                    mapMountPointNodes[dnode.MountPointNode.Name] = dnode.MountPointNode;
                                }
                            }
                        }
                        // All root storages share the connection of the first one.
                        var session = new IndexSession(rootNodes[0].Connection);
                        session.SessionObserver.AsyncMod = false;
                        
                        HookToSession(session);

                        taskInfo.Progress = "";
                        OnUpdate(TaskState.tsQueuedToRun);
                        // The session receives the root nodes, the case index folder path and the
                        // packed buffer.
                        session.Start(rootNodes, _case.GetIndexFolderPath(), buff.GetBuffer());
                        // The start log is written only after session.Start has returned.
                        Trace.WriteLine(sb.Replace("\t","    ").ToString(),strIndexingCategory);
                    }
                }
            }
            catch (ThreadAbortException){}
            catch (Exception ex)
            {
                // The abort from Stop, Dispose or OnStopped is swallowed; other failures go to
                // OnException.
                OnException(ex);
            }
        }

        /// <summary>
        /// Without a session the task never got started, so resuming means starting it.
        /// </summary>
        public override void Resume()
        {
            if (session == null)
            {
                Start();
                return;
            }
            base.Resume();
        }

        public override void Dispose()
        {
            // Aborts a start in progress and sets the event, so a thread waiting in
            // RestoreRootNodes is not left blocked.
            if (threadStarting != null && threadStarting.IsAlive)
            {
                threadStarting.Abort();
                waitRootStorageNavigate.Set();
            }
            base.Dispose();
        }

        public override void Stop()
        {
            // Same abort and release as Dispose, before the base stop.
            if (threadStarting != null && threadStarting.IsAlive)
            {
                threadStarting.Abort();
                waitRootStorageNavigate.Set();
            }
            base.Stop();
        }

        /// <summary>
        /// Called on task error
        /// </summary>
        /// <param name="message">Error message</param>
        protected override void OnError(string message)
        {
            // The progress text is reset to the item count before it is logged, so the error log
            // line carries the final count.
            taskInfo.Progress = String.Format(strItemsIndexed, UtilsLib.Utills.NumberWithSeparator.Convert(counter));
            Trace.WriteLine(string.Format("{0} task finished with error \"{1}\" - {2}", taskInfo.Name, message, taskInfo.Progress), strIndexingCategory);
            base.OnError(message);
        }

        /// <summary>
        /// The starting thread may still be running when the session reports a stop, so it is
        /// aborted here as well.
        /// </summary>
        protected override void OnStopped()
        {
            if (threadStarting != null && threadStarting.IsAlive)
            {
                threadStarting.Abort();
                waitRootStorageNavigate.Set();
            }

            // A task already in error keeps its error state and text. Competed runs in both cases.
            if (taskState != TaskState.tsError)
            {
                taskInfo.Progress = String.Format(strItemsIndexed, UtilsLib.Utills.NumberWithSeparator.Convert(counter));
                OnStateChanged(TaskState.tsStopped);
                Trace.WriteLine(string.Format("{0} task stopped - ", taskInfo.Name) + taskInfo.Progress, strIndexingCategory);
            }
            Competed();
        }

        protected override void OnFinished()
        {
            // As in OnStopped, the finished state is not set over an error.
            if (taskState != TaskState.tsError)
            {
                taskInfo.Progress = String.Format(strItemsIndexed, UtilsLib.Utills.NumberWithSeparator.Convert(counter));
                OnStateChanged(TaskState.tsFinished);
                Trace.WriteLine(string.Format("{0} task finished - ", taskInfo.Name) + taskInfo.Progress, strIndexingCategory);
            }
            Competed();
        }

        protected override void SessionObserver_Started()
        {
            // The progress text returns to the preparing text once the session reports that it has
            // started.
            taskInfo.Progress = strPreparing;
            Trace.WriteLine(string.Format("{0} task started", taskInfo.Name), strIndexingCategory);
            base.SessionObserver_Started();
        }

        void baseNode_Disposed(ICallDisposable node)
        {
            try
            {
                // Unsubscribes first. The task is deleted from the pool only if it has not started
                // yet; a running task goes on.
                baseNode.Disposed -= baseNode_Disposed;
                lock (syncTask)
                {
                    if (TaskStates.IsNotStarted(taskState))
                        Model.Model.MainModel.TaskPool.Delete(this);
                }
            }
            catch (Exception ex)
            {
                OnException(ex);
            }
        }

        void rootNode_Disposed(ICallDisposable node)
        {
            try
            {
                // The task is removed from the pool unless the root storage's mount point is
                // reloading.
                node.Disposed -= rootNode_Disposed;
                if (!((StorageNode)node).MountPointNode.Reloading)
                    Model.Model.MainModel.TaskPool.Delete(this);
            }
            catch (Exception ex)
            {
                OnException(ex);
            }
        }

        /// <summary>
        /// Time of the last throttled update in OnUpdate, starting at construction.
        /// </summary>
        DateTime lastIndexUpdateTime;

        /// <summary>
        /// With EnableTypesTreeUpdate on, it tells the model at most once every 10 seconds: an
        /// update 12 seconds after the last one fires, one after 5 seconds is skipped. Only the
        /// first firing passes true and triggers NeedCheckCaseHasIndexedFiles.
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (Model.Model.MainModel.Config.EnableTypesTreeUpdate)
            {
                var current = DateTime.Now;
                if ((current - lastIndexUpdateTime).TotalSeconds >= 10)
                {
                    if (firstlyUpdate)
                    {
                        Model.Model.MainModel.NeedCheckCaseHasIndexedFiles();
                    }
                    Model.Model.MainModel.OnHashesDatabaseChanged(firstlyUpdate);
                    lastIndexUpdateTime = current;
                    firstlyUpdate = false;
                    if (!TaskStates.IsFinished(taskInfo.TaskState))
                    {
                        Model.Model.MainModel.OnStopUpdateSortedFiles();
                    }
                }
            }
        }

        /// <summary>
        /// Cleared after the first throttled update in OnUpdate.
        /// </summary>
        private bool firstlyUpdate = true;
        /// <summary>
        /// Set after the first non-empty batch of results in ProcessProgress.
        /// </summary>
        private bool firstMd5Added = false;

        /// <summary>
        /// Get source collection
        /// </summary>
        public List<StorageNode> Sources
        {
            // Returns the live list rather than a copy; callers add to it before Start, and later
            // code reads it when the task ends.
            get { return sources; }
        }

        /// <summary>
        /// Get task URL
        /// </summary>
        public string URL
        {
            get { return url; }
        }

        /// <summary>
        /// Lets Competed run Inv_Competed asynchronously through BeginInvoke.
        /// </summary>
        delegate void CompetedDelegate(List<StorageNode> toUpdate);

        /// <summary>
        /// Runs on stop or finish. It reports the MD5 id mark and the nodes to refresh, clears the
        /// open folder map, and hands the node refresh to Inv_Competed asynchronously.
        /// </summary>
        void Competed()
        {
            var toUpdate = GetNodesToUpdate();
            Model.Model.MainModel.IndexSessionFinished(lastMD5Id, toUpdate);
            folderIdMap.Clear();

            new CompetedDelegate(Inv_Competed).BeginInvoke(toUpdate, null, null);
        }

        /// <summary>
        /// The task state is saved and the hashes database update is pushed under interlocked case
        /// access. Node refresh happens outside that access and only if the case was open and not
        /// closing; a CaseClosedException during the work is ignored.
        /// </summary>
        private void Inv_Competed(List<StorageNode> toUpdate)
        {
            try
            {
                bool _continue = false;

                Model.Model.MainModel.ActiveCaseInterlockedAccess(_case =>
                {
                    if (_case != null && !_case.IsClosing)
                    {
                        _continue = true;
                        Model.Model.MainModel.TaskPool.SaveTaskState(this, _case);
                        // push info performance indicators
                        Model.Model.MainModel.OnUpdateHashesDatabase(_case);
                    }
                });

                if (_continue)
                {
                    foreach (StorageNode node in toUpdate)
                    {
                        // Nodes that have been disposed, or whose parent is gone or disposed, are
                        // skipped.
                        if (!node.IsDisposed && node.Parent != null && !node.Parent.IsDisposed)
                        {
                            // A decorated parent is refreshed as well, before the node itself.
                            if (node.Parent is IDecoratedNode)
                                UpdateIndexedDataForNode((BaseContainerNode)node.Parent);

                            UpdateIndexedDataForNode(node);
                        }
                    }
                    Model.Model.MainModel.OnHashesDatabaseChanged();
                }
            }
            catch (CaseClosedException)
            {
            }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
        }

        /// <summary>
        /// A node without a reader is read first only when its parent is a mount point. Other nodes
        /// without a BaseContainerNodeReader are left alone.
        /// </summary>
        void UpdateIndexedDataForNode(BaseContainerNode node)
        {
            if (node.Reader == null && node.Parent is MountPointNode)
                node.Read();
            var reader = node.Reader as BaseContainerNode.BaseContainerNodeReader;
            if (reader != null)
                reader.UpdateIndexedData();
        }

        /// <summary>
        /// Returns the distinct StorageNode parents, deduplicated by URL, followed by every source.
        /// For example, sources a/x and a/y under a give [a, a/x, a/y].
        /// </summary>
        List<StorageNode> GetNodesToUpdate()
        {
            List<StorageNode> res = new List<StorageNode>();
            Dictionary<string, StorageNode> tmp = new Dictionary<string, StorageNode>();
            foreach (var item in sources)
            {
                if ((item.Parent != null) && !item.Parent.IsDisposed && !tmp.ContainsKey(item.Parent.URL))
                {
                    var node = item.Parent as StorageNode;
                    if (node != null)
                        tmp.Add(item.Parent.URL, node);
                }
            }

            foreach (var kv in tmp)
            {
                res.Add(kv.Value);
            }
            foreach (var item in sources)
            {
                res.Add(item);
            }
            return res;
        }

        /// <summary>
        /// Registers every ancestor folder, from the one below the topmost node down to node
        /// itself, under evidenceId; the topmost node, which has no parent, is left out. A chain
        /// root &gt; A &gt; B with node B adds A and then B, because Insert(0) puts the list in
        /// root-first order.
        /// </summary>
        void AddURLRecursive(INode node, int evidenceId)
        {
            List<IndexFolder> list = new List<IndexFolder>();
            while (node.Parent != null)
            {
                IndexFolder folder = new IndexFolder();
                folder.URL = node.URL;
                folder.Name = node.Name;
                list.Insert(0,folder);
                node = node.Parent;
            }
            foreach (var item in list)
            {
                provider.AddIndexFolder(evidenceId, item,featuresForTask);
               
            }
        }

        /// <summary>
        /// Temporary link between a source, its mount point and its root storage, used only while
        /// BuildIndexTaskSerInfo runs.
        /// </summary>
        public class SourceItem
        {
            public StorageNode StorageNode;
            public MountPointNode MountPointNode;
            public StorageNode RootStorageNode;
            public int RootStorageNumber;
        }
    
        /// <summary>
        /// Checks the URL for intersection with this task.
        /// </summary>
        /// <param name="URL">Checked URL</param>
        /// <returns>true if URL begins as task URL</returns>
        public bool CheckIntersection(string URL)
        {
            if (url == URL)
                return true;
            // check parents
            var i1 = url.LastIndexOf("/");
            var i2 = URL.LastIndexOf("/");
            if (i1 != -1 && i2 != -1)
            {
                var up1 = url.Substring(0, i1);
                var up2 = URL.Substring(0, i2);
                if (up1 == up2)
                    return false;
            }
             
            return url.StartsWith(URL) || URL.StartsWith(url);
        }

        /// <summary>
        /// Builds and stores the serialization info for a new task and returns its distinct root
        /// storages. Sources with no mount point ancestor, or whose mount point Id is -1, make the
        /// start fail.
        /// </summary>
        List<StorageNode> BuildIndexTaskSerInfo()
        {
            var info = new IndexTaskSerInfo();
            info.BaseNodeURL = baseNode.URL;

            bool saUrl = IsSaUrl(info.BaseNodeURL);
            var sourceInfopPtrlList = new List<SourceItem>();

            var rootStorageMap = new Dictionary<StorageNode, int>(); 
            foreach (var item in sources)
            {
                var ptr = new SourceItem();
                ptr.StorageNode = item;
                // Walks up to the nearest mount point. The root storage is the ancestor right
                // below it, or the base node itself when IsSaUrl matched.
                for (var node = (INode)item; node.Parent != null; node = node.Parent)
                {
                    ptr.MountPointNode = node.Parent as MountPointNode;
                    if (ptr.MountPointNode != null)
                    {
                        if (saUrl)
                        {
                            ptr.RootStorageNode = (StorageNode) baseNode;
                            break;
                        }
                        ptr.RootStorageNode = (StorageNode)node;
                        break;
                    }
                }
                if (ptr.MountPointNode == null)
                    throw new Exception(item.Name + " has no evidence node");
                if (ptr.MountPointNode.Id == -1)
                    throw new Exception(Model.Model.MainModel.ResourceManager.GetMessage("IndexingFailedCauseEvidenceNotSaved"));

                // Registers the source's ancestor folders with the provider before the session
                // starts.
                AddURLRecursive(item.Parent, ptr.MountPointNode.Id);
                rootStorageMap[ptr.RootStorageNode] = 0;
                sourceInfopPtrlList.Add(ptr);
            }

            // Roots are numbered in the dictionary's key order, and the returned list uses the
            // same keys, so RootStorageNumber matches both lists. Two sources under R1 and one
            // under R2 give URLs [R1, R2] and the numbers 0, 0, 1.
            int tmpNum = 0;
            foreach (var item in rootStorageMap.Keys)
            {
                info.RootNodesURLs.Add(item.URL);
                foreach (var si in sourceInfopPtrlList)
                {
                    if (si.RootStorageNode == item)
                        si.RootStorageNumber = tmpNum;
                }
                tmpNum++;
            }

            foreach (var item in sourceInfopPtrlList)
                info.SourceInfos.Add(new IndexTaskSerInfo.SourceInfo(item));

            // Kept for TaskSerializationInfo and for StartingThread's source records.
            indexTaskSerInfo = info;
            return new List<StorageNode>(rootStorageMap.Keys); // results
        }

        /// <summary>
        /// Removes the prefix and returns true when any "/"-separated segment equals "Data_Triage".
        /// A URL shorter than the prefix makes Substring throw.
        /// </summary>
        private static bool IsSaUrl(string baseNodeUrl)
        {
            var noPrefics = baseNodeUrl.Substring(ProjectsDefinition.p2c_prefics.Length);
            string[] parts = noPrefics.Split('/');
            int numDataTriagePath = Array.IndexOf(parts, "Data_Triage");
            if (-1 != numDataTriagePath)
                return true; // evidence 
            return false; // image
        }

        /// <summary>
        /// Opens each saved root URL one at a time and blocks on waitRootStorageNavigate until the
        /// callback has stored the result.
        /// </summary>
        List<StorageNode> RestoreRootNodes()
        {
            var results = new List<StorageNode>();
            // restore root nodes
            var navigator = new URLNavigator();
            navigator.NavigationComplete += navigator_NavigationComplete;
            try
            {
                foreach (var item in indexTaskSerInfo.RootNodesURLs)
                {
                    navigationResult = null;
                    waitRootStorageNavigate.Reset();
                    navigator.OpenURL(item);
                    waitRootStorageNavigate.WaitOne();
                    // Entries that did not resolve to a StorageNode are added as null and removed
                    // below.
                    results.Add(navigationResult as StorageNode); // may be "null"
                }
            }
            finally
            {
                // Runs even after an abort, leaving the event set and the navigator closed.
                waitRootStorageNavigate.Set();
                navigator.NavigationComplete -= navigator_NavigationComplete;
                navigator.Close();
            }

            // Remove source info
            for (var tmpNum = 0; tmpNum < results.Count; tmpNum++)
            {
                // Drops missing roots and renumbers the rest. With [R0, null, R2] and sources
                // numbered 0, 1 and 2, the source on 1 is removed and the one on 2 becomes 1.
                // tmpNum-- then checks the entry that moved into the freed slot.
                if (results[tmpNum] == null)
                {
                    foreach (var si in indexTaskSerInfo.SourceInfos.ToArray())
                    {
                        if (si.RootStorageNumber == tmpNum)
                            indexTaskSerInfo.SourceInfos.Remove(si);
                        else if (si.RootStorageNumber > tmpNum)
                            si.RootStorageNumber--;
                    }
                    results.RemoveAt(tmpNum);
                    tmpNum--;
                }
            }
            // check URLS
            foreach (var si in indexTaskSerInfo.SourceInfos.ToArray())
            {
                // Keeps a source only if its ParentURL and its root's URL share a prefix in either
                // direction; any other source is logged and dropped.
                var nodeURL = results[si.RootStorageNumber].URL;
                if (!si.ParentURL.StartsWith(nodeURL) && !nodeURL.StartsWith(si.ParentURL))
                {
                    Trace.WriteLine(string.Format("Saved source item \"{0}\" has wrong root \"{1}\"", si.ParentURL, results[si.RootStorageNumber].URL), strIndexingCategory);
                    indexTaskSerInfo.SourceInfos.Remove(si);
                }
            }

            return results;
        }

        /// <summary>
        /// Logs a failed navigation. It stores the result before setting the event, so
        /// RestoreRootNodes reads it only after the wait ends.
        /// </summary>
        void navigator_NavigationComplete(URLNavigator navigator, INode node)
        {
            if (!(node is StorageNode))
                Trace.WriteLine("Failed to navigate to root URL : " + navigator.NavigationURL, strIndexingCategory);
            navigationResult = node;
            waitRootStorageNavigate.Set();
        }
    }
}
