using System;
using dorlafen.Interfaces;
using System.Threading;
using UtilsLib.Generic;
using P2CModel.Model;
using System.Diagnostics;
using P2CModel.Tasks.Helpers;
using dorlafen.Interfaces.CaseDB;

namespace P2CModel.Tasks
{
    /// <summary>
    /// Class defining base task
    /// </summary>
    public abstract class BaseTask : ITask
    {
        #region ------------- Fields

        /// <summary>
        /// Task state
        /// </summary>
        protected TaskState taskState;

        /// <summary>
        /// Display name and source path...
        /// default implementation consider these values as const... (not changing)
        /// </summary>
        protected TaskInfo taskInfo = new TaskInfo();

        /// <summary>
        /// Id of the task
        /// </summary>
        protected int id = -1;

        /// <summary>
        /// Callback for companent
        /// </summary>
        private TaskDelegate stateChangedCallback;

        /// <summary>
        /// Rank of the task: 0 - high priority
        /// </summary>
        protected int rank;

        /// <summary>
        /// Deletion flag
        /// </summary>
        private bool markAsDeleted;

        /// <summary>
        /// synchronization object
        /// </summary>
        protected object syncTask = new object();

        /// <summary>
        /// synchronization object
        /// </summary>
        protected object syncStateChanged = new object();


        /// <summary>
        /// synchronization object
        /// </summary>
        protected object syncCaseClosing = new object();
        

        /// <summary>
        /// progress flag
        /// </summary>
        protected ObjectRef<bool> progressEnabled = new ObjectRef<bool>(true);

        /// <summary>
        /// updated flag
        /// </summary>
        protected ObjectRef<bool> updated = new ObjectRef<bool>(false);

        /// <summary>
        /// sync
        /// </summary>
        protected ManualResetEvent waitLastProgress = new ManualResetEvent(true);

        /// <summary>
        /// Event trigered when ueve info update
        /// </summary>
        public event TaskUpdateDelegate Update;

        /// <summary>
        /// Event trigered when taskstate change
        /// </summary>
        public event TaskDelegate StateChanged;

        /// <summary>
        /// Indicates that the task is from agent
        /// </summary>
        public abstract bool IsAgentTask { get; }
        
        public abstract string SessionId { get; }

        #endregion -------------------------

