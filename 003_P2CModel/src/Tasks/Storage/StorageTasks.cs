using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using P2CModel.Sessions;

using P2CModel.NodesLogic;
using P2CModel.Tasks.Helpers;
using P2CModel.NativeWrappers;
using P2CModel.Tasks;
using dorlafen.Interfaces;
using UtilsLib.Generic;
using System.Diagnostics;
using P2CModel.Nodes.Storage;
using P2CModel.Utils;

namespace P2CModel.Tasks.Storage
{
	/// <summary>
	/// Clearing indexes task
	/// </summary>
	public class ClearIndexTask : SessionTask
	{
		/// <summary>
		/// Rebuilds a task from a stored record; the record value must deserialise to
		/// ClearIndexTaskSerInfo.
		/// </summary>
		public class ClearIndexTaskCreator : ITaskCreator
		{
			public ITask Create(dorlafen.Interfaces.CaseDB.Task taskData)
			{
				var clearIndexTaskSerInfo = Serializer<ClearIndexTaskSerInfo>.Deserialize(taskData.Value);
				ClearIndexTask task = new ClearIndexTask(clearIndexTaskSerInfo);
			    return task;
			}
		}

		private static string strName,
			strPreparing;

		private delegate void CompetedDelegate(List<StorageNode> toUpdate);
		[Serializable]
		public
		class ClearIndexTaskSerInfo : TaskSerializationInfo
		{
			public string BaseNodeURL;
			public List<string> RootNodesURLs = new List<string>();
		}

		INode baseNode;
		List<string> urls = new List<string>();
		ClearIndexTaskSerInfo clearIndexTaskSerInfo;

		/// <summary>
		/// Resource strings are loaded once per type, so the main model must exist before the first
		/// ClearIndexTask is used.
		/// </summary>
		static ClearIndexTask()
		{
			strName = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ClearIndexTask.Name");
			strPreparing = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ClearIndexTask.Preparing");
		}

		/// <summary>
		/// Constructor by node and path of indexes
		/// </summary>
		/// <param name="node">used in constructor owner of indexes node</param>
		/// <param name="indexPath">path of indexes</param>
		public ClearIndexTask(INode node, string indexPath)
			: base(Model.Model.MainModel.Config.EnableTaskQueue)
		{
			taskInfo.Name = strName;
			taskInfo.Source = node.URL;
			taskInfo.Destination = indexPath;
			baseNode = node;

			lock (syncTask)
			{
				taskState = TaskState.tsReady;
			}

			InitLogTrace();

			// Both constructors set the update time last, after state and tracing are set up.
			lastIndexUpdateTime = DateTime.Now;
		}


		/// <summary>
		/// Serialisation constructor that restores task from saved state
		/// </summary>
		/// <param name="clearIndexTaskSerInfo">serialisation info</param>
		public ClearIndexTask(ClearIndexTaskSerInfo clearIndexTaskSerInfo)
			: base(clearIndexTaskSerInfo, Model.Model.MainModel.Config.EnableTaskQueue)
		{
			taskInfo.Name = strName;
			taskInfo.Source = clearIndexTaskSerInfo.BaseNodeURL;
			urls.AddRange(clearIndexTaskSerInfo.RootNodesURLs);
			this.clearIndexTaskSerInfo = clearIndexTaskSerInfo;

			lock (syncTask)
			{
				DeserializeState(clearIndexTaskSerInfo);
			}

			InitLogTrace();
            
			lastIndexUpdateTime = DateTime.Now;
		}

		#region Protect routine logging output
		System.Diagnostics.TraceListener logIndexing;

		/// <summary>
		/// Initial routine log output
		/// </summary>
		private void InitLogTrace()
		{
			foreach (System.Diagnostics.TraceListener trL in System.Diagnostics.Trace.Listeners)
			{
				// Keeps the first text-writer trace listener; if none exists, logIndexing ends up
				// null.
				if ((logIndexing = trL as System.Diagnostics.TextWriterTraceListener) != null)
				{
					break;
				}
			}                
		}

		#endregion

		/// <summary>
		/// No progress payload is handled; the task shows only its state and the preparing text.
		/// </summary>
		protected override void ProcessProgress(byte[] data)
		{
			// Don't need to process
        }

        /// <summary>
        /// Throws exception if task stopped
        /// </summary>
        private bool CheckNeedException()
        {
            return CheckNeedException(true);
        }
        /// <summary>
        /// Returns true if task runned or throws exception if task stopped
        /// </summary>
        /// <param name="needThrow">throw exception immediately on false</param>
        private bool CheckNeedException(bool needThrow)
        {
            if (!IsRunning)
            {
                if (needThrow)
                {
                    throw new TaskStoppedException();
                }

                return false;
            }

            return true;
        }

        public class TaskStoppedException : Exception
        {
            public TaskStoppedException()
            {
            }
        }

        /// <summary>
        /// Task is an agent task
        /// </summary>
        public override bool IsAgentTask
        {
            get
            {
                return true;
            }
        }

		public override string IconName
		{
			get
			{
				return "indexclear";
			}
		}

		private DateTime lastIndexUpdateTime;

