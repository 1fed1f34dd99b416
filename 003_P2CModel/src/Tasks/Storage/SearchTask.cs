/*
 * Runs a search over storage nodes as a session task that can be queued, paused, resumed,
 * persisted and restored. One of three constructors builds the SearchHelper, from a live node,
 * from a URL reopened into a new storage node, or from serialized info. The helper holds the
 * settings and results, and the task forwards progress, errors and state changes to it. Start asks
 * the helper to prepare; its callback opens a FindSession, saves the task state and starts the
 * session. Dispose detaches every event handler the constructors attached and releases what the
 * URL constructor opened.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;
using P2CModel.Sessions;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;

using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using UtilsLib.Generic;

namespace P2CModel.Tasks.Storage
{
public class SearchTask : SessionTask, ISearchStarter
{
    /// <summary>
    /// Name, URL and name path are kept so that CreateNew can rebuild the task from the URL once
    /// the base node is gone, and so that the serialized info can record them.
    /// </summary>
    string nodeName;
    string url;
    string namePath;
    List<string> baseNodeTypes;

    SearchHelper searchHelper;
    
    /// <summary>
    /// Set only by the URL constructor, which creates this node itself; Dispose releases it.
    /// </summary>
    private INode nodeToDispose = null;

    private StorageWrapper storage = null;
    /// <summary>
    /// Filled by URLNavigator.OpenStorageByURL and released through
    /// URLNavigator.ClearObjectsToDispose, in the constructor's catch block or in Dispose.
    /// </summary>
    private List<IDisposable> objectsToDispose = null;

    /// <summary>
    /// Builds a ready task over an existing node, whose type list is gathered recursively by
    /// GetTypes. The node's owner keeps control of it, so the task only listens for its disposal.
    /// </summary>
    public SearchTask (INode node):
            base(Model.Model.MainModel.Config.EnableTaskQueue)
    {
        Case mCase;
        Model.Model.MainModel.GetActiveCaseThrow(out mCase);
        nodeName = node.Name;
        url = node.URL;
        namePath = node.NamePath;
        taskInfo.Source = url;
        taskInfo.Progress = "";

        searchHelper = new SearchHelper(this, node, mCase.Provider);
        baseNodeTypes = GetTypes(searchHelper.BaseNode);
        taskInfo.Name = searchHelper.TaskName;
        taskState = TaskState.tsReady;
        //User can close the search task without closing 
        //the case. (removing, renuming etc).
        ((ICallDisposable)searchHelper.BaseNode).Disposed += 
            new ICallDisposableDelegate(baseNode_Disposed);
        searchHelper.Error += new ErrorDelegate(searchHelper_Error);
        searchHelper.ManySearchResult +=
            new ManySearchResultDelegate(searchHelper_ManySearchResult);

        Model.Model.MainModel.ActiveCaseClosing +=
            new CaseDelegate(MainModel_ActiveCaseClosing);
    }

    /// <summary>
    /// Opens the storage at the URL and wraps it in a new storage node that uses the local
    /// connection. If OpenStorageByURL returns null, nothing else is set and searchHelper stays
    /// null. If anything throws, the opened storage and helper objects are released and the
    /// exception is only traced.
    /// </summary>
    public SearchTask (string url, string namePath):
            base(Model.Model.MainModel.Config.EnableTaskQueue)
    {
        try
        {
            Case mCase;
            Model.Model.MainModel.GetActiveCaseThrow(out mCase);
            ObjectRef<URLNavigator.OpenByURLParam> param =
                new ObjectRef<URLNavigator.OpenByURLParam>(null);
            storage = URLNavigator.OpenStorageByURL(url, out objectsToDispose, param);
            if (storage != null)
            {
                // param.Value is filled by OpenStorageByURL and supplies the plugin node that the
                // factory needs for this storage type.
                StorageNode node =
                    Model.Model.MainModel.StorageNodeFactory.CreateNode(
                        storage.StorageType, param.Value.PluginNode, storage);
                Connection connection = null;                
                connection = Model.Model.MainModel.ConnectionManager.LocalConnection;
                node.InjectionInit(connection, url, namePath);
                nodeName = node.Name;
                this.url = node.URL;
                this.namePath = namePath;
                taskInfo.Source = node.URL;
                taskInfo.Progress = "";

                searchHelper = new SearchHelper(this, node, mCase.Provider);

                baseNodeTypes = NodeTypeAttribute.GetNodeTypes(searchHelper.BaseNode);
                taskInfo.Name = searchHelper.TaskName;
                taskState = TaskState.tsReady;
                //User can close the search task without closing 
                //the case. (removing, renuming etc).
                ((ICallDisposable)searchHelper.BaseNode).Disposed +=
                    new ICallDisposableDelegate(baseNode_Disposed);
                searchHelper.Error += new ErrorDelegate(searchHelper_Error);
                searchHelper.ManySearchResult +=
                    new ManySearchResultDelegate(searchHelper_ManySearchResult);

                // This task created the node, so it must dispose of it. The first constructor
                // never sets this field.
                nodeToDispose = node;
                
                Model.Model.MainModel.ActiveCaseClosing +=
                    new CaseDelegate(MainModel_ActiveCaseClosing);
            }
        }
        // Just don't create object
        catch (Exception e)
        {
            if (storage != null)
            {
                storage.Dispose();
                storage = null;
            }

            URLNavigator.ClearObjectsToDispose(objectsToDispose);
            objectsToDispose = null;

            Trace.WriteLine(e);
        }
    }

    /// <summary>
    /// Restores a persisted task in the stopped state under its stored id. Unlike the other
    /// constructors, it does not subscribe to the base node's Disposed event.
    /// </summary>
    internal SearchTask (SearchSerInfo serInfo, int id):
            base(serInfo, Model.Model.MainModel.Config.EnableTaskQueue)
    {
        nodeName = serInfo.NodeName;
        url = serInfo.URL;
        taskInfo.Source = url;
        taskInfo.Progress = "";
        SetStoppedState(serInfo);
        this.id = id;
        baseNodeTypes = serInfo.BaseNodeTypes;
        Model.Model.MainModel.ActiveCaseInterlockedAccess(delegate(Case _case)
        {
            searchHelper = new SearchHelper(this, serInfo, _case);
            // Search results saved with the task are dropped, and the cleared state is written
            // back at once, so the stored copy and the new helper agree.
            if (serInfo.SearchResults.Count > 0)
            {                
                serInfo.SearchResults.Clear();
                Model.Model.MainModel.TaskPool.SaveTaskState(this, _case);
            }
        });
        taskInfo.Name = searchHelper.TaskName;
        searchHelper.Error += new ErrorDelegate(searchHelper_Error);
        searchHelper.ManySearchResult +=
            new ManySearchResultDelegate(searchHelper_ManySearchResult);

        Model.Model.MainModel.ActiveCaseClosing +=
            new CaseDelegate(MainModel_ActiveCaseClosing);
        BuildProgressStr();
    }

    public ISearchProcessor SearchProcessor
    {
        get { return searchHelper; }
    }
    public List<string> BaseNodeTypes
    {
        get { return baseNodeTypes; }
    }
    public string NodeName
    {
        get { return nodeName; }
    }
    public string URL
    {
        get { return url; }
    }
    public SearchInfo SearchInfo
    {
        get { return searchHelper.SearchInfo; }
    }
    #region SessionTask
    /// <summary>
    /// Does nothing while a session already exists. The whole preparation runs under the sync lock,
    /// and any exception goes to OnException instead of propagating.
    /// </summary>
    public override void Start()
    {
        lock(sync)
        {   
            try
            {
                if (session == null)
                {
                    searchHelper.Start(delegate(Connection connection, 
                        List<StorageWrapper> storages,
                        List<UserContext> contexts, byte[] buffer)
                    {
                        // From here on, the code runs in the callback the helper invokes once the
                        // connection, storages, contexts and buffer for the search are ready.
                        OnUpdate(TaskState.tsQueuedToRun);
                        OnStateChanged(TaskState.tsQueuedToRun);
                        
                        FindSession session = new FindSession(connection);
                        HookToSession(session);
                        // The state is saved and the provider's data for this id is cleared before
                        // the session starts. This way, results from an earlier run under the same
                        // id do not mix with new ones.
                        Model.Model.MainModel.TaskPool.SaveTaskState(this);
                        
                        searchHelper.Provider.ClearTaskData(id); 
                        searchHelper.Id = id;

                        StringBuilder strBuilder = new StringBuilder();
                        strBuilder.Append("Starting search task for source(s):");
                        foreach(INode node in searchHelper.NodesToSearchIn)
                        {
                            strBuilder.Append("\r\n\t    ");
                            strBuilder.Append(node.URL);
                        }
                        strBuilder.Append("\r\n\t");
                        strBuilder.Append(searchHelper.SearchInfo.ToString().
                            Replace("\t", "\t    "));

                        // Records the mount points involved, keyed by name, so a repeated name
                        // keeps the last node. The first CaseNode met adds all of its mount-point
                        // children, and the break then skips the remaining nodes. A StorageNode
                        // adds only its own mount point.
                        if (searchHelper.NodesToSearchIn.Count > 0)
                        {
                            foreach(INode node in searchHelper.NodesToSearchIn)
                            {
                                Nodes.CaseNode caseNode = node as Nodes.CaseNode;
                                if (caseNode != null)
                                {
                                    foreach(INode subNode in caseNode.Nodes)
                                    {
                                        Nodes.Storage.MountPointNode mountPoint = 
                                            subNode as Nodes.Storage.MountPointNode;
                                        if (mountPoint != null)
                                        {
                                            mapMountPointNodes[mountPoint.Name] =
                                                mountPoint;
                                        }
                                    }
                                    break;
                                }
                                StorageNode strg = node as StorageNode;
                                if (strg != null && strg.MountPointNode != null)
                                {
                                    mapMountPointNodes[strg.MountPointNode.Name] = 
                                        strg.MountPointNode;
                                }
                            }
                        }
                        
                        // Observer callbacks are set to non-async mode before the session starts.
                        session.SessionObserver.AsyncMod = false;
                        session.Start(storages, contexts, buffer);
                        // Tabs are replaced with four spaces, so the log text does not depend on
                        // tab width.
                        Trace.WriteLine(strBuilder.Replace("\t", "    ").ToString(),
                            SearchHelper.strCategorySearch);
                    });
                    BuildProgressStr();
                }
            }
            catch(Exception e)
            {
                OnException(e);
            }
        }
    }
    public override void Stop()
    {
        // The helper's pre-run preparation is stopped first, because a task that is still
        // preparing has no session for base.Stop to end.
        searchHelper.StopPrepareToRun();
        base.Stop();
    }
    /// <summary>
    /// Each subscription made by the constructors is removed here. Removing with a new CaseDelegate
    /// works because delegates compare equal by target and method. base.Dispose runs in finally,
    /// even if this cleanup throws.
    /// </summary>
    public override void Dispose()
    {
        try
        {
            // The deserializing constructor may leave BaseNode null and never subscribes to it,
            // hence the check.
            if (searchHelper.BaseNode != null)
            {
                ((ICallDisposable)searchHelper.BaseNode).Disposed -= baseNode_Disposed;
            }
            Model.Model.MainModel.ActiveCaseClosing -=
                new CaseDelegate(MainModel_ActiveCaseClosing);
            searchHelper.Error -= searchHelper_Error;
            searchHelper.ManySearchResult -= searchHelper_ManySearchResult;
            searchHelper.Dispose();

            URLNavigator.ClearObjectsToDispose(objectsToDispose);
            objectsToDispose = null;
            if (nodeToDispose != null)
            {
                nodeToDispose.Dispose();
                nodeToDispose = null;
            }
        }
        finally
        {
            base.Dispose();
        }
    }
    #endregion
    /// <summary>
    /// While the task is running, the call is ignored, so a running search keeps writing to the
    /// provider it started with.
    /// </summary>
    public override void UpdateProvider(IDataProvider provider)
    {
        if (!TaskStates.IsRunning(TaskState))
        {
            searchHelper.Provider = provider;
        }
    }
    #region ITask
    public override string IconName
    {
        get { return searchHelper.ImageName; }
    }
    public override string TaskName
    {
        get { return searchHelper.TaskName; }
    }
    public override bool IsAgentTask
    {
        get { return true; }
    }
    public override bool IsSerializable
    {
        get { return true; }
    }
    public override string TaskSerializationInfo
    {
        get
        {
            return Serializer<SearchSerInfo>.Serialize(new SearchSerInfo(this));
        }
    }
    #endregion
    #region SessionTask overrides
    /// <summary>
    /// Progress that arrives before the task has started is dropped. Otherwise the data goes to the
    /// helper, and the progress text is rebuilt only when the helper's queue reports a change.
    /// </summary>
    protected override void ProcessProgress(byte[] data)
    {
        try
        {
            if (TaskStates.IsNotStarted(taskState))
            {
                return;
            }
            
            searchHelper.OnProgress(data);
            
            UpdateProgressQueue();
        }
        catch(Exception e)
        {
            OnException(e);
        }
    }
    
    /// <summary>
    /// Pending progress is applied first, so the logged line and the final progress text include
    /// the last results.
    /// </summary>
    protected override void OnError(string message)
    {
        UpdateProgressQueue();
        BuildProgressStr();

        Trace.WriteLine(String.Format("Search task finished with error \"{0}\" - {1}",
            message, taskInfo.Progress), SearchHelper.strCategorySearch);
        base.OnError (message);
    }
    protected override void OnStopped()
    {
        UpdateProgressQueue();
        Trace.WriteLine("Search task stopped - " + taskInfo.Progress,
            SearchHelper.strCategorySearch);
        OnStateChanged(TaskState.tsStopped);
    }
    protected override void OnFinished()
    {
        UpdateProgressQueue();
        Trace.WriteLine("Search task finished - " + taskInfo.Progress,
            SearchHelper.strCategorySearch);
        OnStateChanged(TaskState.tsFinished);
    }
    protected override void SessionObserver_Started ()
    {
        Trace.WriteLine("Search task started", SearchHelper.strCategorySearch);
        base.SessionObserver_Started();
    }
    protected override void SessionObserver_Paused()
    {
        base.SessionObserver_Paused();
        OnStateChanged(TaskState);
    }
    protected override void SessionObserver_Resumed()
    {
        base.SessionObserver_Resumed();
        OnStateChanged(TaskState);
    }    
    /// <summary>
    /// The error text is the ASCII-decoded payload, or "Unknown error" when the payload is null or
    /// empty. A text that starts with "SearchSessionUser." is treated as a resource key: it is
    /// replaced by its localized message, which is also passed to the helper.
    /// </summary>
    protected override void SessionObserver_FinishedWithError(byte[] data)
    {
        lock(syncObserver)
        {
            string strMessage = @"Unknown error";
            if (data != null && data.Length > 0)
            {
                strMessage = Encoding.ASCII.GetString(data);
            }
            if (strMessage.StartsWith("SearchSessionUser."))
            {            
                strMessage = Model.Model.MainModel.ResourceManager.
                    GetMessage(strMessage);
                OnError(strMessage);
                searchHelper.OnSearchUserMessage(strMessage);
            }
            else
            {
                OnError(strMessage);
            }
        }
    }
    #endregion
    #region ITask overrides
    /// <summary>
    /// The helper is told about the resume only when a session exists, meaning the search actually
    /// ran.
    /// </summary>
    public override void Resume()
    {
        if (session != null)
        {
            searchHelper.OnResume();
        }
        base.Resume();
    }
    protected override void OnRestarted()
    {
        searchHelper.OnRestarted();                
    }
    #endregion
    /// <summary>
    /// The finished flag is read under syncTask, but the helper is called outside that lock, so the
    /// helper's handler does not run while the lock is held.
    /// </summary>
    protected override void OnStateChanged()
    {
        bool isFinished = false;
        lock(syncTask)
        {
            isFinished = TaskStates.IsFinished(taskState);
        }
        searchHelper.OnStateChanged(isFinished);
        base.OnStateChanged();                
    }
    
    /// <summary>
    /// Closing the active case stops any search that has not finished.
    /// </summary>
    private void MainModel_ActiveCaseClosing (Case _case)
    {
        try
        {
            if (!TaskStates.IsFinished(taskState))
            {
                Stop();
            }
        }
        catch(Exception e)
        {
            OnException(e);
        }
    }
    
    private void searchHelper_Error(Exception ex)
    {
        OnException(ex);
    }

    /// <summary>
    /// When the helper reports too many results, a search still in progress updates its progress
    /// text, pauses, and lets the main model react. Finished tasks ignore the signal.
    /// </summary>
    private void searchHelper_ManySearchResult()
    {
        try
        {
            if (!TaskStates.IsFinished(taskState))
            {
                BuildProgressStr();
                Pause();
                Model.Model.MainModel.OnManyResultSearchReached(this);
            }
        }
        catch(Exception e)
        {
            OnException(e);
        }
    }
    
    /// <summary>
    /// The base node's disposal also disposes this task, because the search has nothing left to run
    /// on.
    /// </summary>
    private void baseNode_Disposed(ICallDisposable node)
    {
        try
        {
            Dispose();
        }
        catch(Exception e)
        {
            OnException(e);
        }
    }
    /// <summary>
    /// A StorageNode returns its own node types. Any other node returns its children's types
    /// concatenated, and a node with no children returns an empty list. For example, a case node
    /// whose two storage children have types A and B yields [A, B]; duplicates are kept.
    /// </summary>
    private List<string> GetTypes(INode node)
    {
        List<string> result = new List<string>();
        if (node is StorageNode)
        {
            return NodeTypeAttribute.GetNodeTypes(node);
        }
        else
        {
            foreach(INode childNode in node.Nodes)
            {
                result.AddRange(GetTypes(childNode));
            }
        }
        return result;
    }
    private void BuildProgressStr()
    {
        taskInfo.Progress = searchHelper.BuildProgressStr();
    }
    
    private void UpdateProgressQueue()
    {
        bool updated = searchHelper.ProcessProgressQueue();
        if (updated)
        {
            BuildProgressStr();
        }
    }
    #region ISearchStarter
    /// <summary>
    /// A task that has never started is added to the task pool. A task that has started is
    /// restarted through the pool instead.
    /// </summary>
    public void StartTask()
    {
        if (TaskStates.IsNotStarted(TaskState))
        { 
            Model.Model.MainModel.TaskPool.Add(new ITask[] { this });
        }
        else
        {        
            Model.Model.MainModel.TaskPool.Start(this);
        }
    }
    public void ResumeTask()
    {
        Resume();
    }
    /// <summary>
    /// If the base node is missing or disposed, the new task is rebuilt from the saved URL and name
    /// path. When that reopening fails, the helper stays null and the returned processor is null.
    /// </summary>
    public ISearchProcessor CreateNew()
    {
        if (searchHelper.BaseNode == null || 
            searchHelper.BaseNode.IsDisposed)
        {
            return new SearchTask(url, namePath).SearchProcessor;
        }
        
        return new SearchTask(searchHelper.BaseNode).SearchProcessor;
    }
    #endregion
    public class SearchTaskCreator : ITaskCreator
    {
        /// <summary>
        /// Rebuilds a persisted search from its serialized value and its database id.
        /// </summary>
        public ITask Create(dorlafen.Interfaces.CaseDB.Task taskData)
        {
            SearchSerInfo serInfo =
                Serializer<SearchSerInfo>.Deserialize(taskData.Value);
            SearchTask task = new SearchTask(serInfo, taskData.Id);
            return task;
        }
    }
}
}
