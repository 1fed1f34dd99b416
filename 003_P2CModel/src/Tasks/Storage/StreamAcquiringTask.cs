/*
 * Copies one named stream of a storage into a file, as a task that can be persisted and restored.
 * A task built from a storage node clones the node's storage and takes its timestamps. A restored
 * task has no storage, and WorkFunc reopens it by URL. WorkFunc logs the start, runs
 * AcquireStreamFromStorage, then fills in the timestamps from the storage. Unless the target is a
 * P2x path, it writes an MD5, and it then applies the times and the read-only attribute. The
 * current file position is tracked through progress callbacks and saved with the task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;
using P2CModel.Model;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;
using P2CModel.Utils;
using dorlafen.Interfaces;

namespace P2CModel.Tasks.Storage
{
public class StreamAcquiringTask : BaseStreamAcquiringTask
{
#region Serialization
    [Serializable()]
    public class StreamAcquiringTaskSerInfo : TaskSerializationInfo
    {
        public string StorageURL;
        public string StreamName;
        public string FilePath;
        public long FilePos;
        public string ProgressMessage;
        public DateTime? CreationTime;
        public DateTime? LastAccessTime;
        public DateTime? LastModificationTime;
        public DateTime? ChangeTime;

        public StreamAcquiringTaskSerInfo() : base()
        {            
        }
        public StreamAcquiringTaskSerInfo(StreamAcquiringTask task):base(task)
        {
            StorageURL = task.storageURL;
            StreamName = task.streamName;
            FilePath = task.filePath;
            FilePos = task.filePos;
            ProgressMessage = task.Info.Progress;
            CreationTime = task.creationTime;
            LastAccessTime = task.lastAccessTime;
            LastModificationTime = task.lastModificationTime;
            ChangeTime = task.changeTime;
        }
    }
#endregion
    const int bufferSize = 0x19000;
    const int msDiffUpdate = 1000;
    
    string storageURL = "";
    string streamName = "";
    string filePath = "";
    long filePos = 0;

    DateTime? creationTime = null;
    DateTime? lastAccessTime = null;
    DateTime? lastModificationTime = null;
    DateTime? changeTime = null;

    /// <summary>
    /// These static strings are loaded once, when the type is first used, so the main model's
    /// ResourceManager must exist by then.
    /// </summary>
    static string strName =
        Model.Model.MainModel.ResourceManager.
            GetMessage("StreamAcquiringTask.Name");
    static string strStorageNavigation =
        Model.Model.MainModel.ResourceManager.
            GetMessage("StreamAcquiringTask.StorageNavigation");
    static string strAcquiring =
        Model.Model.MainModel.ResourceManager.
            GetMessage("StreamAcquiringTask.Acquiring");
    static string strCantNavigate =
        Model.Model.MainModel.ResourceManager.GetMessage("CantNavigateToURL");
    static string strCantRestoreAcquiring =
        Model.Model.MainModel.ResourceManager.
            GetMessage("CantRestoreAcquiring");

    StorageWrapper storageToAcquire;
    List<IDisposable> objectsToDispose = null;
    
    /// <summary>
    /// Restores a task in the stopped state. storageToAcquire stays null until WorkFunc opens it
    /// from the URL.
    /// </summary>
    public StreamAcquiringTask(StreamAcquiringTaskSerInfo serInfo) : base(serInfo)
    {
        storageURL = serInfo.StorageURL;
        SetStoppedState(serInfo);
        streamName = serInfo.StreamName;
        filePath = serInfo.FilePath;
        filePos = serInfo.FilePos;
        taskInfo.Progress = serInfo.ProgressMessage;
        taskInfo.Name = strName;
        taskInfo.Source = string.Format("{0}/Stream - [{1}]", storageURL, streamName);
        taskInfo.Destination = filePath;
        creationTime = serInfo.CreationTime;
        lastAccessTime = serInfo.LastAccessTime;
        lastModificationTime = serInfo.LastModificationTime;
        changeTime = serInfo.ChangeTime;
    }
    public StreamAcquiringTask(StorageNode storageNode,
        string streamName, string filePath)
    {
        // A clone is taken so that this task owns its own storage object. Dispose releases that
        // clone.
        storageToAcquire = storageNode.Storage.Clone();
        StorageFileNode storageFileNode = storageNode as StorageFileNode;
        // Timestamps are taken, as UTC, only from a StorageFileNode. For other nodes they stay
        // null until WorkFunc reads them from the storage.
        if (storageFileNode != null)
        {
            if (storageFileNode.CreationTime != null)
            {
                this.creationTime = storageFileNode.CreationTime.ValueUtc;
            }
            if (storageFileNode.LastAccessTime != null)
            {
                this.lastAccessTime = storageFileNode.LastAccessTime.ValueUtc;
            }
            if (storageFileNode.LastModificationTime != null)
            {
                this.lastModificationTime = storageFileNode.LastModificationTime.ValueUtc;
            }
            if (storageFileNode.ChangeTime != null)
            {
                this.changeTime = storageFileNode.ChangeTime.ValueUtc;
            }
            
        }
        storageURL = storageNode.URL;
        this.streamName = streamName;
        this.filePath = filePath;
        taskInfo.Name = strName;
        taskInfo.Source = string.Format("{0}/Stream - [{1}]", storageURL, streamName);
        taskInfo.Destination = filePath;
    }

    /// <summary>
    /// The position is reset to 0 on each start, so acquisition begins at offset 0 even when a
    /// position was restored from serialization.
    /// </summary>
    protected override bool BeforeStart()
    {
        filePos = 0;
        return true;
    }

    /// <summary>
    /// base.Dispose runs before the storage clone is released.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        if (storageToAcquire != null)
        {
            storageToAcquire.Dispose();
            storageToAcquire = null;
        }
    }
    protected override void DisposeObjects()
    {
        // The objects opened by URLNavigator are released under syncTask, and the list is cleared
        // so they are not released twice.
        lock(syncTask)
        {
            URLNavigator.ClearObjectsToDispose(objectsToDispose);
            objectsToDispose = null;
        }
    }
   
    #region BaseStreamAcquiringTask methods
    protected override void WorkFunc()
    {
        //for de-serialized task open storage
        if (storageToAcquire == null)
        {
            try
            {  
                // A native failure while reopening the storage is rethrown with the localized
                // "can't restore" message, keeping the original exception as the inner one. Other
                // exceptions propagate unchanged.
                storageToAcquire = URLNavigator.OpenStorageByURL(storageURL,
                    out objectsToDispose);
            }
            catch (BaseNativeException e)
            {
                throw new Exception(strCantRestoreAcquiring, e);
            }
        }        
        
        StringBuilder builder = new StringBuilder();
        string header =
            Model.Model.MainModel.ResourceManager.GetHeader("Acquiring");

        builder.Append("Starting the acquisition task for source(s):\r\n\t    ");
        builder.Append(storageURL);
        builder.Append("/");
        builder.Append("\r\n\t    Destination folder:\r\n\t    ");
        builder.Append(Path.GetDirectoryName(filePath));

        System.Diagnostics.Trace.WriteLine(builder.Replace("\t", "    ").ToString(), header);

        // The builder is emptied each time so that it can be reused for the next log line.
        builder.Remove(0, builder.Length);
        builder.Append("The acquisition task started");
        System.Diagnostics.Trace.WriteLine(builder.ToString(), header);
        
        // AcquireStreamFromStorage can change filePath through ref, so the destination shown in
        // the task info is updated from it afterwards.
        if (AcquireStreamFromStorage(storageToAcquire, streamName, ref filePath, filePos))
        {
            taskInfo.Destination = filePath;

            // Each timestamp is read from the storage by attribute name and may replace the value
            // taken from the node.
            ReadDate(storageToAcquire, "creation_time", ref creationTime);
            ReadDate(storageToAcquire, "last_access_time", ref lastAccessTime);
            ReadDate(storageToAcquire, "last_modification_time", ref lastModificationTime);
            ReadDate(storageToAcquire, "last_change_time", ref changeTime);

            // No MD5 is written for P2x paths.
            if (!NativeUtils.IsP2xPath(filePath))
            {                
                WriteFileMD5(filePath);
            }
            NativeUtils.SetFileInfo(filePath, creationTime.Value, lastAccessTime.Value,
                                            lastModificationTime.Value, changeTime.Value, FileAttributes.ReadOnly);
        }
        builder.Remove(0, builder.Length);
        builder.Append("The acquisition task ");
        // The closing log line follows the task state. Any state other than error or stopped is
        // reported as finished.
        switch (TaskState)
        {
            case TaskState.tsError:
                builder.Append("finished with error. ");
                break;
            case TaskState.tsStopped:
                builder.Append("stopped. ");
                break;
            case TaskState.tsFinished:
            default:
                builder.Append("finished. ");
                break;
        }
        builder.Append(" - 1 file acquired.");

        System.Diagnostics.Trace.WriteLine(builder.ToString(), header);
    }

    /// <summary>
    /// There is no session id, so an empty string is returned.
    /// </summary>
    public override string SessionId
    {
        get
        {
            return "";
        }
    }
    /// <summary>
    /// The current position is stored so that a task saved mid-copy records how far it got.
    /// </summary>
    protected override void OnStreamAcquiringProgress(
          long filePos, long fileLength)
    {
        this.filePos = filePos;
        base.OnStreamAcquiringProgress(filePos, fileLength);
    }
    #endregion

    #region ITask members
    public override string IconName
    {
        get { return "export"; }
    }
    public override bool IsSerializable
    {
        get
        {
            return true;
        }
    }
    public override string TaskSerializationInfo
    {
        get
        {
            return Serializer<StreamAcquiringTaskSerInfo>.Serialize(
                new StreamAcquiringTaskSerInfo(this));
        }
    }
    public override bool IsAgentTask
    {
        get
        {
            return false;
        }
    }
    #endregion
    public class StreamAcquiringTaskCreator : ITaskCreator
    {
        /// <summary>
        /// Rebuilds the task from its serialized value alone; taskData.Id is not used.
        /// </summary>
        public ITask Create(dorlafen.Interfaces.CaseDB.Task taskData)
        {
            StreamAcquiringTaskSerInfo serInfo =
                Serializer<StreamAcquiringTaskSerInfo>.Deserialize(taskData.Value);
            StreamAcquiringTask task = new StreamAcquiringTask(serInfo);
            return task;
        }
    }
}
}
