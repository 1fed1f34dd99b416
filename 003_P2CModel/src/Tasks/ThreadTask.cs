/*
 * Runs a task's WorkFunc on its own thread and manages start, stop, pause and resume. Workers
 * block on runEvent while paused and poll CheckAbort, which sets threadAborted and the stopped
 * state. ThreadRun uses that flag to avoid overwriting a stop with the finished state. After the
 * work ends, ThreadRun always calls OnUpdate, BeforeFinish, DisposeObjects and OnStateChanged in
 * that order, even when a step throws.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Tasks.Helpers;
using P2CModel.Utils;
using P2CModel.NativeWrappers;
using P2CModel.Model;
using UtilsLib.Utills;
using System.Runtime.Serialization.Formatters.Binary;
using P2CModel.Reports;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Hashes;

namespace P2CModel.Tasks
{
    /// <summary>
    /// Base class for tasks executed in new thread.
    /// </summary>
    public abstract class ThreadTask : BaseTask
    {
        /// <summary>
        /// Thread in which the task is running.
        /// </summary>
        protected System.Threading.Thread thread;

        /// <summary>
        /// Whether the caller runs on this task's own thread.
        /// </summary>
        internal bool IsOwnThread
        {
            get { return thread == System.Threading.Thread.CurrentThread; }
        }

        /// <summary>
        /// threadAbort is the stop request; threadAborted records that the worker acknowledged it.
        /// Both are guarded by syncThreadAbort.
        /// </summary>
        protected bool threadAbort = false;
        protected bool threadAborted = false;

        /// <summary>
        /// Starts signalled, so a new worker runs until Pause resets it.
        /// </summary>
        protected ManualResetEvent runEvent = new ManualResetEvent(true);
        protected object syncThreadAbort = new object();

        protected abstract void WorkFunc();

        protected ThreadTask()
        {
        }

        protected ThreadTask(TaskSerializationInfo info)
            : base(info)
        {

        }

        #region ITask implementation

        /// <summary>
        /// Starts the task.
        /// </summary>
        public override void Start()
        {
            // A live thread means the task is already running, so a second Start does nothing.
            if (thread != null && thread.IsAlive)
                return;

            
            // Joins any thread left over from before, then clears the abort flags before the new
            // thread starts.
            ThreadStop(true);

            lock (syncThreadAbort)
            {
                threadAbort = false;
                threadAborted = false;
            }
            
            if (BeforeStart())
            {
                lock (syncTask)
                    taskState = TaskState.tsReady;

                thread = new Thread(new ThreadStart(ThreadRun));
                thread.Start();
            }
        }

        /// <summary>
        /// Stops the task.
        /// </summary>
        public override void Stop()
        {
            ThreadStop(true);
        }

        /// <summary>
        /// Pauses the task.
        /// </summary>
        public override void Pause()
        {
            // Workers block at their next runEvent.WaitOne, so the pause takes effect between
            // reads or batches.
            runEvent.Reset();
            lock(syncTask)
                taskState = TaskState.tsPaused;
            OnUpdate();
        }

        /// <summary>
        /// Releases all resources.
        /// </summary>
        public override void Dispose()
        {
            Stop();
        }

        public override void Resume()
        {
            base.Resume();
            // Wakes a paused worker; if no thread is alive, a new one is started after
            // BeforeResume agrees.
            runEvent.Set();
            lock(syncTask)
                taskState = TaskState.tsRunning;
            if (thread == null || !thread.IsAlive)
            {
                lock (syncThreadAbort)
                {
                    threadAbort = false;
                    threadAborted = false;
                }
                if (BeforeResume())
                {
                    thread = new Thread(new ThreadStart(ThreadRun));
                    thread.Start();
                }
            }
            OnUpdate();
        }

        protected virtual bool BeforeStart()
        {
            return true;
        }

        protected virtual bool BeforeResume()
        {
            return true;
        }

        protected virtual void BeforeFinish()
        { 
        }

        #endregion

        protected virtual void DisposeObjects()
        { 
        
        }

        /// <summary>
        /// Starts the task.
        /// </summary>
        protected virtual void ThreadRun()
        { 
            bool notFaulted = true;
            try
            {
                // Called both before and after the work, so leftovers from a previous run are
                // released before starting.
                DisposeObjects();

                lock (syncTask)
                    taskState = TaskState.tsRunning;

                WorkFunc();
            }
            catch (ThreadAbortException)
            {
                notFaulted = false;
                lock (syncTask)
                {
                    taskState = TaskState.tsStopped;
                    taskInfo.Progress = "";
                }
            }
            catch (Exception ex)
            {
                notFaulted = false;
                lock (syncTask)
                {
                    taskState = TaskState.tsError;
                    ProcessException(ex);
                }
            }
            finally
            {
                try
                {
                    lock (syncThreadAbort)
                    {
                        // CheckAbort returned true inside WorkFunc, so the stopped state it set
                        // must not become finished.
                        if (threadAborted)
                            notFaulted = false;
                    }

                    if (notFaulted)
                    {
                        lock (syncTask)
                        {
                        taskState = TaskState.tsFinished;
                        taskInfo.Progress = "Done";
                        }
                    }
                    OnUpdate();
                    // Runs after the final state is set, so overrides can check whether the task
                    // finished.
                    BeforeFinish();
                }
                finally
                {
                    try
                    {
                        DisposeObjects();
                    }
                    finally
                    {
                        // The innermost finally, so a failure in BeforeFinish or DisposeObjects
                        // still signals the state change.
                        OnStateChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Sets runEvent after the abort flag, so a paused worker wakes up and sees the request.
        /// withJoin waits for the thread to end.
        /// </summary>
        protected void ThreadStop(bool withJoin)
        {
            if (thread != null && thread.IsAlive)
            {
                lock (syncThreadAbort)
                    threadAbort = true;
                runEvent.Set();
                if (withJoin)
                    thread.Join();
            }
        }

        public static string GetExceptionMessage(Exception ex)
        {
            // A Win32 bad network path error is replaced by a localized lost-connection message;
            // other exceptions keep their own message.
            Win32FailNativeException ex2 = ex as Win32FailNativeException;
            if (ex2 != null && Win32Errors.IsBadNetPath(ex2.Number))
                return Model.Model.MainModel.ResourceManager.GetMessage("Exception.NetworkConnectionLost");
            else
                return ex.Message;
        }

        protected virtual void ProcessException(Exception ex)
        {
            taskInfo.Progress = GetExceptionMessage(ex);
            Trace.WriteLine(new Exception("Error while executing task", ex), Model.Model.MainModel.ResourceManager.GetHeader("TaskListControl.Title"));
        }

        /// <summary>
        /// Polled by WorkFunc loops. On a pending stop it marks the abort as acknowledged, sets the
        /// stopped state and returns true.
        /// </summary>
        protected bool CheckAbort()
        {
            lock (syncThreadAbort)
            {
                if (threadAbort)
                {
                    threadAborted = true;
                    lock (syncTask)
                    {
                        taskState = TaskState.tsStopped;
                        taskInfo.Progress = "";
                    }

                    return true;
                }
            }

            return false;
        }
    }
}
