using System;
using System.Collections.Generic;
using System.Linq;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Tasks.Storage;

namespace P2CModel.Tasks
{
    /// <summary>
    /// Holds the tasks of the program in four lists: queued, running, suspended and completed.
    /// Queued tasks start in the order they came while fewer than the maximum run; a task that
    /// finishes, stops or fails moves to the completed list and the next queued task starts.
    /// Serializable tasks are saved in the active case's database.
    /// </summary>
    public class TaskPool : IDisposable
    {
        public delegate void TaskAddedDelegate();
        public delegate void TaskDeletedDelegate(int taskId);

        public event TaskAddedDelegate TaskAdded;
        public event TaskDeletedDelegate TaskDeleted;

        /// <summary>
        /// The creator of each task type the pool stores (the serializable ones), by the type name
        /// it is stored under.
        /// </summary>
        private static readonly Dictionary<string, ITaskCreator> creators = new Dictionary<string, ITaskCreator>
        {
            { typeof(SearchTask).FullName, new BaseCreator<SearchTask.SearchTaskCreator>() },
            { typeof(IndexTask).FullName, new BaseCreator<IndexTask.IndexTaskCreator>() },
            { typeof(ClearIndexTask).FullName, new BaseCreator<ClearIndexTask.ClearIndexTaskCreator>() },
            { typeof(StreamAcquiringTask).FullName, new BaseCreator<StreamAcquiringTask.StreamAcquiringTaskCreator>() },
        };

        private readonly int runningTasksMaxCount;
        private readonly object sync = new object();
        private readonly List<ITask> queued = new List<ITask>();
        private readonly List<ITask> running = new List<ITask>();
        private readonly List<ITask> suspended = new List<ITask>();
        private readonly List<ITask> completed = new List<ITask>();
        /// <summary>
        /// Tasks that are not saved in a case get negative ids, so they never meet a database id.
        /// </summary>
        private int lastLocalId = -1;
        private bool disposed;

        public TaskPool(int runningTasksMaxCount)
        {
            this.runningTasksMaxCount = Math.Max(1, runningTasksMaxCount);
        }

        public int RunningTasksCount
        {
            get { lock (sync) return running.Count; }
        }

        public void Add(params ITask[] tasks)
        {
            foreach (ITask task in tasks)
            {
                SaveTaskState(task);
                lock (sync)
                {
                    if (task.Id == -1)
                        task.SetId(--lastLocalId);
                    task.SafeStateChangedHook(OnTaskStateChanged);
                    Place(task, task.CanBeStarted);
                }
                if (TaskAdded != null)
                    TaskAdded();
            }
            StartQueued();
        }

        /// <summary>
        /// Gives the pool the tasks stored in the case that opens, each rebuilt by the creator of
        /// its type: finished ones are completed, unfinished ones queued when resume is set, else
        /// suspended.
        /// </summary>
        public void AddSaved(Case openedCase, bool resume)
        {
            foreach (Task stored in openedCase.Provider.GetTasks())
            {
                ITaskCreator creator;
                ITask task = creators.TryGetValue(stored.Type, out creator) ? creator.Create(stored) : null;
                if (task == null)
                    continue;
                task.SafeStateChangedHook(OnTaskStateChanged);
                lock (sync)
                {
                    if (TaskStates.IsFinished(task.TaskState))
                        completed.Add(task);
                    else
                        Place(task, resume);
                }
                if (TaskAdded != null)
                    TaskAdded();
            }
            StartQueued();
        }

        /// <summary>
        /// Queues the task to start, or keeps it suspended; called under the pool's lock.
        /// </summary>
        private void Place(ITask task, bool start)
        {
            if (start)
            {
                task.SetQueuedState();
                queued.Add(task);
            }
            else
            {
                task.SetSuspendedState();
                suspended.Add(task);
            }
        }

        /// <summary>
        /// Starts the task at once, whatever the count of running tasks.
        /// </summary>
        public void Start(ITask task)
        {
            lock (sync)
            {
                if (running.Contains(task))
                    return;
                queued.Remove(task);
                suspended.Remove(task);
                completed.Remove(task);
                running.Add(task);
            }
            StartTask(task);
        }

