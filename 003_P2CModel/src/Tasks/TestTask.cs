/*
 * Simulates a long-running task for the task list: a background thread raises progress by 5 every
 * 500 + delayDiff ms and reports each step through OnUpdate until progress passes 100. Pause and
 * Resume gate the loop through runEvent, Stop aborts the thread, and every outcome ends in
 * OnStateChanged. The task's name, delay, progress and state round-trip through TestTaskSerInfo,
 * which TestTaskCreator deserializes to rebuild the task.
 */
using System;
using P2CModel.Tasks.Helpers;
using System.Threading;
using System.Diagnostics;
using P2CModel.Model;

namespace P2CModel.Tasks
{
    public class TestTask : BaseTask
    {
        [Serializable]
        public class TestTaskSerInfo : TaskSerializationInfo
        {
            public String Name;
            public int DelayDiff;
            public int Progress;
            public string ProgressMessage;
            public TaskState TaskState;

            public TestTaskSerInfo()
            {
            }

            /// <summary>
            /// Copies the live fields, including the current progress text, so a restored task
            /// shows the same state and message.
            /// </summary>
            public TestTaskSerInfo(TestTask task)
            {
                Name = task.name;
                DelayDiff = task.delayDiff;
                Progress = task.progress;
                this.TaskState = task.taskState;
                ProgressMessage = task.taskInfo.Progress;
            }
        }

        String name = "unknown";
        private int delayDiff;
        private int progress;

        /// <summary>
        /// Restores fields from a saved snapshot; the restored progress number is later overwritten
        /// by Start, which resets it to 0.
        /// </summary>
        public TestTask(TestTaskSerInfo serInfo)
            : base(serInfo)
        {
            name = serInfo.Name;
            delayDiff = serInfo.DelayDiff;
            progress = serInfo.Progress;
			taskState = serInfo.TaskState;
			taskInfo.Source="Some description of actions";
			taskInfo.Name=serInfo.Name;
			taskInfo.Progress = serInfo.ProgressMessage;
        }

        public TestTask(String name, int delayDiff)
        {
            this.name = name;
            this.delayDiff = delayDiff;

            taskInfo.Name = name;
            taskInfo.Source="Some description of actions";
            taskState = TaskState.tsReady;
        }

        private Thread thread;

        /// <summary>
        /// Signaled means run; Pause resets it so the worker blocks at the top of its next
        /// iteration, while Start, Resume and Stop set it.
        /// </summary>
        private ManualResetEvent runEvent = new ManualResetEvent(true);
        /// <summary>
        /// Does nothing while a worker thread is alive; otherwise the run begins at 0 %, so a
        /// restored task also starts over from the beginning.
        /// </summary>
        public override void Start()
        {
            lock (syncTask)
            {
                if (thread != null && thread.IsAlive)
                    return;

                taskState = TaskState.tsReady;
                runEvent.Set();

                progress = 0;
                thread = new Thread(ThreadRun);
                thread.Start();
            }
        }

        /// <summary>
        /// The thread reference is cleared under syncTask, but Abort is called after the lock is
        /// released; the abort handler in ThreadRun itself takes syncTask.
        /// </summary>
        public override void Stop()
        {
            Thread toAbort = null;
            lock (syncTask)
            {
                runEvent.Set();
                if (thread != null && thread.IsAlive)
                {
                    toAbort = thread;
                    thread = null;
                }
            }
            if (toAbort != null)
            {
                toAbort.Abort();
            }
        }

        /// <summary>
        /// Only affects a live thread; the state changes at once, but the worker stops only when it
        /// next reaches runEvent, after its current sleep.
        /// </summary>
        public override void Pause()
        {
            if (thread != null && thread.IsAlive)
            {
                lock (syncTask)
                {
                    taskState = TaskState.tsPaused;
                }
                runEvent.Reset();
                OnUpdate();
            }
        }

        public override void Resume()
        {
            base.Resume();

            if (thread != null && thread.IsAlive)
            {
                lock (syncTask)
                {
                    taskState = TaskState.tsRunning;
                }
                runEvent.Set();
                OnUpdate();
            }
        }

        public override string SessionId
        {
            get
            {
                return "";
            }
        }


        /// <summary>
        /// Reports 0, 5, ..., 100 % (21 steps); progress then becomes 105 and the loop ends. With
        /// delayDiff 0 this takes about 21 × 500 ms = 10.5 s.
        /// </summary>
        private void ThreadRun()
        {
            Boolean IsFinished = true;
            try
            {
                while (true)
                {
                    runEvent.WaitOne();

                    if (progress > 100)
                        break;

                    lock (syncTask)
                    {
                        taskInfo.Progress = "Processing " + progress.ToString() + " %";
                        taskState = TaskState.tsRunning;
                    }
                    progress += 5;

                    OnUpdate();
                    Thread.Sleep(500 + delayDiff);
                }
            }
            catch (ThreadAbortException)
            {
                // Raised by Stop's Abort, so the task ends as stopped rather than finished.
                IsFinished = false;
                lock (syncTask)
                {
                    taskState = TaskState.tsStopped;
                    taskInfo.Progress = "";
                }
            }
            catch (Exception ex)
            {
                // Any other failure marks the task as errored and shows the exception message as
                // its progress text.
                IsFinished = false;
                lock (syncTask)
                {
                    taskState = TaskState.tsError;
                    taskInfo.Progress = ex.Message;
                    Trace.WriteLine(new Exception("Error while executing task \"" + name + "\"", ex), Model.Model.MainModel.ResourceManager.GetHeader("TaskListControl.Title"));
                }
            }
            finally
            {
                try
                {
                    // Only a loop that ran to completion is marked finished.
                    if (IsFinished == true)
                    {
                        lock (syncTask)
                        {
                            taskState = TaskState.tsFinished;
                            taskInfo.Progress = "Done";
                        }
                    }
                    OnUpdate();
                }
                finally
                {
                    // The inner finally makes OnStateChanged run even if the final OnUpdate
                    // throws.
                    this.OnStateChanged();
                }
            }
        }

        public override void Dispose()
        {
            Stop();
        }

        public override string TaskSerializationInfo
        {
            get
            {
                return dorlafen.Interfaces.Serializer<TestTaskSerInfo>.Serialize(new TestTaskSerInfo(this));
            }
        }

        public override bool IsAgentTask
        {
            get { return false; }
        }

        public class TestTaskCreator : ITaskCreator
        {
            #region ITaskCreator Members

            /// <summary>
            /// Rebuilds a task from the serialized TestTaskSerInfo stored in taskData.Value; the
            /// returned task has no thread until Start is called.
            /// </summary>
            public ITask Create(dorlafen.Interfaces.CaseDB.Task taskData)
            {
                TestTaskSerInfo serInfo= dorlafen.Interfaces.Serializer<TestTaskSerInfo>.Deserialize(taskData.Value);
                TestTask retVal = new TestTask(serInfo);
                return retVal;
            }

            #endregion
        }
    }
}