        #region ------------- Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        protected BaseTask()
        {
            // The back-reference is set before the time stamps so a constructed task always points
            // at itself through its info; the deserializing constructor repeats it after swapping
            // in the stored info.
            taskInfo.Task = this;
            // Both time stamps start at construction, so the first refresh adds the time since the
            // object was created.
            this.lastUpdateProcessingTime = DateTime.Now;
            this.lastUpdateElapsedTime = DateTime.Now;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        protected BaseTask(TaskSerializationInfo info) : this()
        {
            // A missing stored info keeps the fresh empty info from the chained constructor
            // instead of leaving the field null.
            if (info.Info != null)
            {
                taskInfo = info.Info;
            }

            // Stored info does not carry a usable task reference, so it is reattached to this
            // instance.
            taskInfo.Task = this;
        }

        #endregion ---------------------

        #region ------------- ITask Members

        /// <summary>
        /// Use after task deserialization
        /// </summary>
        public virtual void Start()
        {
            // Resetting the stamps here keeps the gap between deserialization and start out of
            // both processing and elapsed time.
            this.lastUpdateProcessingTime = System.DateTime.Now;
            this.lastUpdateElapsedTime = System.DateTime.Now;
        }

        /// <summary>
        /// Use after task resume
        /// </summary>
        public virtual void Resume()
        {
            // Resetting the stamps here keeps time spent paused out of the processing total on the
            // next refresh.
            this.lastUpdateProcessingTime = System.DateTime.Now;
            this.lastUpdateElapsedTime = System.DateTime.Now;
        }

        /// <summary>
        /// Stopping avaible for all tasks
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// Pausing avaible for all tasks
        /// </summary>
        public abstract void Pause();

        /// <summary>
        /// Indicates if the task can be started
        /// </summary>
        public virtual bool CanBeStarted
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// thread safe invoke
        /// </summary>
        /// <param name="del"></param>
        public virtual void InterlockedAcces(ThreadStart del)
        {
            lock (syncTask)
            {
                del();
            }
        }

        /// <summary>
        /// Deserial common task state
        /// </summary>
        protected void DeserializeState(TaskSerializationInfo info)
        {
            // error
            if (info.Info == null)
            {
                // Without stored info the task is treated as stopped rather than keeping its
                // default state.
                taskState = TaskState.tsStopped;
                return;
            }
            taskState = info.Info.TaskState;
        }

        /// <summary>
        /// Deserial finished state
        /// </summary>
        protected void SetFinishedState(TaskSerializationInfo info)
        {
            // error
            if (info.Info == null)
            {
                // Any state that is not a finished one is forced to finished, so a restored task
                // never comes back as running or queued.
                taskState = TaskState.tsFinished;
                return;
            }
            if (!TaskStates.IsFinished(info.Info.TaskState))
            {
                taskState = TaskState.tsFinished;
                return;
            }
            taskState = info.Info.TaskState;
        }

        /// <summary>
        /// Deserial stopped state
        /// </summary>
        protected void SetStoppedState(TaskSerializationInfo info)
        {
            if (info.Info != null)
            {
                // A stored running state is also mapped to finished, even when the finished check
                // alone would accept it.
                if (!TaskStates.IsFinished(info.Info.TaskState) || (info.Info.TaskState == TaskState.tsRunning))
                {
                    taskState = TaskState.tsFinished;
                }
                else // finished
                {
                    taskState = info.Info.TaskState;
                }
            }
            else
            {
                // Without stored info the task comes back stopped, unlike the finished variant
                // above.
                taskState = TaskState.tsStopped;
            }
        }

        /// <summary>
        /// current task state
        /// </summary>
        public TaskState TaskState
        {
            get
            {
                lock (syncTask)
                {
                    return taskState;
                }
            }
        }

        /// <summary>
        /// Last stored valid task info
        /// </summary>
        public virtual TaskInfo Info
        {
            get
            {
                lock (this.syncTask)
                {
                    // Time totals are brought up to date under the task lock before the copy is
                    // taken, so callers see current values.
                    RefreshCurrentInfo();
                    // The updated flag stops re-entry: OnUpdate reads Info again, and the nested
                    // read skips raising the event while the outer one is in progress.
                    lock (this.updated)
                    {
                        if (!this.updated.Value)
                        {
                            try
                            {
                                this.updated.Value = true;
                                // Exceptions from listeners go to OnException, which sets the
                                // error state and does not rethrow.
                                this.OnUpdate();
                            }
                            catch (Exception ex)
                            {
                                this.OnException(ex);
                            }
                            finally
                            {
                                // The flag is cleared even on failure, otherwise later reads would
                                // never raise Update again.
                                this.updated.Value = false;
                            }
                        }
                    }
                    // A copy is returned so callers cannot change the task's own info object.
                    return new TaskInfo(taskInfo);
                }
            }
        }

        /// <summary>
        /// dispose
        /// </summary>
        public abstract void Dispose();
        
        
        /// <summary>
        /// deletion flag
        /// </summary>
        public bool MarkAsDeleted
        {
            get
            {
                lock (this.syncTask)
                {
                    return this.markAsDeleted;
                }
            }
            set
            {
                lock (this.syncTask)
                {
                    this.markAsDeleted = value;
                }
            }
        }

        /// <summary>
        /// Serialization string
        /// </summary>
        public virtual string TaskSerializationInfo
        {
            get
            {
                // Serialization goes through the task's status object; subclasses that report
                // IsSerializable true are expected to support this.
                TaskSerializationInfo info = new TaskSerializationInfo(this);
                return dorlafen.Interfaces.Serializer<TaskSerializationInfo>.Serialize(info);
            }
        }

        /// <summary>
        /// indicates if serializable, default false
        /// </summary>
        public virtual bool IsSerializable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// id
        /// </summary>
        public virtual int Id
        {
            get
            {
                return this.id;
            }
        }

        /// <summary>
        /// set task id
        /// </summary>
        /// <param name="id"></param>
        public void SetId(int id)
        {
            this.id = id;
        }

        /// <summary>
        /// Rank of the task: 0 high priority
        /// </summary>
        public virtual int Rank
        {
            get
            {
                return this.rank;
            }
            set
            {
                this.rank = value;
            }
        }
        #endregion

        /// <summary>
        /// name of task icon
        /// </summary>
        public virtual string IconName { get { return "task"; } }

        /// <summary>
        /// Name of task
        /// </summary>
        public virtual string TaskName { get { return this.taskInfo.Name; } }

        #region ------ when managed outside
        /// <summary>
        /// set stopped
        /// </summary>
        public virtual void SetStoppedState()
        {
            lock (this.syncTask)
            {
                this.taskState = TaskState.tsStopped;
            }
        }

        /// <summary>
        /// set task queued
        /// </summary>
        public virtual void SetQueuedState()
        {
            lock (this.syncTask)
            {
                this.taskState = TaskState.tsQueuedToRun;
            }
            // The event is raised after the lock is released; OnUpdate reads Info, which takes the
            // same lock again.
            this.OnUpdate();
        }

        /// <summary>
        /// set task suspended
        /// </summary>
        public virtual void SetSuspendedState()
        {
            lock (this.syncTask)
            {
                this.taskState = TaskState.tsSuspended;
            }
            this.OnUpdate();
        }
        #endregion

        #region ------------- Time

        DateTime lastUpdateProcessingTime;

        DateTime lastUpdateElapsedTime;

        /// <summary>
        /// Refresh time infromation in <c>tasInfo</c> object
        /// </summary>
        protected virtual void RefreshCurrentInfo()
        {
            // Callers hold the task lock; this method reads and writes shared state without taking
            // it.
            this.taskInfo.TaskState = this.taskState;
            if (this.taskState == TaskState.tsRunning)
            {
                // Processing time grows only while running; for example, 3 s since the last
                // refresh in running state adds 3 s here.
                taskInfo.ProcessingTime += DateTime.Now - this.lastUpdateProcessingTime;
            }
            if (this.taskState != TaskState.tsFinished)
            {
                // Elapsed time grows in every state but finished, including paused and queued.
                taskInfo.ElapsedTime += DateTime.Now - this.lastUpdateElapsedTime;
            }
            // Both stamps advance on every refresh, so a span is never counted twice and time in a
            // non-counting state is dropped.
            this.lastUpdateProcessingTime = DateTime.Now;
            this.lastUpdateElapsedTime = DateTime.Now;
        }
        #endregion (*Time*)

        #region ------ Event calling

        /// <summary>
        /// Calls update curent information event
        /// </summary>
        /// <param name="info"></param>
        protected void OnUpdate(TaskInfo info)
        {
            if (Update != null)
            {
                Update(info);
            }
        }

        /// <summary>
        /// state and update task
        /// </summary>
        /// <param name="state"></param>
        protected void OnUpdate(TaskState state)
        {
            lock (this.syncTask)
            {
                this.taskState = state;
            }
            this.OnUpdate();
        }

        /// <summary>
        /// update task
        /// </summary>
        protected virtual void OnUpdate()
        {
            if (this.Update != null)
            {
                this.Update(this.Info);
            }
        }

        /// <summary>
        /// Log it
        /// </summary>
        /// <param name="ex"></param>
        protected void OnException(Exception ex)
        {
            try
            {
                // Thread aborts are not reported as task errors; the state stays as it was.
                if (ex is ThreadAbortException)
                {
                    return;
                }
                lock (this.syncTask)
                {
                    taskState = TaskState.tsError;
                    // Messages ending in a newline have their last two characters cut, which
                    // covers a trailing CR LF before the resource lookup.
                    if (ex.Message.EndsWith("\n"))
                    {
                        taskInfo.Progress = Model.Model.MainModel.ResourceManager.GetMessage(ex.Message.Substring(0, ex.Message.Length - 2));
                    }
                    else
                    {
                        taskInfo.Progress = Model.Model.MainModel.ResourceManager.GetMessage(ex.Message);
                    }

                    Trace.WriteLine(new Exception("Error while executing task", ex), Model.Model.MainModel.ResourceManager.GetHeader("TaskListControl.Title"));
                }
                // Listeners are called outside the task lock; OnUpdate reads Info, which locks
                // again.
                OnStateChanged();
                OnUpdate();
            }
            catch (Exception e)
            {
                // Errors raised while reporting are only traced; nothing escapes this method.
                try
                {
                    Trace.WriteLine(e);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // This runs in finally, so the case close request is made for a missing-media
                // error even when reporting failed.
                if (ex is DiscEmptyException)
                {
                    // The lock keeps several tasks hitting this error at once from requesting the
                    // case close concurrently.
                    lock (this.syncCaseClosing)
                    {
                        Model.Model.MainModel.OnCloseCaseDueToException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// set state and update
        /// </summary>
        /// <param name="newState"></param>
        protected void OnStateChanged(TaskState newState)
        {
            lock (this.syncTask)
            {
                this.taskState = newState;
            }
            this.OnStateChanged();
        }
        /// <summary>
        /// state changed
        /// </summary>
        protected virtual void OnStateChanged()
        {
            lock (this.syncStateChanged)
            {
                if (this.stateChangedCallback != null)
                {
                    // The hooked callback runs asynchronously on the thread pool, so this thread
                    // does not wait for it; the public event below runs synchronously.
                    this.stateChangedCallback.BeginInvoke(this, null, null);
                }
            }
            if (this.StateChanged != null)
            {
                this.StateChanged(this);
            }
        }

        /// <summary>
        /// Hook
        /// </summary>
        /// <param name="callback"></param>
        public void SafeStateChangedHook(TaskDelegate callback)
        {
            lock (this.syncStateChanged)
            {
                // Only the first hook is kept; later hooks are ignored until Unhook clears it.
                if (this.stateChangedCallback == null)
                {
                    this.stateChangedCallback = callback;
                }
            }
        }

        /// <summary>
        /// Unhook
        /// </summary>
        public void SafeStateChangedUnhook()
        {
            lock (this.syncStateChanged)
            {
                this.stateChangedCallback = null;
            }
        }
        #endregion ----------------

        #region ------------- Public interface

        /// <summary>
        /// wait for last progress
        /// </summary>
        public void WaitLastProgress()
        {
            lock (this.progressEnabled)
            {
                // Turning progress off first stops new progress reports from starting while this
                // waits.
                this.progressEnabled.Value = false;
            }
            // Blocks until the last progress report sets the event; the event starts signalled, so
            // with nothing pending this returns at once.
            this.waitLastProgress.WaitOne();
        }


        /// <summary>
        /// Updates case keys
        /// </summary>
        /// <param name="provider"></param>
        public virtual void UpdateProvider(IDataProvider provider)
        {
        }

        #endregion ----------------

    }

}
