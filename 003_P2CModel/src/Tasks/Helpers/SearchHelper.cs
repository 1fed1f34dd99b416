/*
 * Runs one search task: it gathers the storage nodes under the chosen nodes and passes them, on a
 * worker thread, to a delegate supplied by the caller. It then turns binary progress packets into
 * running counters and stored result records. OnProgress only queues each packet under a lock on
 * dataQueue. ProcessProgressQueue later drains that queue, parses each packet, writes each result
 * through the tasks provider under the task id, and raises SearchResultsAdded and the limit
 * events. The second constructor rebuilds a finished task from saved info and recomputes hit and
 * place totals from the stored results; the worker then reopens the base node and paths from their
 * URLs if the task runs again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using dorlafen.Interfaces;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;
using P2CModel.Tasks.Storage;
using P2CModel.Utils;
using UtilsLib;
using UtilsLib.Utills;
using dorlafen.Interfaces.CaseDB;

namespace P2CModel.Tasks.Helpers
{
    public class SearchHelper : BaseTaskHelper, ISearchProcessor
    {
        /// <summary>
        /// Localized format strings, read once when the class is first used; BuildProgressStr fills
        /// them with counts formatted with separators.
        /// </summary>
        public static string strItemsFound = Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.ItemsFound");
        public static string strChatMessages = Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.ChatMessages");
        public static string strEmailMessages = Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.EmailMessages");
        public static string strFilesCount = Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.FilesCount");

        public static string strCategorySearch = Model.Model.MainModel.ResourceManager.GetMessage("Search");

        private INode baseNode;
        /// <summary>
        /// Filled through NodesToSearchIn for a fresh search, or by SearchThreadRun from
        /// pathsToSearchIn for a restored task; if it is still empty there, the thread fails with
        /// "Source is empty".
        /// </summary>
        private List<INode> nodesToSearchIn = new List<INode>();
        private string nodeName;
        private SearchInfo searchInfo = new SearchInfo();
        /// <summary>
        /// Hit threshold loaded from config in Start; once it is reached, ProcessProgressQueue
        /// raises ManySearchResult and moves the threshold to long.MaxValue, so the event fires
        /// once per run.
        /// </summary>
        private UInt64 maxSearchHitCounts = 0;

        /// <summary>
        /// Upper bound exposed through the static MaxResultsCount.
        /// </summary>
        private const int maxItemsCount = 10000;

        public event SearchUserMessageDelegate SearchUserMessage;
        public event SearchProcessorDelegate PausedOnResultsLimit;
        public event SearchProcessorDelegate ResumedOnResultsLimit;
        public event SearchResultDelegate SearchResultsAdded;
        public event SearchProcessorDelegate Restarted;
        public event SearchProcessorFlagDelegate StateChanged;
        public event SearchProcessorDelegate Disposed;
        public event ManySearchResultDelegate ManySearchResult;


        private int chatMessages = 0;
        private int ieMessages = 0;
        private int emailMessages = 0;
        private int filesCount = 0;
        private int regCount = 0;
        private int itemsCount = 0;
        private UInt64 placesCount = 0;
        private UInt64 hitsCount = 0;
        /// <summary>
        /// Task id used as the key for all provider storage; it stays -1 until it is set through Id
        /// or by the restoring constructor.
        /// </summary>
        private int id = -1;
        private ITasksProvider provider;
        /// <summary>
        /// Set when a progress packet ends with a true flag and cleared by OnResume; each change
        /// raises the matching paused or resumed event.
        /// </summary>
        private bool maxResultsCounterReached = false;
        /// <summary>
        /// Packets from OnProgress wait here; this queue object is also the lock used by
        /// OnProgress, ProcessProgressQueue and the start of SearchThreadRun.
        /// </summary>
        private Queue<byte[]> dataQueue = new Queue<byte[]>();
        private Thread searchThread;

        private bool isFinished;
        private bool isStarted;
        private ISearchStarter searchStarter;
        private List<String> pathsToSearchIn = new List<String>();
        /// <summary>
        /// Objects opened while reopening nodes and storages by URL; they are released together in
        /// Dispose.
        /// </summary>
        private List<IDisposable> objectsToDispose = new List<IDisposable>();
        /// <summary>
        /// Set only by the restoring constructor; SearchThreadRun uses it to reopen baseNode when
        /// none was given.
        /// </summary>
        private string baseNodeURL;

        #region SearchHelper consructors
        /// <summary>
        /// Creates a fresh helper that has not started; nodesToSearchIn is empty and must be filled
        /// before Start, and the base node's name is captured now.
        /// </summary>
        public SearchHelper(ISearchStarter searchStarter, INode node, ITasksProvider provider)
        {
            baseNode = node;
            this.provider = provider;
            this.searchStarter = searchStarter;
            nodeName = baseNode.Name;
        }
        /// <summary>
        /// Rebuilds a finished task from saved info. If the info carries result objects, each one
        /// is added to the provider again and counted. Otherwise the results already stored under
        /// the task id are read back to count them. itemsCount ends up as the saved list's length
        /// or the provider's count, replacing serInfo.ItemsCount.
        /// </summary>
        public SearchHelper(SearchTask task, SearchSerInfo serInfo, Case _case)
        {
            searchStarter = task;
            searchInfo = serInfo.SearchInfo;
            itemsCount = serInfo.ItemsCount;
            provider = _case.Provider;
            id = task.Id;
            nodeName = serInfo.NodeName;
            pathsToSearchIn.AddRange(serInfo.PathsToSearchIn);
            if (serInfo.SearchResults.Count > 0)
            {
                foreach (SearchResultData result in serInfo.SearchResults)
                {
                    // A result's hits are the positions summed over its sub-URLs, and its places
                    // are its sub-URL count; for example, two sub-URLs with 3 and 5 positions add
                    // 8 hits and 2 places.
                    for (int i = 0; i<result.SubUrls.Count; i++)
                        hitsCount += (UInt64)result.SubUrls[i].Positions.Count;
                    placesCount += (UInt64)result.SubUrls.Count;
                    provider.AddTaskData(task.Id, result.Serialize());
                }
                itemsCount = serInfo.SearchResults.Count;
            }
            else
            {
                itemsCount = provider.GetTaskDataCount(task.Id);
                provider.GetTaskData(task.Id, GetHitsCountFromTask);
            }
            chatMessages = serInfo.ChatMessages;
            emailMessages = serInfo.EmailMessages;
            filesCount = serInfo.FilesCount;
            ieMessages = serInfo.IeMessages;
            regCount = serInfo.RegCount;
            // Restored tasks are marked as both started and finished; OnRestarted clears the
            // finished flag if the task runs again.
            isFinished = true;
            isStarted = true;
            baseNodeURL = serInfo.URL;
        }

        /// <summary>
        /// Callback for provider.GetTaskData: it decodes one stored record, adds its positions to
        /// hitsCount and its sub-URLs to placesCount, then clears the record, since only the totals
        /// are kept. Arguments that are not TaskData are ignored.
        /// </summary>
        private void GetHitsCountFromTask(Object o)
        {
            TaskData td = o as TaskData;
            if (td != null)
            {
                using (MemoryStream mstream = new MemoryStream(td.Data))
                using (BinaryReader reader = new BinaryReader(mstream, Encoding.ASCII))
                {
                    SearchResultData SearchResultData = new SearchResultData(reader);
                    for (int i = 0; i < SearchResultData.SubUrls.Count; i++)
                        hitsCount += (UInt64)SearchResultData.SubUrls[i].Positions.Count;
                    placesCount += (UInt64)SearchResultData.SubUrls.Count;
                    SearchResultData.Clear();
                }
            }
        }
        #endregion

        #region Properties

        public INode BaseNode
        {
            get { return baseNode; }
        }

        public String NodeName
        {
            get { return nodeName; }
        }

        public ITasksProvider Provider
        {
            get { return provider; }
            set { provider = value; }
        }

        public int ItemsCount
        {
            get { return itemsCount; }
        }

        public UInt64 PlacesCount
        {
            get { return placesCount; }
        }

        public UInt64 HitsCount
        {
            get { return hitsCount; }
        }

        public List<INode> NodesToSearchIn
        {
            get { return nodesToSearchIn; }
        }

        public SearchInfo SearchInfo
        {
            get { return searchInfo; }
            set { searchInfo = value; }
        }

        public bool MaxResultsCounterReached
        {
            get { return maxResultsCounterReached; }
        }

        public int ChatMessages
        {
            get { return chatMessages; }
        }

        public int IeMessages
        {
            get { return ieMessages; }
        }

        public int EmailMessages
        {
            get { return emailMessages; }
        }
        /// <summary>
        /// Get count of found files
        /// </summary>
        public int FilesCount
        {
            get { return filesCount; }
        }

        public int RegCount
        {
            get { return regCount; }
        }

        public bool IsFinished
        {
            get { return isFinished; }
        }

        public bool IsStarted
        {
            get { return isStarted; }
        }

        public ISearchStarter SearchStarter
        {
            get { return searchStarter; }
        }
        #endregion

        #region Serialize & Deserialize SearchResultData


        /// <summary>
        /// Reads every stored record for the task in the active case. Path, Name and sub-URLs are
        /// blanked on each copy, so of the stored fields only Url and Type reach the caller.
        /// </summary>
        public static IEnumerable<SearchResultData> GetAllResults(int taskId)
        {
            Case _case;
            Model.Model.MainModel.GetActiveCaseThrow(out _case);
            List<SearchResultData> results = new List<SearchResultData>();

            _case.Provider.GetTaskData(taskId, delegate(Object arg)
                                                   {
                                                       TaskData taskData = (TaskData)arg;
                                                       SearchResultData result = SearchResultData.Deserialize(taskData.Data);
                                                       result.Path = String.Empty;
                                                       result.Name = String.Empty;
                                                       result.SubUrls.Clear();
                                                       results.Add(result);
                                                   });
            return results;
        }

        public static int MaxResultsCount()
        {
            return maxItemsCount;
        }

        public static int GetAllResultsCount(int taskId)
        {
            Case _case;
            Model.Model.MainModel.GetActiveCaseThrow(out _case);

            int result = _case.Provider.GetTaskDataCount(taskId);
            return result;
        }

        #endregion

        /// <summary>
        /// Built from nodesToSearchIn the first time it is read while empty. After that the cached
        /// list is returned even if nodesToSearchIn changes; for restored tasks the constructor has
        /// already filled it.
        /// </summary>
        public List<String> PathsToSearchIn
        {
            get
            {
                if (pathsToSearchIn.Count == 0)
                    foreach (INode node in nodesToSearchIn)
                    {
                        pathsToSearchIn.Add(node.Path);
                    }
                return pathsToSearchIn;
            }
        }

        #region ISerializableTask Members

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string ImageName
        {
            get
            {
                return SearchInfo.SearchMode == SearchModesEnum.FullTextSearch
                           ? "index_view"
                           : "search";
            }
        }

        public string TaskName
        {
            get
            {
                return Model.Model.MainModel.ResourceManager.GetMessage(SearchInfo.SearchMode == SearchModesEnum.FullTextSearch
                                               ? "KeywordSearchTask.Name"
                                               : "SearchTask.Name");
            }
        }
        #endregion

        /// <summary>
        /// Reads the hit threshold from config, zeroes every counter and the limit flag, then runs
        /// SearchThreadRun on a new thread with the delegate as its argument.
        /// </summary>
        public void Start(SearchStartDelegate actionDelegate)
        {
            maxSearchHitCounts = Model.Model.MainModel.Config.SearchMaxHitResults;

            chatMessages = 0;
            emailMessages = 0;
            filesCount = 0;
            ieMessages = 0;
            regCount = 0;
            itemsCount = 0;
            placesCount = 0;
            hitsCount = 0;
            BuildProgressStr();
            maxResultsCounterReached = false;
            searchThread = new Thread(SearchThreadRun);
            searchThread.Start(actionDelegate);
        }

        /// <summary>
        /// Aborts the worker thread if it is still running and waits for it to end; SearchThreadRun
        /// catches ThreadAbortException, so the abort ends it without calling OnError.
        /// </summary>
        public void StopPrepareToRun()
        {
            if (searchThread != null && searchThread.IsAlive)
            {
                searchThread.Abort();
                searchThread.Join();
            }
        }

        /// <summary>
        /// Worker body: it restores missing nodes from saved URLs, collects every storage node
        /// beneath the search nodes, and ensures each has an open storage wrapper. It then calls
        /// the start delegate once with the first storage's connection, the wrappers and user
        /// contexts in matching order, and a buffer built by searchInfo. Failures other than an
        /// abort go to OnError.
        /// </summary>
        private void SearchThreadRun(object obj)
        {
            try
            {
                if (baseNode == null)
                {
                    baseNode = NodeUtils.OpenNodeByURL(baseNodeURL, objectsToDispose);
                    if (baseNode == null)
                        throw new Exception("Unable to restart saved task");
                }
                if (nodesToSearchIn.Count == 0)
                {
                    foreach (string path in pathsToSearchIn)
                        try
                        {
                            // Saved paths lack the p2c prefix, so it is added back to form a URL;
                            // a path that fails to open is logged and skipped, and only a list
                            // where every path failed stops the run.
                            nodesToSearchIn.Add(NodeUtils.OpenNodeByURL(ProjectsDefinition.p2c_prefics + path, objectsToDispose));
                        }
                        catch (Exception)
                        {
                            Trace.WriteLine("Unable to restore node with next path: " + path); 
                        }
                    if (nodesToSearchIn.Count ==0)
                        throw new Exception("Source is empty");
                }
                if (baseNode.IsDisposed)
                    throw new Exception("Source already destroyed");

                SearchStartDelegate actionDelegate = (SearchStartDelegate)obj;
                // Packets left over from an earlier run are discarded before the new search
                // begins.
                lock (dataQueue)
                    dataQueue.Clear();

                List<StorageNode> storageNodes = new List<StorageNode>();

                foreach (INode nodeToSearchIn in nodesToSearchIn)
                {
                    List<StorageNode> nodes = new List<StorageNode>();
                    FindStorages(nodeToSearchIn, nodes);
                    storageNodes.AddRange(nodes);
                }

                List<StorageWrapper> storageWrappers = new List<StorageWrapper>();
                List<UserContext> userContexts = new List<UserContext>();

                foreach (StorageNode storageNode in storageNodes)
                {
                    // Storage nodes disposed since the search was set up are reopened from their
                    // URL, and the objects created while opening them are kept for Dispose.
                    if (storageNode.IsDisposed)
                    {
                        List<IDisposable> objToDispose;
                        storageWrappers.Add(URLNavigator.OpenStorageByURL(storageNode.URL, out objToDispose));
                        if (objToDispose != null)
                            objectsToDispose.AddRange(objToDispose.ToArray());
                    }
                    else
                        storageWrappers.Add(storageNode.Storage);
                    userContexts.Add(storageNode.UserContext);
                }

                // With no storages there is nothing to search: the thread returns without calling
                // the delegate or raising any event.
                if (storageNodes.Count == 0)
                {
                    return;
                }
                actionDelegate(storageNodes[0].Connection, storageWrappers, userContexts, searchInfo.CreateBuffer(storageNodes));
            }
            catch (ThreadAbortException)
            {
                
            }
            catch (Exception e)
            {
                OnError(e);
            }

        }

        /// <summary>
        /// Depth-first walk that stops at each StorageNode, so storages nested inside a storage are
        /// not collected; other nodes are read on demand before their children are visited.
        /// </summary>
        private void FindStorages(INode source, List<StorageNode> dest)
        {
            StorageNode storage = source as StorageNode;
            if (storage != null)
            {
                dest.Add(storage);
                return;
            }
            if(!source.NodesReaded)
                source.Read();
            foreach (INode node in source.Nodes)
            {
                FindStorages(node, dest);
            }
        }
        /// <summary>
        /// Builds the task progress report string.
        /// </summary>
        public string BuildProgressStr()
        {
            StringBuilder progress = new StringBuilder();

            // Full-text search reports only places, while other modes report hits and then places.
            // Each optional part is added after ", " only when its count is nonzero; for example,
            // 12 hits in 3 places with 2 files gives the items text followed by the files text.
            if (SearchInfo.SearchMode == SearchModesEnum.FullTextSearch)
            {
                progress.Append(String.Format(Model.Model.MainModel.ResourceManager.GetHeader("KeywordSearchControl.strResultStatus"),
                                          NumberWithSeparator.Convert(placesCount)));
            }
            else
            {
                progress.Append(String.Format(strItemsFound, NumberWithSeparator.Convert(hitsCount), NumberWithSeparator.Convert(placesCount)));
            }
            if (filesCount > 0)
            {
                progress.Append(", ");
                progress.Append(String.Format(strFilesCount,
                                                      NumberWithSeparator.Convert(filesCount)));
            }
            if (emailMessages > 0)
            {
                progress.Append(", ");
                progress.Append(String.Format(strEmailMessages,
                                                      NumberWithSeparator.Convert(emailMessages)));
            }
            if (chatMessages > 0)
            {
                progress.Append(", ");
                progress.Append(String.Format(strChatMessages,
                                                      NumberWithSeparator.Convert(chatMessages)));
            }
                
            return progress.ToString();
        }
        /// <summary>
        /// Parses the progress data.
        /// </summary>
        /// <param name="data">The data.</param>
        private bool ParseProgressData(byte[] data)
        {
            // True when any entry reports items or any result was stored; ProcessProgressQueue
            // uses it to decide whether to check the hit threshold.
            bool itemsCounterFlag = false;
            try
            {
                List<SearchResultData> foundedListResults = new List<SearchResultData>();
                using (MemoryStream mstream = new MemoryStream(data))
                using (BinaryReader reader = new BinaryReader(mstream, Encoding.ASCII))
                {
                    // Packet layout as read here: an Int32 entry count, then for each entry Int32
                    // executor id, items count, hits, entity counter and enumerable length,
                    // followed by one encoded result when the length is positive and bytes remain;
                    // a Boolean limit flag follows all entries.
                    int found = reader.ReadInt32();
                    for (int i = 0; i < found; i++)
                    {
                        int execID = reader.ReadInt32();
                        int itemsCount = reader.ReadInt32();
                        if (itemsCount > 0)
                            itemsCounterFlag = true;
                        ulong hitscount = (ulong) reader.ReadInt32();
                        // Hits add up across packets, while the per-executor entity counters below
                        // are replaced, so each packet carries running totals for those counters.
                        hitsCount += hitscount;
                        int resultEntityCounter = reader.ReadInt32();
                        switch ((ExecutorIds) execID)
                        {
                            case ExecutorIds.exIdNEMX:
                                emailMessages = resultEntityCounter;
                                break;
                            case ExecutorIds.exIdChat:
                                chatMessages = resultEntityCounter;
                                break;
                            case ExecutorIds.exIdFS:
                                filesCount = resultEntityCounter;
                                break;
                            case ExecutorIds.exIdIE:
                                ieMessages = resultEntityCounter;
                                break;
                            case ExecutorIds.exIdReg:
                                regCount = resultEntityCounter;
                                break;
                            case ExecutorIds.exIdFullTextSearch:
                                this.itemsCount = resultEntityCounter;
                                break;
                            case ExecutorIds.exIdFilePropertyStorageSearch:
                                this.itemsCount = resultEntityCounter;
                                break;
                            default:
                                // An unknown executor id stops the rest of the packet: the
                                // exception goes to OnError, and results already stored from this
                                // packet are not announced.
                                throw new Exception("Unknown search executor ID");
                        }

                        int enumerableLen = reader.ReadInt32();
                        if (enumerableLen > 0)
                        {
                            long dataStartPosition = mstream.Position;
                            // A result is decoded only if at least two bytes remain, leaving room
                            // for the trailing limit flag.
                            if (reader.BaseStream.Position < reader.BaseStream.Length - 1)
                            {
                                SearchResultData SearchResultData = new SearchResultData(reader);
                                if (SearchResultData.SubUrls.Count != 0)
                                {
                                    // The exact bytes the result occupied are copied and stored
                                    // under the task id, and the key the provider returns becomes
                                    // the result's Id; results with no sub-URLs are read past but
                                    // not stored.
                                    int dataLen = (int)(mstream.Position - dataStartPosition);
                                    byte[] array = new byte[dataLen];
                                    Array.Copy(data, dataStartPosition, array, 0, dataLen);
                                    SearchResultData.Id = provider.AddTaskData(id, array);
                                    // Each stored result adds one item, on top of any itemsCount
                                    // set from the entity counter above, and adds its sub-URL
                                    // count to places.
                                    this.itemsCount++;
                                    placesCount += (UInt64)SearchResultData.SubUrls.Count;
                                    foundedListResults.Add(SearchResultData);
                                }
                            }
                        }
                    }

                    if (reader.ReadBoolean())
                    {
                        maxResultsCounterReached = true;
                        if (PausedOnResultsLimit != null)
                            PausedOnResultsLimit(this);
                    }
                }

                if (foundedListResults.Count > 0)
                {
                    if (SearchResultsAdded != null)
                    {
                        SearchResultsAdded(foundedListResults);
                    }
                    itemsCounterFlag = true;
                }
            }
            catch (Exception e)
            {
                OnError(e);
            }
            return itemsCounterFlag;
        }

        /// <summary>
        /// Only queues the packet, so parsing happens on whichever thread calls
        /// ProcessProgressQueue.
        /// </summary>
        public void OnProgress(byte[] data)
        {
            lock (dataQueue)
                dataQueue.Enqueue(data);
        }

        /// <summary>
        /// Drains and parses all queued packets while holding the queue lock, so OnProgress waits
        /// until parsing ends. When something was found and hits have reached the threshold,
        /// ManySearchResult fires once; for example, with a limit of 1000 reached at 1024 hits, it
        /// does not fire again this run.
        /// </summary>
        public bool ProcessProgressQueue()
        {
            bool foundSomethDataFlag = false;
            try
            {
                lock (dataQueue)
                {
                    while (dataQueue.Count > 0)
                    {
                        byte[] data = dataQueue.Dequeue();
                        foundSomethDataFlag |= ParseProgressData(data);
                    }
                }
                if (foundSomethDataFlag)
                    if (hitsCount >= maxSearchHitCounts)
                    {
                        OnManySearchResult();
                        maxSearchHitCounts = (ulong)long.MaxValue;
                    }
            }
            catch (Exception e)
            {
                OnError(e);
            }
            return foundSomethDataFlag;
        }

        /// <summary>
        /// Raises ResumedOnResultsLimit only if the limit had been reached, so a repeated call
        /// raises nothing.
        /// </summary>
        public void OnResume()
        {
            if (maxResultsCounterReached)
            {
                maxResultsCounterReached = false;
                if (ResumedOnResultsLimit != null)
                    ResumedOnResultsLimit(this);
            }
        }

        public void OnRestarted()
        {
            isStarted = true;
            isFinished = false;
            if (Restarted != null)
                Restarted(this);
        }

        public void OnStateChanged(bool finished)
        {
            isFinished = finished;
            if (StateChanged != null)
                StateChanged(this, finished);
        }

        /// <summary>
        /// Pages stored results for this task, starting after last_Id with at most maxCount,
        /// through del. An abort is rethrown, while other errors are only traced and the call
        /// returns normally.
        /// </summary>
        public void GetResults(int last_Id, int maxCount, ResultDataDelegate del)
        {
            try
            {
                provider.GetTaskData(id, last_Id, maxCount, del);
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception e)
            {
                try
                {
                    Trace.WriteLine(e);
                }
                catch
                {}
            }
        }

        public void OnSearchUserMessage(String message)
        {
            if (SearchUserMessage != null)
                SearchUserMessage(message);
        }

        /// <summary>
        /// Releases every object opened while reopening nodes or storages, then raises Disposed.
        /// </summary>
        public override void Dispose()
        {
            URLNavigator.ClearObjectsToDispose(objectsToDispose);
            if (Disposed != null)
            {
                Disposed(this);
            }
        }

        private void OnManySearchResult()
        {
            if (ManySearchResult != null)
                ManySearchResult();
        }
    }
}
