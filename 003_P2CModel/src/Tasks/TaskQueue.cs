/*
 * Runs queued delegates one at a time, in FIFO order, on a single worker thread that the
 * constructor starts. QueueTask adds an element under lock(queue) and signals hasData; WorkFunc
 * dequeues it, runs it outside the lock and reports any exception to the model. Producers are
 * throttled: once the element count or the total length of byte[] payloads reaches its limit,
 * QueueTask blocks on queueHasSpace until the worker brings the count below half the count limit.
 * WaitForFinish waits on emptyQueue, and Stop or Dispose clear shouldWork and signal every event
 * so waiting threads return.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UtilsLib.Generic;
using P2CModel.NativeWrappers;

#pragma warning disable 420

namespace P2CModel.Tasks
{
    public class TaskQueue : IDisposable
    {
        // Structs describes an in-queue elements
        private class QueueElement
        {
            /// <summary>
            /// Only byte[] payloads count toward the size budget: a 4096-byte array adds 4096,
            /// while any other data object, or none, adds 0.
            /// </summary>
            public QueueElement(TaskDelegate task, Object data)
            {
                this.task = task;
                this.data = data;
                byte[] bytes = data as byte[];
                this.size = bytes != null ? (uint) bytes.Length : 0;
            }
            TaskDelegate task;
            public TaskDelegate Task { get { return task; } }
            Object data;
            public Object Data { get { return data; } }
            uint size;
            public uint Size { get { return size; } }
            public void Clear()
            {
                task = null;
                data = null;
            }
        }

        public delegate void TaskDelegate(Object obj);
        /// <summary>
        /// Guarded by lock(queue) together with objectsSize; the worker and the producers take this
        /// lock before touching either.
        /// </summary>
        private Queue<QueueElement> queue = new Queue<QueueElement>();
        /// <summary>
        /// Set while elements may be waiting; the worker blocks on it between tasks and resets it
        /// only after finding the queue empty.
        /// </summary>
        private ManualResetEvent hasData = new ManualResetEvent(false);
        /// <summary>
        /// Starts signaled because a new queue is empty; every enqueue resets it and the worker
        /// sets it again once the queue is drained, which is what WaitForFinish waits for.
        /// </summary>
        private ManualResetEvent emptyQueue = new ManualResetEvent(true);
        /// <summary>
        /// Producers wait on this after enqueuing; it is reset when a limit is reached and set
        /// again when the worker brings the count below half the limit.
        /// </summary>
        private ManualResetEvent queueHasSpace = new ManualResetEvent(true);
        /// <summary>
        /// Held in a shared reference object so Stop and Start can lock it and flip its value while
        /// the worker reads it as a bool.
        /// </summary>
        private ObjectRef<bool> shouldWork = new ObjectRef<bool>(true);
        private uint maxQueueCount = 100;
        private uint maxObjectsSize = 10 * 1024 * 1024;
        /// <summary>
        /// Running total of Size for queued elements: added on enqueue, subtracted on dequeue,
        /// zeroed when a disposed queue is cleared.
        /// </summary>
        private uint objectsSize = 0;

        /// <summary>
        /// Class constructor - is used to create a tasks queue, and start its working thread.
        /// </summary>
        public TaskQueue()
            : this(100, 10 * 1024 * 1024)
        {
        }

        /// <summary>
        /// Worker loop: wait for data, dequeue one element under the lock, run it outside the lock
        /// so producers are not held up by a long task, then check again whether the queue is
        /// empty.
        /// </summary>
        private void WorkFunc()
        {
            while (shouldWork)
            {
                try
                {
                    // if there is any data in array - continue working.
                    hasData.WaitOne();

                    // it the thread was signaled to stop, end the thread work.
                    if (!shouldWork)
                        break;

                    // get one or zero element from the queue
                    QueueElement elem = null;
                    lock (queue)
                    {
                        if (queue.Count == 0)
                            continue;

                        elem = queue.Dequeue();

                        objectsSize -= elem.Size;

                        // if queue is almost empty - pulse it
                        if (queue.Count < maxQueueCount / 2 + 1)
                            queueHasSpace.Set();
                    }

                    // if q element is dequed
                    if (elem != null)
                    {
                        // do something
                        if (elem.Task != null)
                        {
                            try
                            {
                                // A task that throws is reported to the model and does not end the
                                // worker loop.
                                elem.Task(elem.Data);
                            }
                            catch (Exception ex)
                            {
                                Model.Model.MainModel.OnProcessException(ex);
                            }
                        }

                        elem.Clear();
                        elem = null;
                    }

                    // check if everything is processed
                    lock (queue)
                    {
                        // Resetting hasData under the same lock that producers hold while setting
                        // it keeps a concurrent enqueue from being missed.
                        if (queue.Count == 0)
                        {
                            hasData.Reset();
                            emptyQueue.Set();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Model.Model.MainModel.OnProcessException(ex);
                }
                finally
                {
                    // if disposed, clear the queue
                    if (disposed)
                    {
                        lock (queue)
                        {
                            queue.Clear();
                            objectsSize = 0;
                        }
                    }
                }
            }
        }

        private ObjectRef<bool> disposed = new ObjectRef<bool>(false);

        /// <summary>
        /// Class constructor - is used to create a tasks queue, and start its working thread.
        /// </summary>
        /// <param name="maxQueue">Maximum elements count in the queue.</param>
        /// <param name="maxObjectsSize">Maximum total size of objects in the queue.</param>
        public TaskQueue(uint maxQueue, uint maxObjectsSize)
        {
            this.maxQueueCount = maxQueue;
            this.maxObjectsSize = maxObjectsSize;

            // The worker starts immediately with shouldWork already true, so Start only has an
            // effect after Stop.
            workingThread = new Thread(WorkFunc);
            workingThread.Start();
        }

        public void QueueTask(TaskDelegate task)
        {
            QueueTask(task, null);
        }

        /// <summary>
        /// True while both the element count and the byte total are under their limits; QueueTask
        /// calls it inside lock(queue) right after enqueuing.
        /// </summary>
        public bool CheckLimits()
        {
            if (queue.Count >= maxQueueCount)
                return false;

            if (objectsSize >= maxObjectsSize)
                return false;

            return true;
        }

        /// <summary>
        /// After Stop or Dispose the task is dropped silently. The limits are checked after the
        /// element is added, so the element that reaches a limit is still queued and only its
        /// caller blocks: with maxQueue 100, the 100th call enqueues and then waits.
        /// </summary>
        public void QueueTask(TaskDelegate task, Object data)
        {
            lock (disposed)
            {
                if (disposed)
                {
                    return;
                }
            }
            lock (shouldWork)
            {
                if (!shouldWork)
                    return;
            }

            lock (queue)
            {
                QueueElement newElement = new QueueElement(task, data);

                queue.Enqueue(newElement);

                objectsSize += newElement.Size;

                hasData.Set();
                emptyQueue.Reset();

                if (!CheckLimits())
                    queueHasSpace.Reset();

            }

            // Waits outside the lock so the worker can dequeue and set queueHasSpace; Stop also
            // sets it, so blocked callers return.
            queueHasSpace.WaitOne();
        }

        /// <summary>
        /// Launches the internal thread
        /// </summary>
        public void Start()
        {

            // Recomputes hasData from the actual queue contents so a restarted worker wakes for
            // elements still pending.
            lock (queue)
            {
                if (queue.Count > 0)
                    hasData.Set();
                else
                    hasData.Reset();
            }

            // set the shouldWork and launch the thread.
            lock (shouldWork)
            {
                if (shouldWork)
                    return;

                shouldWork.Value = true;
            }

            // Only one worker thread is kept; if the previous one is still alive, no new thread is
            // created.
            if (workingThread != null && workingThread.IsAlive)
            {
                return;
            }

            workingThread = new Thread(WorkFunc);
            workingThread.Start();
        }

        /// <summary>
        /// stops the internal thread.
        /// </summary>
        public void Stop()
        {
            lock (shouldWork)
            {
                shouldWork.Value = false;
            }

            // Signals every event so the worker, WaitForFinish callers and producers blocked in
            // QueueTask all wake and return.
            hasData.Set();
            emptyQueue.Set();
            queueHasSpace.Set();
        }

        private Thread workingThread;

        /// <summary>
        /// Blocks the thread until the queue is empty.
        /// </summary>
        public void WaitForFinish()
        {
            emptyQueue.WaitOne();
        }

        public uint MaxQueueCount
        {
            get { return maxQueueCount; }
            // A new value applies from the next enqueue or dequeue, to both the count limit and
            // the half-limit release point.
            set { maxQueueCount = value; }
        }

        /// <summary>
        /// A second call returns at once. Setting disposed before Stop makes QueueTask refuse new
        /// work and makes the worker clear the queue as it leaves its loop.
        /// </summary>
        public void Dispose()
        {
            lock (disposed)
            {
                if (disposed)
                {
                    return;
                }
                disposed.Value = true;
            }
            Stop();
        }
    }
}
