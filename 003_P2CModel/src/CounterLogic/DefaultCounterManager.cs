/*
 * Runs at most one forced ComputingTask for a single storage node through the main model's task
 * pool. StartForceCompute removes any current task and adds a fresh one, and StopForceCompute
 * stops and disposes it. The two properties read the held task's state, and both methods lock on
 * this instance so they don't interleave.
 */
using P2CModel.NodesLogic;
using P2CModel.Tasks.Storage;

namespace P2CModel.CounterLogic
{
    public class DefaultCounterManager: ICounterManager
    {
		private ComputingTask task = null;
		private StorageNode storageNode = null;

        public DefaultCounterManager(StorageNode storageNode)
		{
			this.storageNode = storageNode;
		}

		public bool ForceComputingCompleted
		{
			get { return task != null && task.TaskState == Tasks.TaskState.tsFinished; }
		}

		public bool ForceComputingRunning
		{
			get { return task != null && !Tasks.TaskStates.IsFinished(task.TaskState); }
		}

		public void StartForceCompute()
		{
            lock (this)
            {
                // Deleting the old task first keeps a restart from leaving two tasks for the same
                // node in the pool.
                if (task != null)
                {
                    Model.Model.MainModel.TaskPool.Delete(task);
                    task = null;
                }

                task = new ComputingTask(storageNode);
                Model.Model.MainModel.TaskPool.Add(new Tasks.ITask[] { task });
            }
		}

		public void StopForceCompute()
		{
            lock (this)
            {
                if (task != null)
                {
                    Model.Model.MainModel.TaskPool.Stop(task);
                    task.Dispose();
                    task = null;
                }
            }
		}
    }
}