        /// <summary>
        /// A task that has not started leaves the queue stopped; a running one is asked to stop and
        /// moves on when it reports its state.
        /// </summary>
        public void Stop(ITask task)
        {
            bool wasWaiting;
            lock (sync)
            {
                wasWaiting = queued.Remove(task) | suspended.Remove(task);
                if (wasWaiting)
                    completed.Add(task);
            }
            if (wasWaiting)
            {
                task.SetStoppedState();
                SaveTaskState(task);
            }
            else
                task.Stop();
        }

        /// <summary>
        /// A paused task goes on; a suspended one joins the queue again.
        /// </summary>
        public void Resume(ITask task)
        {
            bool wasSuspended;
            lock (sync)
            {
                wasSuspended = suspended.Remove(task);
                if (wasSuspended)
                {
                    task.SetQueuedState();
                    queued.Add(task);
                }
            }
            if (wasSuspended)
                StartQueued();
            else
                task.Resume();
        }

        public void PauseAll()
        {
            foreach (ITask task in Snapshot(running))
                task.Pause();
        }

        /// <summary>
        /// Takes the task out of every list and out of the case's database; a running task is
        /// stopped first, and the task is disposed (its queue thread kept the process alive at exit).
        /// </summary>
        public void Delete(ITask task)
        {
            bool wasRunning;
            lock (sync)
            {
                wasRunning = running.Remove(task);
                queued.Remove(task);
                suspended.Remove(task);
                completed.Remove(task);
            }
            task.SafeStateChangedUnhook();
            task.MarkAsDeleted = true;
            if (wasRunning && TaskStates.IsRunning(task.TaskState))
                task.Stop();
            Case activeCase;
            P2CModel.Model.Model.MainModel.GetActiveCase(out activeCase);
            if (activeCase != null && task.Id >= 0)
                activeCase.Provider.DeleteTask(task.Id);
            if (TaskDeleted != null)
                TaskDeleted(task.Id);
            task.Dispose();
            StartQueued();
        }

        public ITask FindTaskByID(int id)
        {
            lock (sync)
                return AllTasks().FirstOrDefault(t => t.Id == id);
        }

        public void SaveTaskState(ITask task)
        {
            Case activeCase;
            P2CModel.Model.Model.MainModel.GetActiveCase(out activeCase);
            SaveTaskState(task, activeCase);
        }

        /// <summary>
        /// Writes a serializable task into the case: the first save adds it and gives the task its
        /// id, later saves update the stored value. A task with no state to save yet is skipped.
        /// </summary>
        public void SaveTaskState(ITask task, Case activeCase)
        {
            if (activeCase == null || task.MarkAsDeleted || !task.IsSerializable)
                return;
            string value = task.TaskSerializationInfo;
            if (value == null)
                return;
            // A task saved from two threads at once (its finish and its own save) is added once.
            lock (sync)
            {
                if (task.Id < 0)
                    task.SetId(activeCase.Provider.AddTask(task.SessionId, task.GetType().FullName, value));
                else
                    activeCase.Provider.UpdateTaskValue(task.Id, value);
            }
        }

        public bool CheckRunningIndexTasks()
        {
            return Active().Any(t => t is IndexTask);
        }

        public bool CheckRunningIndexLinkingTask()
        {
            // A linking task asks again from its own thread; it does not count itself.
            return Active().Any(t => t is IndexLinkingTask && !((IndexLinkingTask)t).IsOwnThread);
        }

        public bool CheckClearIndexInProgess()
        {
            return Active().Any(t => t is ClearIndexTask);
        }

        public bool HasRunningSerializableTasks()
        {
            return Active().Any(t => t.IsSerializable);
        }

