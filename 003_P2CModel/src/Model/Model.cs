/*
 * Holds the process-wide model as one instance reached through MainModel: resources,
 * configuration, connection manager, storage node factory, task pool and the currently open case.
 * Init wires up the connection manager and factory, and InitTaskPool creates the pool. Uninit
 * closes the active case and disposes what those two calls created, so both must have run first.
 * Native contexts and tasks call the On* methods, which forward to GUI handlers and pass their
 * replies back through out, ref or ObjectRef arguments. Finished index sessions accumulate in
 * state guarded by sync until a hash linking task is queued, and static helpers recurse over node
 * trees to decide which indexing commands apply.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.Threading;

using P2CModel.Nodes;
using P2CModel.Nodes.Hashes;
using P2CModel.Nodes.Storage;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;
using P2CModel.Resources;
using P2CModel.Tasks;
using P2CModel.Utils;

using UtilsLib.Generic;
using dorlafen.Interfaces.Gui;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Nodes.Bookmarks;
using dorlafen.Interfaces;
using P2CModel.CounterLogic;
using P2CTypes;

namespace P2CModel.Model
{
   /// <summary>
   /// Only the private constructor creates instances; all other code reaches the single one through
   /// MainModel, so every thread shares its state.
   /// </summary>
   public class Model
   {
      ////////////////////////////////////////////////////////////////////////////
      // Singleton
      ////////////////////////////////////////////////////////////////////////////
      static Model singletonModel = new Model();

      ////////////////////////////////////////////////////////////////////////////
      // Private data
      ////////////////////////////////////////////////////////////////////////////o
      private ResourceManager resourceManager = new ResourceManager();
      /// <summary>
      /// Set once in the constructor to the assembly that defines this type.
      /// </summary>
      private Assembly assembly;
      /// <summary>
      /// Guards activeCase, caseProduct, savedIndexMD5Id and storagesForUpdate;
      /// ActiveCaseInterlockedAccess also runs callers' delegates while holding it.
      /// </summary>
      private object sync = new object();
      private StorageNodeFactory storageNodeFactory = new StorageNodeFactory();
      /// <summary>
      /// Null until Init builds it; Uninit detaches its handlers and disposes it.
      /// </summary>
      private ConnectionManager connectionManager;
      private LogWrapper guiLog = new LogWrapper();
      private LogWrapper devLog = new LogWrapper();

      private IImageKeeper imageKeeper;

      private IConfig config;

      private dorlafen.Interfaces.ITimeConvertor timeConvertor;

      private ExtensionChecker extensionChecker;

      private IExifProvider exifProvider;

      private Case activeCase;
      private string caseProduct;
      /// <summary>
      /// Null until InitTaskPool runs; index linking tasks are queued here.
      /// </summary>
      private TaskPool taskPool;
      /// <summary>
      /// The lowest MD5 id reported by the index sessions since the last linking task was queued;
      /// int.MaxValue while none has been reported, to which it is reset once that task is queued.
      /// </summary>
      private int savedIndexMD5Id = int.MaxValue;
      /// <summary>
      /// Built once and handed to LinkAttachedHashes handlers, who invoke it to queue the linking
      /// task.
      /// </summary>
      private ThreadStart linkAttachedHashesCallback;
      private IDataProviderManager dataProviderManager;
      /// <summary>
      /// Storages reported by finished index sessions since the last linking task was queued; they
      /// are passed to that task and the list is then reset.
      /// </summary>
      List<StorageNode> storagesForUpdate = new List<StorageNode>();
      FreeSpaceMonitor freeSpaceMonitor = new FreeSpaceMonitor();

      /// <summary>
      /// Cached answer of CaseHasIndexedFiles, valid only while needCheckCaseHasIndexedFiles holds
      /// false.
      /// </summary>
      bool caseHasIndexedFiles;
      /// <summary>
      /// Serves both as the stale flag and as the lock object for the cache; starting at true makes
      /// the first query ask the case provider.
      /// </summary>
      ObjectRef<bool> needCheckCaseHasIndexedFiles = new ObjectRef<bool>(true);

      ////////////////////////////////////////////////////////////////////////////
      // Constructor
      // Singleton
      ////////////////////////////////////////////////////////////////////////////
      Model()
      {
         assembly = Assembly.GetAssembly(GetType());
         // Creating the delegate once means every linking request hands out the same instance.
         linkAttachedHashesCallback = new ThreadStart(LinkAttachedHashesCallback);
      }

      ////////////////////////////////////////////////////////////////////////////
      // On events handlers
      ////////////////////////////////////////////////////////////////////////////
      internal void OnFoundNotValidHashes(System.Collections.Generic.List<DatabaseRootNode> nodes)
      {
         // As in the other On* raisers, the event is raised only when a handler is attached, so a
         // call with no handlers does nothing.
         if (FoundNotValidHashes != null)
         {
            FoundNotValidHashes(nodes);
         }
      }
      internal void OnFoundChangedHashes(System.Collections.Generic.List<DatabaseRootNode> nodes)
      {
         if (FoundChangedHashes != null)
         {
            FoundChangedHashes(nodes);
         }
      }
      /// <summary>
      /// Raises ActiveCaseChanged synchronously on the caller's thread, unlike the ActiveCase
      /// setter, which starts each handler asynchronously.
      /// </summary>
      public void OnActiveCaseChanged(Case _case)
      {
         if (ActiveCaseChanged != null)
         {
            ActiveCaseChanged(_case);
         }
      }
      public void OnActiveCaseClosing(Case _case)
      {
         if (ActiveCaseClosing != null)
         {
            ActiveCaseClosing(_case);
         }
      }
      public void OnCaseDataChanged(Case _case)
      {
         if (CaseDataChanged != null)
         {
            CaseDataChanged(_case);
         }
      }
      public void OnReloadEvidence(MountPointNode node)
      {
         if (ReloadEvidence != null)
         {
            ReloadEvidence(node);
         }
      }
      public void OnMd5Changed()
      {
         if (Md5WasChange != null)
         {
            Md5WasChange();
         }
      }
      public void OnHashesDatabaseChanged()
      {
         // The parameterless form also asks handlers to refresh the grid.
         OnHashesDatabaseChanged(true);
      }
      public void OnHashesDatabaseChanged(bool updateGrid)
      {
         if (HashesDatabaseChanged != null)
         {
            HashesDatabaseChanged(updateGrid);
         }
      }
      public void OnUpdateHashesDatabase(Case _case)
      {
         if (UpdateHashesDatabase != null)
         {
            UpdateHashesDatabase(_case);
         }
      }
      public void OnTallevioDatabaseChanged(bool isHashesExist)
      {
         if (TallevioDatabaseChanged != null)
         {
            TallevioDatabaseChanged(isHashesExist);
         }
      }
      public bool OnIsReplaceDatabase(dorlafen.Interfaces.CaseDB.DatabaseType type)
      {
         // Starts from true, so replacement is the answer unless a handler sets the shared flag to
         // false. With several handlers the last write wins, and with none the method returns
         // true.
         if (ReplaceDefaultDatabase != null)
         {
            ObjectRef<bool> replace = new ObjectRef<bool>(true);
            ReplaceDefaultDatabase(type, replace);
            return replace.Value;
         }
         return true;
      }
      public void OnSyncronizeImageLists()
      {
         if (SyncronizeImageLists != null)
         {
            SyncronizeImageLists();
         }
      }
      public void OnProcessException(Exception ex)
      {
         if (ProcessException != null)
         {
            ProcessException(ex);
         }
      }
      public void OnCloseCaseDueToException(Exception ex)
      {
         if (CloseCaseDueToException != null)
         {
            CloseCaseDueToException(ex);
         }
      }
      public void OnGetEDBParams(NEMXContext nemxContext, int version, string dbpath, out NEMXContext.EDBParams param)
      {
         // The out parameter must be assigned on every path; it stays null when no handler
         // supplies parameters, and the same holds for the other parameter raisers below.
         param = null;
         if (GetEDBParams != null)
         {
            GetEDBParams(nemxContext, dbpath, version, out param);
         }
      }

      public void OnGetEDB2013Params(NEMXContext nemxContext, out NEMXContext.EDB2013Params param)
      {
         param = null;
         if (GetEDB2013Params != null)
         {
            GetEDB2013Params(nemxContext, out param);
         }
      }
      public void OnGetNSFParams(NEMXContext nemxContext, bool isNewNsf, bool encrypted, out NEMXContext.NSFParams param)
      {
         param = null;
         if (GetNSFParams != null)
         {
            GetNSFParams(nemxContext, isNewNsf, encrypted, out param);
         }
      }
      public void OnGetGroupWiseParams(NEMXContext nemxContext, out NEMXContext.GroupWiseParams param)
      {
         param = null;
         if (GetGroupWiseParams != null)
         {
            GetGroupWiseParams(nemxContext, out param);
         }
      }
      public void OnGetPSTParams(NEMXContext nemxContext, out NEMXContext.PSTParams param)
      {
         param = null;
         if (GetPSTParams != null)
         {
            GetPSTParams(nemxContext, out param);
         }
      }
      public void OnShowCorruptedWarning(ref bool showCorruptedWarning)
      {
         // The handler writes through an out argument, so it overwrites the caller's flag; with no
         // handler the caller's value is kept.
         if (ShowCorruptedWarning != null)
         {
            ShowCorruptedWarning(out showCorruptedWarning);
         }
      }
      public void OnBaseCorrupted(NEMXContext nemxContext, string name, bool messageFromNative)
      {
         if (BaseCorrupted != null)
         {
            BaseCorrupted(nemxContext, name, messageFromNative);
         }
      }
      /// <summary>
      /// Handlers answer through the shared show flag, which keeps the caller's value when no
      /// handler is attached.
      /// </summary>
      public void OnBaseEncrypted(NEMXContext nemxContext, ObjectRef<bool> show)
      {
         if (BaseEncrypted != null)
         {
            BaseEncrypted(nemxContext, show);
         }
      }
      public void OnGetImageParams(ImageContext imageContext, out ImageContext.ImageParams param)
      {
         param = null;
         if (GetImageParams != null)
         {
            GetImageParams(imageContext, out param);
         }
      }
      public void OnSkipAuditLog(ImageContext imageContext, ObjectRef<bool> needSkip)
      {
         if (SkipAuditLog != null)
         {
            SkipAuditLog(imageContext, needSkip);
         }
      }
      public bool OnWrongArhivePassword(ImageContext imageContext, int allowRetryEnterPassword)
      {
         // Returns false when nobody handles the event. With several handlers, C# returns only the
         // last handler's result.
         bool enterAgain = false;
         if (WrongArchivePassword != null)
         {
            enterAgain = WrongArchivePassword(imageContext, allowRetryEnterPassword);
         }
         return enterAgain;
      }
      public void OnGetNTFSParams(ImageContext imageContext, ObjectRef<ImageContext.NTFSParams> param, bool forFolder)
      {
         // Handlers fill the caller's ObjectRef, with forFolder passed through; with no handler
         // the ObjectRef keeps its value.
         if (GetNTFSParams != null)
         {
            GetNTFSParams(imageContext, param, forFolder);
         }
      }
      public void OnNTFSLogFileChanged(ImageContext imageContext, INode node, ObjectRef<DeletedFileReSearching> selection)
      {
         if (NTFSLogFileChanged != null)
         {
            NTFSLogFileChanged(imageContext, node, selection);
         }
      }
      public void OnApproveFailedItems(RegistrySkipContext registrySkipContext, List<SkipItemInfo> failedItems, List<SkipItemInfo> approvedFailedItems)
      {
         // Handlers read failedItems and put the ones to accept into approvedFailedItems; with no
         // handler that list is left as the caller gave it.
         if (ApproveFailedItems != null)
         {
            ApproveFailedItems(registrySkipContext, failedItems, approvedFailedItems);
         }
      }
      public void OnGetSQLiteParams(CommonContext commonContext, out CommonContext.SQLiteParams param)
      {
         param = null;
         if (GetSQLiteParams != null)
         {
            GetSQLiteParams(commonContext, out param);
         }
      }
      public void OnCommonBaseCorrupted(CommonContext commonContext, string name, bool messageFromNative)
      {
         if (CommonBaseCorrupted != null)
         {
            CommonBaseCorrupted(commonContext, name, messageFromNative);
         }
      }
      public void OnGetTempFolder(ref string tempFolder)
      {
         // A handler may replace tempFolder; otherwise the caller's default stays.
         if (GetTempFolder != null)
         {
            GetTempFolder(ref tempFolder);
         }
      }
      public void OnMountVirtualFolder(IVirtualFolderMounter storageNode, List<string> pluginNames)
      {
         if (MountVirtualFolder != null)
         {
            MountVirtualFolder(storageNode, pluginNames);
         }
      }
      public void OnAddNativeImage(byte[] imageData, byte[] imageDataLarge, ref string key, ref bool added)
      {
         // Handlers report a key and an added flag through the ref arguments; with no handler both
         // keep the caller's values.
         if (AddNativeImage != null)
         {
            AddNativeImage(imageData, imageDataLarge, ref key, ref added);
         }
      }
      public void OnUpdateCounters(ICounterContainer counterContainer)
      {
         if (UpdateCounters != null)
         {
            UpdateCounters(counterContainer);
         }
      }
      public void OnPipeConnectionDisconnected(Connection connection)
      {
         // This non-global try-catch is a workaround. Thread.Abort called in
         // child process hosted stream instead of raising normal exception
         // inside Pipe Tunel Client.
         try
         {
            // Any other exception from a handler goes to ProcessException instead of reaching the
            // disconnecting thread. A ThreadAbortException is swallowed here, but the runtime
            // raises it again at the end of the catch block unless the abort is reset.
            if (PipeConnectionDisconnected != null)
            {
               PipeConnectionDisconnected(connection);
            }
         }
         catch (ThreadAbortException)
         {
         }
         catch (Exception ex)
         {
            OnProcessException(ex);
         }
      }
      public void OnGetEvidenceName(string name, ObjectRef<string> outName)
      {
         if (GetEvidenceNameEvent != null)
         {
            GetEvidenceNameEvent(name, outName);
         }
      }
      public void OnManyResultSearchReached(ITask task)
      {
         if (ManyResultSearchReached != null)
         {
            ManyResultSearchReached(task);
         }
      }
      public void OnEvidenceDeleted(INode mpNode)
      {
         if (EvidenceDeleted != null)
         {
            EvidenceDeleted(mpNode);
         }
      }

      public void OnUpdateEvidenceSource(MountPointNode node)
      {
         if (UpdateEvidenceSource != null)
         {
            UpdateEvidenceSource(node);
         }
      }
      public void OnGetBookmarkInformation(BookmarkInfo info, ObjectRef<bool> cont)
      {
         if (GetBookmarkInformation != null)
         {
            GetBookmarkInformation(info, cont);
         }
      }
      public void OnMountPointCheckChanged()
      {
         if (MountPointCheckChanged != null)
         {
            MountPointCheckChanged();
         }
      }
      public void OnGetNodeUrl(INode node, ObjectRef<string> url)
      {
         if (GetNodeUrl != null)
         {
            GetNodeUrl(node, url);
         }
      }
      public void OnDataAcquisitionTaskFinished(string path, ITask task)
      {
         if (DataAcquisitionTaskFinished != null)
         {
            DataAcquisitionTaskFinished(path, task);
         }
      }
      public void OnDataAcquisitionTaskStart(string path, ITask task)
      {
         if (DataAcquisitionTaskStart != null)
         {
            DataAcquisitionTaskStart(path, task);
         }
      }
      public void OnPropertyCaseChanged(string propertyName, string value)
      {
         if (PropertyCaseChanged != null)
         {
            PropertyCaseChanged(propertyName, value);
         }
      }
      public void OnCaseUpdating(ObjectRef<bool> cancelUpdate)
      {
         // With no handler, the update is allowed by setting cancelUpdate to false, so the result
         // never depends on the caller's initial value.
         if (CaseUpdating != null)
         {
            CaseUpdating(cancelUpdate);
         }
         else
         {
            cancelUpdate.Value = false;
         }
      }
      public void OnUpdateSortedFiles()
      {
         if (UpdateSortedFiles != null)
         {
            UpdateSortedFiles();
         }
      }
      public void OnStopUpdateSortedFiles()
      {
         if (StopUpdateSortedFiles != null)
         {
            StopUpdateSortedFiles();
         }
      }
      ////////////////////////////////////////////////////////////////////////////
      // "On events" to call it from GUI
      ////////////////////////////////////////////////////////////////////////////

      public event ProcessExceptionDelegate ProcessException;
      public event ProcessExceptionDelegate CloseCaseDueToException;
      public event AddNativeImageDelegate AddNativeImage;
      public event ThreadStart SyncronizeImageLists;
      public event NEMXContext.GetEDBParamsDelegate GetEDBParams;
      public event NEMXContext.GetEDB2013ParamsDelegate GetEDB2013Params;
      public event NEMXContext.GetNSFParamsDelegate GetNSFParams;
      public event NEMXContext.GetGroupWiseParamsDelegate GetGroupWiseParams;
      public event NEMXContext.GetPSTParamsDelegate GetPSTParams;
      public event NEMXContext.ShowCorruptedWarningDelegate ShowCorruptedWarning;
      public event NEMXContext.BaseCorruptedDelegate BaseCorrupted;
      public event NEMXContext.BaseEncryptedDelegate BaseEncrypted;
      public event ImageContext.GetImageParamsDelegate GetImageParams;
      public event ImageContext.SkipAuditLogDelegate SkipAuditLog;
      public event ImageContext.WrongArchivePasswordDelegate WrongArchivePassword;
      public event ImageContext.GetNTFSParamsDelegateEx GetNTFSParams;
      public event RegistrySkipContext.ApproveFailedItemsDelegate ApproveFailedItems;
      public event CommonContext.GetSQLiteParamsDelegate GetSQLiteParams;
      public event CommonContext.CommonBaseCorruptedDelegate CommonBaseCorrupted;
      public event UserContext.HookToGetTempFolderDelegate GetTempFolder;
      public event NTFSLogFileChangedDelegate NTFSLogFileChanged;
      public event MountVirtualFolderDelegate MountVirtualFolder;
      public event UpdateCountersDelegate UpdateCounters;
      public event HashesDatabaseChangedDelegate HashesDatabaseChanged;
      public event UpdateHashesDatabaseDelegate UpdateHashesDatabase;
      /// <summary>
      /// Receives linkAttachedHashesCallback; the IndexLinkingTask is queued only when a handler
      /// invokes it.
      /// </summary>
      public event LinkAttachedHashesDelegate LinkAttachedHashes;
      public event CaseDelegate ActiveCaseChanged;
      public event CaseDelegate ActiveCaseClosing;
      public event CaseDelegate CaseDataChanged;
      public event DatabaseRootNodesDelegate FoundNotValidHashes;
      public event DatabaseRootNodesDelegate FoundChangedHashes;
      /// <summary>
      /// Re-raised from the connection manager's own ReconnectionError through
      /// connectionManager_ReconnectionError.
      /// </summary>
      public event ReconnectionErrorDelegate ReconnectionError;
      public event UseLocalConnectionDelegate UseLocalConnection;
      public event TallevioDatabaseDelegate TallevioDatabaseChanged;
      public event ReplaceDefaultDatabaseDelegate ReplaceDefaultDatabase;

      public event Md5WasChangeDelegate Md5WasChange;
      public event UpdateEvidenceSourceDelegate ReloadEvidence;
      public event ConnectionDelegate PipeConnectionDisconnected;
      public event GetEvidenceNameDelegate GetEvidenceNameEvent;
      public event ManyResultSearchReachedDelegate ManyResultSearchReached;
      public event INodeDelegate EvidenceDeleted;
      public event UpdateEvidenceSourceDelegate UpdateEvidenceSource;
      public event GetBookmarkInformationDelegate GetBookmarkInformation;
      public event MountPointCheckChangedDelegate MountPointCheckChanged;
      public event GetNodeURLModelDelegate GetNodeUrl;
      public event DataAcquisitionTaskStartDelegate DataAcquisitionTaskStart;
      public event DataAcquisitionTaskFinishedDelegate DataAcquisitionTaskFinished;
      public event PropertyCaseChangedDelegate PropertyCaseChanged;
      public event CaseUpdatingDelegate CaseUpdating;
      public event UpdateSortedFilesDelegate UpdateSortedFiles;
      public event StopUpdateSortedFilesDelegate StopUpdateSortedFiles;


      /// <summary>
      /// Stores the collaborators before the try, so they are set even when connection setup fails.
      /// Failures are reported through ProcessException instead of being thrown, which can leave
      /// extensionChecker or connectionManager null.
      /// </summary>
      public void Init(IConfig config,
                       IImageKeeper imageKeeper,
                       string pluginsPath,
                       string appInstanceMutexName,
                       string logPath,
                       IDataProviderManager dataProviderManager,
                       DongleFailDelegate dongleFailCallback,
                       DongleForceCloseDelegate dongleForceCloseCallback,
                       DongleForceCloseDelegate dongleFoundCallback,
                       IExifProvider exifProvider
                      )
      {
         this.exifProvider = exifProvider;
         this.imageKeeper = imageKeeper;
         this.config = config;
         // The time converter takes its settings from the same config object passed in here.
         timeConvertor = new ConfigTimeConverter(config);
         this.dataProviderManager = dataProviderManager;

         try
         {
            extensionChecker = new ExtensionChecker();
            connectionManager = new ConnectionManager(appInstanceMutexName,
                                                      this.config.UseSeparateProcess,
                                                      dongleFailCallback,
                                                      dongleForceCloseCallback,
                                                      dongleFoundCallback);
            // Handlers are attached before connectionManager.Init, so log and error messages
            // raised while it starts already reach this model.
            connectionManager.Log += new ConnectionManager.LogDelegate(connectionManager_Log);
            connectionManager.Error += new ConnectionManager.ErrorDelegate(connectionManager_Error);
            connectionManager.ReconnectionError += new ReconnectionErrorDelegate(connectionManager_ReconnectionError);
            connectionManager.UseLocalConnection += new UseLocalConnectionDelegate(connectionManager_UseLocalConnection);
            connectionManager.Init(pluginsPath, logPath,
                                               config.LocalPriorityPoolSize,
                                               config.LocalWorkPoolSize);
            // The factory is initialised only when the connection manager has started without
            // throwing.
            storageNodeFactory.Init();
         }
         catch (Exception ex)
         {
            OnProcessException(ex);
         }
      }
      public void Uninit()
      {
         // Detaches the active case under sync but closes it outside the lock. ActiveCaseClosing
         // handlers and Dispose therefore run without holding sync, and other threads already see
         // no case.
         Case foundActiveCase = null;
         lock (sync)
         {
            foundActiveCase = activeCase;
            activeCase = null;
         }
         if (foundActiveCase != null)
         {
            OnActiveCaseClosing(foundActiveCase);
            foundActiveCase.Dispose();
            foundActiveCase = null;
         }
         // The pool is disposed before the connection manager, and it must exist, that is,
         // InitTaskPool must have run.
         taskPool.Dispose();
         // Removing with new delegate instances works because delegates compare equal when their
         // target and method match.
         connectionManager.Log -= new ConnectionManager.LogDelegate(connectionManager_Log);
         connectionManager.Error -= new ConnectionManager.ErrorDelegate(connectionManager_Error);
         connectionManager.ReconnectionError -= new ReconnectionErrorDelegate(connectionManager_ReconnectionError);
         connectionManager.UseLocalConnection -= new UseLocalConnectionDelegate(connectionManager_UseLocalConnection);
         connectionManager.Dispose();
         guiLog.Dispose();
         devLog.Dispose();
      }
      public void InitTaskPool(int runningTasksMaxCount)
      {
         taskPool = new TaskPool(runningTasksMaxCount);
      }
      /// <summary>
      /// Reads the small and large icon streams from the storage and gives them to AddNativeImage
      /// handlers. The result is the key a handler wrote, or null when no handler is attached, the
      /// small icon could not be read, or no handler set a key.
      /// </summary>
      public string DoAddNativeImage(StorageWrapper storage)
      {
         string key = null;
         if (AddNativeImage != null)
         {
            bool added = false;
            byte[] imageData = null;
            try
            {
               // A failed read is only traced, so the large icon is still tried.
               using (StreamWrapper stream = storage.OpenStream("icon"))
               {
                  imageData = stream.ReadBufferToEnd();
               }
            }
            catch (Exception ex)
            {
               Trace.WriteLine(ex, resourceManager.GetHeader("CommonLog.Category.Error"));
            }

            byte[] imageDataLarge = null;
            try
            {
               using (StreamWrapper stream = storage.OpenStream("icon_big"))
               {
                  imageDataLarge = stream.ReadBufferToEnd();
               }
            }
            catch (Exception ex)
            {
               Trace.WriteLine(ex, resourceManager.GetHeader("CommonLog.Category.Error"));
            }
            // Without the small icon nothing is handed over, even if the large one was read; the
            // large image alone may be null.
            if (imageData != null)
            {
               AddNativeImage(imageData, imageDataLarge, ref key, ref added);
            }
         }
         return key;
      }
      ////////////////////////////////////////////////////////////////////////////
      // Interlocked access to active case from other threads
      ////////////////////////////////////////////////////////////////////////////
      public void ActiveCaseInterlockedAccess(CaseDelegate del)
      {
         // The delegate runs while holding sync and may receive null, so it must not wait on
         // another thread that needs sync. Monitor locks are reentrant, so the same thread can
         // take sync again inside it.
         lock (sync)
         {
            del(activeCase);
         }
      }
      ////////////////////////////////////////////////////////////////////////////
      // Proecess connections events
      ////////////////////////////////////////////////////////////////////////////
      private void connectionManager_Error(string message)
      {
         // The connection manager sends a resource key, which is turned into text before it is
         // wrapped in a P2CNativeException.
         OnProcessException(new P2CNativeException(resourceManager.GetMessage(message)));
      }
      private void connectionManager_Log(string message, string category)
      {
         // Both the message and the category arrive as resource keys.
         Trace.WriteLine(resourceManager.GetMessage(message), resourceManager.GetHeader(category));
      }
      private void connectionManager_ReconnectionError(Exception ex)
      {
         if (ReconnectionError != null)
         {
            ReconnectionError(ex);
         }
      }
      private void connectionManager_UseLocalConnection(ObjectRef<bool> val)
      {
         if (UseLocalConnection != null)
         {
            UseLocalConnection(val);
         }
      }
      ////////////////////////////////////////////////////////////////////////////
      // Linking notes with hashes
      ////////////////////////////////////////////////////////////////////////////
      internal void IndexSessionFinished(int lastMD5Id, System.Collections.Generic.List<StorageNode> toUpdate)
      {
         // BeginInvoke runs Inv_IndexSessionFinished on a thread-pool thread, so the caller
         // returns at once; errors raised there go to ProcessException.
         IndexSessionFinishedDelegate del = new IndexSessionFinishedDelegate(Inv_IndexSessionFinished);
         del.BeginInvoke(lastMD5Id, toUpdate, null, null);
      }
      private delegate void IndexSessionFinishedDelegate(int lastMD5Id, List<StorageNode> toUpdate);
      private void Inv_IndexSessionFinished(int lastMD5Id, List<StorageNode> toUpdate)
      {
         try
         {
            // Queried before taking sync. While other index tasks are running, results are only
            // accumulated; linking is offered once a session ends with none still running.
            bool indexTasksRunning = taskPool.CheckRunningIndexTasks();
            lock (sync)
            {
               if (activeCase == null)
               {
                  return;
               }
               // Keeps the smallest MD5 id reported across sessions, so a later link covers every
               // session since the last one; the first reported id replaces the int.MaxValue that
               // stands for none.
               if (savedIndexMD5Id > lastMD5Id)
               {
                  savedIndexMD5Id = lastMD5Id;
               }
               // Storages from every session are appended as reported and stay until the linking
               // task is queued. For example, sessions reporting 500 and then 320 leave 320 saved,
               // with both sessions' storages listed.
               storagesForUpdate.AddRange(toUpdate);
               if (!indexTasksRunning)
               {
                  // Re-reads the hash databases so the count below is current. With no databases
                  // nothing is linked, and the saved id and storages wait for a later session.
                  activeCase.HashesRootNode.Read();
                  if (activeCase.HashesRootNode.Nodes.Count > 0 && LinkAttachedHashes != null)
                  {
                     // Handlers decide when to run the callback. The callback takes sync itself,
                     // so a handler that calls it synchronously re-enters the lock on the same
                     // thread.
                     LinkAttachedHashes(linkAttachedHashesCallback);
                  }
               }
            }
         }
         catch (Exception ex)
         {
            OnProcessException(ex);
         }
      }
      private void LinkAttachedHashesCallback()
      {
         // Runs under sync, and returns without queuing anything when the case was closed after
         // the request.
         lock (sync)
         {
            if (activeCase == null)
            {
               return;
            }
            List<DatabaseRootNode> databases = new List<DatabaseRootNode>();
            // Copies the database list under the collection's own lock, so the task gets a
            // snapshot that later changes to the collection cannot affect.
            lock (activeCase.HashesRootNode.Nodes)
            {
               foreach (DatabaseRootNode database in activeCase.HashesRootNode.Nodes)
               {
                  databases.Add(database);
               }
            }
            try
            {
               // One IndexLinkingTask in Add mode receives the smallest saved MD5 id, every hash
               // database and the accumulated storages.
               taskPool.Add(new ITask[] { new IndexLinkingTask(savedIndexMD5Id, databases, IndexLinkingTask.LinkingMode.Add, storagesForUpdate) });
            }
            finally
            {
               // Reset in finally, so the next sessions start again from none even if Add throws.
               savedIndexMD5Id = int.MaxValue;
               storagesForUpdate.Clear();
            }
         }
      }

      public bool CaseHasIndexedFiles()
      {
         // Runs under sync through ActiveCaseInterlockedAccess. With no open case the answer is
         // false and the cache is untouched. Otherwise the provider's LastIndexMD5Id is asked only
         // when the cache is stale, and a nonzero id counts as having indexed files.
         bool result = false;
         ActiveCaseInterlockedAccess(new CaseDelegate((Case _case) =>
         {
            if (_case == null)
            {
               result = false;
               return;
            }
            lock (needCheckCaseHasIndexedFiles)
            {
               if (needCheckCaseHasIndexedFiles.Value)
               {
                  caseHasIndexedFiles = _case.Provider.LastIndexMD5Id() != 0;
                  needCheckCaseHasIndexedFiles.Value = false;
               }
               result = caseHasIndexedFiles;
            }
         }));
         return result;
      }
      public void NeedCheckCaseHasIndexedFiles()
      {
         // Marks the cache stale, so the next CaseHasIndexedFiles call asks the provider again.
         lock (needCheckCaseHasIndexedFiles)
         {
            needCheckCaseHasIndexedFiles.Value = true;
         }
      }
      /// <summary>
      /// Selects what GetIndexedSubNodesCount counts: children that can take the feature, children
      /// with some analysis done for it, or children complete for it.
      /// </summary>
      private enum IndexType
      {
         canBeIdexed = 0,
         partiallyIndexed = 1,
         fullyIndexed = 2,
      }
      // считает кол-во детей с тем или иным типом индекса
      private static int GetIndexedSubNodesCount(INode node, IndexType indexedType, FeatureType featureType)
      {
         // A null node has no children, so every count is 0.
         if (node == null)
         {
            return 0;
         }
         int count = 0;
         // Only direct children are counted. A case or mount point child counts as one when its
         // own subtree qualifies, and a storage child counts itself. Any other node type adds
         // nothing.
         foreach (INode subNode in node.Nodes)
         {
            if (subNode is CaseNode || subNode is MountPointNode)
            {
               switch (indexedType)
               {
                  case IndexType.canBeIdexed:
                  case IndexType.partiallyIndexed:
                     if (GetIndexedSubNodesCount(subNode, indexedType, featureType) != 0)
                     {
                        count++;
                     }
                     break;
                  case IndexType.fullyIndexed:
                     // A container is full only when at least one of its children can take the
                     // feature and every such child is full. For example, child counts of 2 that
                     // can be indexed and 2 fully indexed give 1; counts of 2 and 1, or 0 that can
                     // be indexed, give 0.
                     int canBeIndexedCount = GetIndexedSubNodesCount(subNode, IndexType.canBeIdexed, featureType);
                     if (canBeIndexedCount > 0 && GetIndexedSubNodesCount(subNode, IndexType.fullyIndexed, featureType) == canBeIndexedCount)
                     {
                        count++;
                     }
                     break;
               }
            }
            else if (subNode is StorageNode)
            {
               StorageNode storageNode = subNode as StorageNode;
               switch (indexedType)
               {
                  case IndexType.canBeIdexed:
                     // Hashes, keyword index and file signature depend on CanBeIndexed, and full
                     // text depends on CanBeFullTextSearch; any other feature type adds nothing.
                     switch (featureType)
                     {
                        case FeatureType.Hashes:
                        case FeatureType.KeywordIndex:
                        case FeatureType.FileSignature:
                           count += storageNode.CanBeIndexed ? 1 : 0;
                           break;
                        case FeatureType.FullText:
                           count += storageNode.CanBeFullTextSearch ? 1 : 0;
                           break;
                     }
                     break;
                  case IndexType.partiallyIndexed:
                     // Asks the case provider for each storage, so an open case is needed.
                     count += NodeHasIndexed(storageNode, featureType) ? 1 : 0;
                     break;
                  case IndexType.fullyIndexed:
                     // A storage counts as full once it is indexed and its index folder lists the
                     // feature; CanBeIndexed is not checked here.
                     if (storageNode.ItemIndexed && storageNode.IndexFolder.Features.Contains(featureType))
                     {
                        count++;
                     }
                     break;
               }
            }
         }
         return count;
      }

      public static bool NodeHasContentAnalysis(INode node, FeatureType featureType)
      {
         // A null node gives false without looking at the case. Otherwise the active case's
         // provider is asked by node URL, and GetActiveCaseThrow raises CaseClosedException when
         // no case is open.
         bool result = false;
         if (node != null)
         {
            Case _case = null;
            MainModel.GetActiveCaseThrow(out _case);
            result = _case.Provider.IsContentAnalysisNode(node.URL, featureType);
         }
         return result;
      }

      // поиск в детях
      private static bool NodeHasIndexed(INode node, FeatureType featureType)
      {
         bool result = false;
         // Storages are checked directly with the provider, and nodes typed AdvancedSA never
         // count. Any other node counts when at least one child container or storage has some
         // analysis.
         if (node is StorageNode)
         {
            result = NodeHasContentAnalysis(node, featureType);
         }
         else
         {
            if (NodeTypeAttribute.ContainsNodeType(node, "AdvancedSA"))
            {
               return false;
            }
            result = GetIndexedSubNodesCount(node, IndexType.partiallyIndexed, featureType) > 0;
         }
         return result;
      }
      public static bool CanBeClearIndexing(INode node)
      {
         bool result = false;
         // True as soon as any FeatureType value has some analysis under the node; the loop stops
         // at the first hit.
         foreach (FeatureType featureType in Enum.GetValues(typeof(FeatureType)))
         {
            if (NodeHasIndexed(node, featureType))
            {
               result = true;
               break;
            }
         }
         return result;
      }
      public static bool CanBeStartContentAnalysis(INode node, FeatureType featureType)
      {
         // For a storage, the answer is true when its index folder is missing or lacks the
         // feature, and the storage supports that feature. For other nodes it is false for
         // AdvancedSA, and otherwise true when some children can take the feature but not all of
         // them are full.
         bool result = false;
         StorageNode storageNode = node as StorageNode;
         if (storageNode != null)
         {
            if (storageNode.IndexFolder != null)
            {
               result = !storageNode.IndexFolder.Features.Contains(featureType);
            }
            else
            {
               result = true;
            }
            // A feature type outside these cases keeps the result from the index folder check
            // unchanged.
            switch (featureType)
            {
               case FeatureType.Hashes:
               case FeatureType.KeywordIndex:
               case FeatureType.FileSignature:
                  result = result && storageNode.CanBeIndexed;
                  break;
               case FeatureType.FullText:
                  result = result && storageNode.CanBeFullTextSearch;
                  break;
            }
         }
         else
         {
            if (NodeTypeAttribute.ContainsNodeType(node, "AdvancedSA"))
            {
               return false;
            }
            int canBeIndexedCount = GetIndexedSubNodesCount(node, IndexType.canBeIdexed, featureType);
            // For example, 3 children that can be indexed with 2 full gives true; 3 with 3 full
            // gives false, and 0 that can be indexed gives false.
            result = canBeIndexedCount > 0 && canBeIndexedCount != GetIndexedSubNodesCount(node, IndexType.fullyIndexed, featureType);
         }
         return result;
      }

      public static bool CanBeStartKeywordSearch(INode node)
      {
         // Keyword search is allowed when either full-text or keyword index data exists under the
         // node.
         return NodeHasIndexed(node, FeatureType.FullText) || NodeHasIndexed(node, FeatureType.KeywordIndex);
      }
      ////////////////////////////////////////////////////////////////////////////
      // Properties
      ////////////////////////////////////////////////////////////////////////////
      public static Model MainModel 
      {
         get
         {
            return singletonModel;
         }
      }
      public StorageNodeFactory StorageNodeFactory
      {
         get
         {
            return storageNodeFactory;
         }
      }
      public ConnectionManager ConnectionManager
      {
         get
         {
            return connectionManager;
         }
      }
      public LogWrapper GuiLog
      {
         get
         {
            return guiLog;
         }
      }
      public LogWrapper DevLog
      {
         get
         {
            return devLog;
         }
      }
      public ResourceManager ResourceManager
      {
         get
         {
            return resourceManager;
         }
      }
      public IImageKeeper ImageKeeper
      {
         get
         {
            return imageKeeper;
         }
      }
      public IConfig Config
      {
         get
         {
            return config;
         }
      }
      public dorlafen.Interfaces.ITimeConvertor TimeConvertor
      {
         get
         {
            return timeConvertor;
         }
      }
      public ExtensionChecker ExtensionChecker
      {
         get
         {
            return extensionChecker;
         }
      }
      public IUserInfoProvider UserInfoProvider
      {
         // The active case, read without sync, so it can be null or can change right after it is
         // read.
         get
         {
            return activeCase;
         }
      }
      public IExifProvider ExifProvider
      {
         get
         {
            return exifProvider;
         }
      }
      public IDataProviderManager DataProviderManager
      {
         get
         {
            return dataProviderManager;
         }
      }
      public TaskPool TaskPool
      {
         get
         {
            return taskPool;
         }
      }
      public string CaseProduct
      {
         get
         {
            // Product of the active case, set together with it and cleared when it closes.
            return caseProduct;
         }
      }
      public FreeSpaceMonitor FreeSpaceMonitor
      {
         get
         {
            return freeSpaceMonitor;
         }
      }
      ////////////////////////////////////////////////////////////////////////////
      // Operations with active Case
      // ActiveCase is used with lock statement. It means that only one thread
      // could operate with active case node, a wrong value could be randomly
      // selected by other one threads
      // Note: ActiveCaseChanged could be called in diffirent thread
      ////////////////////////////////////////////////////////////////////////////
      public bool GetActiveCase(out Case activeCase)
      {
         // Reads the field without sync. The out value is a snapshot that may already be closing,
         // and false means no case is open at that moment.
         activeCase = this.activeCase;
         return activeCase != null;
      }
      public void GetActiveCaseThrow(out Case activeCase)
      {
         // Takes the same snapshot as GetActiveCase, but throws CaseClosedException when no case
         // is open.
         activeCase = this.activeCase;
         if (activeCase == null)
         {
            throw new CaseClosedException();
         }
      }
      public Case ActiveCase
      {
         // Closing the old case and installing the new one happen in two separate sync sections.
         // Between them activeCase is null, so other threads see no open case rather than one
         // being disposed.
         set
         {
            Case foundActiveCase = null;
            CaseDelegate caseDelegate;
            // Если массив станет другим, надо заменить и lock(this) на lock(invocatinList)
            lock (sync)
            {
               // Assigning the current case again, null over null included, changes nothing and
               // raises no events.
               if (activeCase == value)
               {
                  return;
               }
               if (activeCase != null)
               {
                  // The old case is flagged as closing before it is detached.
                  activeCase.SetIsClosing();

                  foundActiveCase = activeCase;
                  activeCase = null;
                  caseProduct = null;
               }
            }
            if (foundActiveCase != null)
            {
               // Closing handlers and Dispose run outside sync.
               OnActiveCaseClosing(foundActiveCase);
               foundActiveCase.Dispose();
               // Reading Info after Dispose may throw; in that case the trace line is skipped.
               try
               {
                  Trace.WriteLine(string.Format("Case \"{0}\" closed", foundActiveCase.Info.CaseName));
               }
               catch (Exception)
               {
               }
            }

            lock (sync)
            {
               this.activeCase = value;
               if (this.activeCase != null)
               {
                  // caseProduct follows the new case; assigning null leaves it null from the
                  // closing step.
                  caseProduct = this.activeCase.Info.Product;
               }
               if (ActiveCaseChanged != null)
               {
                  lock (this)
                  {
                     // Each ActiveCaseChanged handler is started separately on the thread pool
                     // with BeginInvoke. Handlers therefore run on other threads in no set order,
                     // and each gets the case assigned here even if it changes again before they
                     // run.
                     foreach (Delegate del in ActiveCaseChanged.GetInvocationList())
                     {
                        caseDelegate = (CaseDelegate)del;
                        caseDelegate.BeginInvoke(this.activeCase, null, null);
                     }
                  }
               }
            }
         }
      }
   }
}