		#region db serialisation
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
				// Only a task rebuilt from stored data has info to save; a task made from a node
				// returns null.
				lock (syncTask)
				{
					if (clearIndexTaskSerInfo != null)
					{
						clearIndexTaskSerInfo.Info = Info;
						return Serializer<ClearIndexTaskSerInfo>.Serialize(clearIndexTaskSerInfo);
					}
					else
						return null;
				}
			}
		}

		#endregion


		public List<string> URLs
		{
			get
			{
				return urls;
			}
		}

		/// <summary>
		/// Starts clearing indexes task
		/// </summary>
		public override void Start()
		{
			try
			{
				lock (sync)
				{
					// A task that already has a session is not started again; a second call while
					// the starting thread is alive is ignored.
					if (session == null)
					{
						if ((threadStarting != null) && (threadStarting.IsAlive))
							/// Start thread already started
							return;

						/// Start thread
						OnUpdate(TaskState.tsQueuedToRun);

						// Session setup and start run on a separate thread so the caller is not
						// blocked by the native start.
						threadStarting = new Thread(StartingThread);
						threadStarting.Start();
					}
				}
			}
			catch (Exception ex)
			{
				OnException(ex);
			}
		}

		Thread threadStarting;
		private void StartingThread()
		{
			try
			{
				if (session == null)
				{
					// A task rebuilt from stored data reopens its node from the saved URL.
					if (baseNode == null && clearIndexTaskSerInfo == null)
						throw new Exception("No serialized data to restore");
					if (baseNode == null)
						baseNode = NodeUtils.OpenNodeByURL(clearIndexTaskSerInfo.BaseNodeURL, new List<IDisposable>(), true);

					ClearIndexSession session = new ClearIndexSession(((StorageNode)baseNode).Connection);
                    // Observer events are raised synchronously on the session's own thread.
                    session.SessionObserver.AsyncMod = false;
					HookToSession(session);

					taskInfo.Progress = "";

					OnUpdate(TaskState.tsQueuedToRun);

					// The session is started with the index path as destination and the URL list,
					// which a caller fills or a restored task takes from its saved root URLs.
					session.Start(taskInfo.Destination, URLs);
				}
			}
			catch (ThreadAbortException)
			{
				// nothing to do
			}
			catch (Exception ex)
			{
				OnException(ex);
			}
		}

		/// <summary>
		/// Resume clearing indices
		/// </summary>
		public override void Resume()
		{
			// With no session, resuming means starting a new one, since the earlier session was
			// released when it finished.
			if (session == null)
			{
				Start();
				return;
			}

			base.Resume();
		}

		/// <summary>
		/// Disposes object
		/// </summary>
		public override void Dispose()
		{
			// The starting thread is aborted before base disposal so it cannot hook a new session
			// to a disposed task.
			if ((threadStarting != null) && (threadStarting.IsAlive))
			{
				threadStarting.Abort();
			}

			base.Dispose();
		}

		/// <summary>
		/// Stops clearing indeces
		/// </summary>
		public override void Stop()
		{
			// Aborting the starting thread stops a session that was never started; base.Stop then
			// sets the stopped state when no session exists.
			if ((threadStarting != null) && (threadStarting.IsAlive))
			{
				threadStarting.Abort();
			}

			base.Stop();
		}

		/// <summary>
		/// Writes message about error
		/// </summary>
		/// <param name="message">message about error</param>
		protected override void OnError(string message)
		{
			base.OnError(message);
		}

		/// <summary>
		/// Writes message about stopping
		/// </summary>
		protected override void OnStopped()
		{
			if ((threadStarting != null) && (threadStarting.IsAlive))
			{
				threadStarting.Abort();
			}

			if (taskState != TaskState.tsError)
			{
				OnStateChanged(TaskState.tsStopped);
			}
			Competed();
		}

		/// <summary>
		/// Writes message about finishing
		/// </summary>
		protected override void OnFinished()
		{
			if (taskState != TaskState.tsError)
			{
				OnStateChanged(TaskState.tsFinished);
			}

			Competed();

			// The task takes itself out of the pool on success and then refreshes the node so the
			// cleared indexes show.
			Model.Model.MainModel.TaskPool.Delete(this);

			baseNode.Refresh();
		}

		protected override void SessionObserver_Started()
		{
			// Set before the base handler, which changes the state to running, so the UI shows the
			// preparing text.
			taskInfo.Progress = strPreparing;

			Trace.WriteLine("Clear index task started");

			base.SessionObserver_Started();
		}

		private void Competed()
		{

		}
		private void Inv_Competed(List<StorageNode> toUpdate)
		{

		}

	}

    /// <summary>
    /// Class is used to filter export related tasks
    /// </summary>
    public class ExportTaskFilter : ITaskFilter
    {
        /// <summary>
        /// Collection of export related tasks
        /// </summary>
        static Dictionary<Type, Object> tasks;

        /// <summary>
        /// Only the exact types are matched; subclasses of these tasks are not treated as export
        /// tasks.
        /// </summary>
        static ExportTaskFilter()
        {
            tasks = new Dictionary<Type, object>();

            tasks.Add(typeof(ExportTask), null);
            tasks.Add(typeof(DataAcquisitionTask), null);
            tasks.Add(typeof(StreamAcquiringTask), null);
            tasks.Add(typeof(IndexResultsAcquiringTask), null);
        }
        
        #region ITaskFilter Members
        
        /// <summary>
        /// Checks if type of task passed is one of export related tasks
        /// </summary>
        /// <param name="task">task to verify</param>
        /// <returns>true is verified, false otherwise</returns>
        public bool Validate(ITask task)
        {
            // A null task throws NullReferenceException.
            return tasks.ContainsKey(task.GetType());
        }
        
        #endregion
    }
}