        /// <summary>
        /// True when another indexing or index clearing task, queued or running, works on the URL,
        /// on a URL inside it or on one that contains it.
        /// </summary>
        public bool CheckIndexingIntersection(string url, ITask self)
        {
            foreach (ITask task in Active())
            {
                if (task == self)
                    continue;
                IEnumerable<string> urls = null;
                if (task is IndexTask)
                    urls = new[] { ((IndexTask)task).URL };
                else if (task is ClearIndexTask)
                    urls = ((ClearIndexTask)task).URLs;
                if (urls != null && urls.Any(u => u != null && (u.StartsWith(url) || url.StartsWith(u))))
                    return true;
            }
            return false;
        }

        public void RunningTasksInterlockedAccess(TaskCollectionWithFilterDelegate del, ITaskFilter filter)
        {
            lock (sync) del(running, filter);
        }

        public void QueuedTasksInterlockedAccess(TaskCollectionWithFilterDelegate del, ITaskFilter filter)
        {
            lock (sync) del(queued, filter);
        }

        public void SuspendedTasksInterlockedAccess(TaskCollectionWithFilterDelegate del, ITaskFilter filter)
        {
            lock (sync) del(suspended, filter);
        }

        public void CompletedTasksInterlockedAccess(TaskCollectionWithFilterDelegate del, ITaskFilter filter)
        {
            lock (sync) del(completed, filter);
        }

        /// <summary>
        /// The tasks belong to the case that closes: each is saved, running ones are stopped, and
        /// all lists are emptied; the dropped tasks are disposed.
        /// </summary>
        public void ActiveCaseClosing(Case closingCase)
        {
            List<ITask> tasks;
            lock (sync)
            {
                tasks = AllTasks().ToList();
                queued.Clear();
                running.Clear();
                suspended.Clear();
                completed.Clear();
            }
            foreach (ITask task in tasks)
            {
                task.SafeStateChangedUnhook();
                if (TaskStates.IsRunning(task.TaskState))
                    task.Stop();
                SaveTaskState(task, closingCase);
                if (TaskDeleted != null)
                    TaskDeleted(task.Id);
                task.Dispose();
            }
        }

        public void UpdateProvider(IDataProvider provider)
        {
            foreach (ITask task in Snapshot(AllTasks()))
                task.UpdateProvider(provider);
        }

        public void Dispose()
        {
            List<ITask> tasks;
            lock (sync)
            {
                disposed = true;
                tasks = running.ToList();
            }
            foreach (ITask task in tasks)
            {
                task.SafeStateChangedUnhook();
                task.Stop();
            }
        }

        private void OnTaskStateChanged(ITask task)
        {
            try
            {
                TaskState state = task.TaskState;
                if (TaskStates.IsFinished(state))
                {
                    lock (sync)
                    {
                        if (!running.Remove(task) && !queued.Remove(task))
                            return;
                        completed.Add(task);
                    }
                    SaveTaskState(task);
                    StartQueued();
                }
                else if (state == TaskState.tsSuspended)
                {
                    lock (sync)
                    {
                        if (running.Remove(task) || queued.Remove(task))
                            suspended.Add(task);
                    }
                    StartQueued();
                }
            }
            catch (Exception ex)
            {
                P2CModel.Model.Model.MainModel.OnProcessException(ex);
            }
        }

        private void StartQueued()
        {
            while (true)
            {
                ITask next;
                lock (sync)
                {
                    if (disposed || queued.Count == 0 || running.Count >= runningTasksMaxCount)
                        return;
                    next = queued[0];
                    queued.RemoveAt(0);
                    running.Add(next);
                }
                StartTask(next);
            }
        }

        private void StartTask(ITask task)
        {
            try
            {
                task.Start();
            }
            catch (Exception ex)
            {
                lock (sync)
                {
                    running.Remove(task);
                    completed.Add(task);
                }
                P2CModel.Model.Model.MainModel.OnProcessException(ex);
            }
        }

        private IEnumerable<ITask> AllTasks()
        {
            return queued.Concat(running).Concat(suspended).Concat(completed);
        }

        private List<ITask> Active()
        {
            lock (sync)
                return queued.Concat(running).ToList();
        }

        private List<ITask> Snapshot(IEnumerable<ITask> tasks)
        {
            lock (sync)
                return tasks.ToList();
        }
    }
}
