#define TRACE
#undef DEBUG

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using P2CModel.NodesLogic;
using P2CModel.Sessions;
using P2CTypes;
using P2CModel.NativeWrappers;
using System.Diagnostics;
using P2CModel.Nodes.Storage;
using P2CModel.Tasks;
using dorlafen.Interfaces;
using System.IO;
using UtilsLib.Utills;
using P2CModel.Exceptions;
using SessionsWrapper;
using UtilsLib.Generic;
using UtilsLib.Mount;
using Encoding = System.Text.Encoding;

namespace P2CModel.Tasks
{
	/// <summary>
	/// Task object, that can connect to one session
	/// </summary>
	public abstract class SessionTask : BaseTask
	{
		/// <summary>
		/// Copy of session pointer
		/// </summary>
		protected BaseSession session;

		/// <summary>
		/// Set when the finished event arrives before Started; Started then replays the stored
		/// state and data through SessionObserver_Finished.
		/// </summary>
		private bool needToFinish;
		private SessionFinishState needToFinish_state;
		private byte[] needToFinish_data;

		/// <summary>
		/// Objects for make functions thread-safe 
		/// </summary>
		protected object sync = new object();

		/// <summary>
		/// Serialises all observer handlers, so progress, pause, resume and finish from the session
		/// never run at the same time for one task.
		/// </summary>
		protected object syncObserver = new object();
		
		/// <summary>
		/// Boxed so it can serve as its own lock object; read through IsRunning and written only
		/// through SetIsRunning.
		/// </summary>
		private ObjectRef<bool> syncIsRunning = new ObjectRef<bool>(false);
		
		private bool useAsyncProcess;
		/// <summary>
		/// Created only when useAsyncProcess is true; every use below checks it for null, except
		/// OnProgress, which relies on the flag.
		/// </summary>
		private TaskQueue processingQueue;
		/// <summary>
		/// Map of Mount point nodes by path
		/// </summary>
		protected Dictionary<string, MountPointNode> mapMountPointNodes = new Dictionary<string, MountPointNode>();
		/// <summary>
		/// Constructor inherited from serialised task
		/// </summary>
		/// <param name="info">serialisation info</param>
		/// <param name="useAsyncProcess">should task progress be processed on separated thread</param>
		protected SessionTask(P2CModel.Tasks.Helpers.TaskSerializationInfo info, bool useAsyncProcess)
			: base(info)
		{
			this.useAsyncProcess = useAsyncProcess;
			if (this.useAsyncProcess)
			{
				processingQueue = new TaskQueue();
			}
		}

		protected SessionTask(P2CModel.Tasks.Helpers.TaskSerializationInfo info)
			: base(info)
		{
			// useAsyncProcess is always false here, so no queue is ever created and progress runs
			// on the observer thread.
			this.useAsyncProcess = false;
			if (useAsyncProcess)
			{
				processingQueue = new TaskQueue();
			}
		}

		/// <summary>
		/// Process task progress and refreses UI
		/// </summary>
		protected abstract void ProcessProgress(byte[] data);

		/// <summary>
		/// Constructor
		/// </summary>
		public SessionTask()
			: this(false)
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="useAsyncProcess">should task progress be processed on separated thread</param>
		public SessionTask(bool useAsyncProcess)
		{
			this.useAsyncProcess = useAsyncProcess;
			if (this.useAsyncProcess)
			{
				processingQueue = new TaskQueue();
			}
		}

		/// <summary>
		/// Hook to session events
		/// </summary>
		/// <param name="session"></param>
		protected void HookToSession(BaseSession session)
		{
			if (session != null)
			{
				/// Set copy of session pointer
				this.session = session;

				// BeforeStart turns progress back on, which AsyncStopOnException turned off, so a
				// restarted session reports progress again.
				this.session.BeforeStart +=
					new BaseSessionDelegate(session_BeforeStart);
				
				/// Hook to events
				this.session.SessionObserver.Started +=
					new ActionDelegate(SessionObserver_Started);
				this.session.SessionObserver.Resumed +=
					new ActionDelegate(SessionObserver_Resumed);
				this.session.SessionObserver.Paused +=
					new ActionDelegate(SessionObserver_Paused);
				this.session.SessionObserver.Progress +=
					new ProgressDelegate(SessionObserver_Progress);
				this.session.SessionObserver.Finished +=
					new FinishedDelegate(SessionObserver_Finished);
			}
		}

		/// <summary>
		/// Unhook from session events
		/// </summary>
		protected void UnhookFromSession()
		{
			if (session != null)
			{
				/// Unhook to events
				session.BeforeStart -=
					new BaseSessionDelegate(session_BeforeStart);
                
                // Removal with a new delegate works because delegates compare equal by target and
                // method, so each handler added in HookToSession is taken off.
                session.SessionObserver.Started -=
						new ActionDelegate(SessionObserver_Started);

				session.SessionObserver.Resumed -=
						new ActionDelegate(SessionObserver_Resumed);

				session.SessionObserver.Paused -=
						new ActionDelegate(SessionObserver_Paused);

				session.SessionObserver.Progress -=
						new ProgressDelegate(SessionObserver_Progress);

				session.SessionObserver.Finished -=
						new FinishedDelegate(SessionObserver_Finished);
			}
		}

		private void session_BeforeStart(BaseSession session)
		{
			lock (progressEnabled)
			{
				progressEnabled.Value = true;
			}
		}
		/// <summary>
		/// Handler of started session event
		/// </summary>
		protected virtual void SessionObserver_Started()
		{
			// Set before taking the observer lock so ProcessTask already accepts progress when the
			// first event comes in.
			SetIsRunning = true;
            
			lock (syncObserver)
			{
				if (session != null)
				{
					if (processingQueue != null)
					{
						processingQueue.Start();
					}
                    
					OnRestarted();
					OnStateChanged(TaskState.tsRunning);
				}

				// A finish that arrived before the task left its not-started state is replayed
				// here, after the running state is set, so it is not lost.
				if (needToFinish)
				{
					// Cleared after the replay, so a last progress buffer is still processed while
					// running; SessionObserver_Finished ends by unhooking and disposing the session.
					SessionObserver_Finished(needToFinish_state, needToFinish_data);
					SetIsRunning = false;
				}
			}
		}
        
		/// <summary>
		/// Handler of resumed session event
		/// </summary>
		protected virtual void SessionObserver_Resumed()
		{
			lock (syncObserver)
			{
				if (session != null)
				{
					OnUpdate(TaskState.tsRunning);
				}
			}
		}
        
		/// <summary>
		/// Handler of paused session event
		/// </summary>
		protected virtual void SessionObserver_Paused()
		{
			lock (syncObserver)
			{
				if (session != null)
				{
					OnUpdate(TaskState.tsPaused);
				}
			}
		}

		/// <summary>
		///  Handler of progress session event
		/// </summary>
		private void SessionObserver_Progress(byte[] data)
		{
			lock (syncObserver)
			{
				bool block = false;
				try
				{
					// progressEnabled is locked apart from syncObserver so AsyncStopOnException
					// can switch progress off without waiting for a running handler.
					lock (progressEnabled)
					{
						if (!progressEnabled.Value)
						{
							return;
						}

						// While reset, waitLastProgress tells waiters that a progress call is
						// still in flight; the finally sets it again even if OnProgress throws.
						waitLastProgress.Reset();
						block = true;
					}

					OnProgress(data);
				}
				finally
				{
					if (block)
					{
						waitLastProgress.Set();
					}
				}
			}
		}

		/// <summary>
		/// Fill task info with error message from data
		/// </summary>
		/// <param name="data">data contained error message</param>
		protected virtual void SessionObserver_FinishedWithError(byte[] data)
		{
			lock (syncObserver)
			{
				string errorText = "Unknown error";

				if (data != null && data.Length > 0)
				{
					errorText = Encoding.ASCII.GetString(data);
				}

				OnError(errorText);
			}
		}

		/// <summary>
		/// Fill task info with win32 error message from data. Data must be in in specific format (first 4 bytes - code of message, second 4 bytes - win32 error, next wstring - path of sourse of error)
		/// </summary>
		/// <param name="data">data contained win32 error message</param>
		protected virtual void SessionObserver_ProcessWin32Error(byte[] data)
		{
			lock (syncObserver)
			{
				string errorText = "Unknown error";
				// The task is put into the error state first with a generic text; the branches
				// below may then replace that text with a more precise one.
				OnError(errorText);
				try
				{
					using (MemoryStream mem = new MemoryStream(data))
					using (BinaryReader mr = new BinaryReader(mem))
					{
						// Layout: 4-byte message code (skipped), 4-byte win32 code, then an
						// optional wide string with the path. A buffer under 8 bytes makes a read
						// throw, and the catch passes that to the model.
						mr.ReadUInt32();// We can skip first uint
						int win32Code = mr.ReadInt32();


						string path = "";
						if (Win32Errors.IsDiskFullError(win32Code))
						{
							// For disk full the system message for the win32 code is used as the
							// error text.
							SessionObserver_FinishedWithError(Encoding.ASCII.GetBytes(new System.ComponentModel.Win32Exception(win32Code).Message));
						}
						else if (Win32Errors.IsFileNotExist(win32Code))
						{
							SessionObserver_FinishedWithError(Encoding.ASCII.GetBytes("SearchSessionUser.IndexNotFound"));
						}
						else if (Win32Errors.IsOutOfMemory(win32Code))
						{
							SessionObserver_FinishedWithError(Encoding.ASCII.GetBytes("SearchSessionUser.OutOfMemory"));
						}
						else if (data.Length > 8)
						{
							// The path is read only when at least one 4-byte character follows the
							// two codes; a 9 to 12 byte buffer leaves the path empty.
							if (data.Length > 12)
							{
								path = ParseHelper.ReadWString(mr);
							}

							if (ConnectionHelper.IsConnectionError(win32Code))
							{
								MountPointNode node = null;

								// try to find exacly match
								if (mapMountPointNodes.Count == 1)
								{
									node = new List<MountPointNode>(mapMountPointNodes.Values)[0]; 
								}
								else
									mapMountPointNodes.TryGetValue(path, out node);

								if (node != null)
								{
									// Thrown only to reach the catch below, which passes the
									// connection failure for the node to the main model.
									throw new Win32FailException(node, errorText, (uint)win32Code);
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					Model.Model.MainModel.OnProcessException(e);
				}
			}
		}

		/// <summary>
		/// Handler of session finished event
		/// </summary>
		/// <param name="state">state of finished</param>
		/// <param name="data">additional info</param>
		protected virtual void SessionObserver_Finished(SessionFinishState state, byte[] data)
		{
			lock (syncObserver)
			{
				// If we call it faster than our task is running, then finish state must be executed when status is running
				if (TaskStates.IsNotStarted(taskState) && !needToFinish)
				{
					needToFinish = true;
					needToFinish_state = state;
					needToFinish_data = data;
					SetIsRunning = false;

					return;
				}

				try
				{
					try
					{
						// cancel task
						if (session != null && session.Stopped)
						{
							SetIsRunning = false;
							OnStopped();
						}
						else
						{
							switch (state)
							{
								case SessionFinishState.sfsNotStarted:
									SetIsRunning = false;
									OnStopped();
									break;
								case SessionFinishState.sfsSuccess:
									// Wait until queued progress has been handled so the final
									// state is not followed by stale progress updates.
									if (processingQueue != null)
									{
										processingQueue.WaitForFinish();
									}
									OnFinished();
									break;
								case SessionFinishState.sfsSuccessWithLastProgress:
									// The final progress buffer is processed before the finish, so
									// its result is in place when the state turns to finished.
									SessionObserver_Progress(data);
									if (processingQueue != null)
									{
										processingQueue.WaitForFinish();
									}
									OnFinished();
									break;
								case SessionFinishState.sfsStopped:
									SetIsRunning = false;
									OnStopped();
									break;
								case SessionFinishState.sfsSuccessWithStatus:
									// The same buffer is passed both as progress and as the finish
									// status.
									SessionObserver_Progress(data);
									SetIsRunning = false;
									OnFinishedWithStatus(data);
									break;
								case SessionFinishState.sfsErrorWin32:
									SetIsRunning = false;
									SessionObserver_ProcessWin32Error(data);
									break;
								default:
									SetIsRunning = false;
									SessionObserver_FinishedWithError(data);
									break;
							}
						}
					}
					catch (Exception ex)
					{
						OnException(ex);
					}
				}
				finally
				{
					// The session is always unhooked and released, even when a handler above
					// throws, so this task gets no more events from it.
					lock (sync)
					{
						if (session != null)
						{
							UnhookFromSession();
							// Release copy of session pointer
							session.Dispose();
							session = null;
						}
					}

					// Reset so the task can be started again with a new session.
					needToFinish = false;
					SetIsRunning = false;
				}
			}
		}

		/// <summary>
		/// Try to pause session
		/// </summary>
		public override void Pause()
		{
			try
			{
				lock (sync)
				{
					if (session != null && TaskStates.IsRunning(taskState))
					{
						session.Pause();
					}
				}
			}
			catch (Exception ex)
			{
				OnException(ex);
			}
		}
		/// <summary>
		/// Try to resume session
		/// </summary>
		public override void Resume()
		{
			// base.Resume runs first, even when no session is attached.
			base.Resume();

			try
			{
				lock (sync)
				{
					if (session != null)
					{
						session.Resume();
					}
				}
			}
			catch (Exception ex)
			{
				OnException(ex);
			}
		}

		/// <summary>
		/// Try to sttop session
		/// </summary>
		public override void Stop()
		{
			try
			{
				lock (sync)
				{
					if (session != null)
					{
						// The queue is stopped before the session, so no further progress is
						// handled while the session winds down.
						if (processingQueue != null)
						{
							processingQueue.Stop();
						}

						session.Stop();
					}
					else if (taskState != TaskState.tsError)
					{
						OnStateChanged(TaskState.tsStopped);
					}
				}
			}
			catch (Exception ex)
			{
				OnException(ex);
			}
		}

		/// <summary>
		/// Disposes object
		/// </summary>
		public override void Dispose()
		{
				// Unhooking comes before Dispose so the session cannot call back into a
				// half-disposed task.
				try
				{
					lock (sync)
					{
						if (processingQueue != null)
						{
							processingQueue.Dispose();
						}

						if (session != null)
						{
							UnhookFromSession();

							// Release copy of session pointer
							session.Dispose();
						}
                        
						// release objects
						if (mapMountPointNodes != null)
						{
							mapMountPointNodes.Clear();
							mapMountPointNodes = null;
						}
					}
				}
				catch (Exception ex)
				{
					Model.Model.MainModel.OnProcessException(ex);
				}
				finally
				{
					// Release copy of session pointer
					lock (sync)
					{
						// Cleared in finally so the session reference is dropped even if disposal
						// throws.
						session = null;
					}
				}
		}

		/// <summary>
		/// for visibility in derived classes
		/// </summary>
		public override string SessionId
		{
			get
			{
				if (session != null)
				{
					return session.SessionId;
				}

				return "";
			}
		}

		/// <summary>
		/// For get and relay set task rank
		/// </summary>
		public override int Rank
		{
			get
			{
				if (session != null)
				{
					// While a session is attached the rank is read from the session manager, not
					// from the cached field.
					return session.SessionManager.GetRank(session.SessionId);
				}

				return rank;
			}
			set
			{
				// Without a session the new rank is dropped and the cached value stays unchanged.
				if (session != null)
				{
					rank = value;
					session.SessionManager.SetRank(value, session.SessionId);
				}
			}
		}


		#region Actions for session states

		/// <summary>
		/// Actions when session started same as initial start
		/// </summary>
		protected virtual void OnRestarted()
		{
		}

		/// <summary>
		/// Actions when session stopped
		/// </summary>
		protected virtual void OnStopped()
		{
			// An error state is kept; stopping does not overwrite the error text or state.
			if (taskState != TaskState.tsError)
			{
				taskInfo.Progress = "";
				OnStateChanged(TaskState.tsStopped);
			}
		}

		/// <summary>
		/// Actions when session finished
		/// </summary>
		protected virtual void OnFinished()
		{
			if (processingQueue != null)
			{
				processingQueue.WaitForFinish();
			}

			if (taskState != TaskState.tsError)
			{
				taskInfo.Progress = "Done";
				OnStateChanged(TaskState.tsFinished);
			}
		}

		/// <summary>
		/// Actions when session contained information about finished with status
		/// </summary>
		/// <param name="data">array of bytes that includes session output</param>
		protected virtual void OnFinishedWithStatus(byte[] data)
		{
			if (processingQueue != null)
			{
				processingQueue.WaitForFinish();
			}

			if (taskState != TaskState.tsError)
			{
				taskInfo.Progress = "Done";
				OnStateChanged(TaskState.tsFinished);
			}
		}

		/// <summary>
		/// Actions when session finished with error
		/// </summary>
		/// <param name="message">error message</param>
		protected virtual void OnError(string message)
		{
			taskInfo.Progress = message;
			OnStateChanged(TaskState.tsError);
		}

		#endregion

		// Async sesssion processing

		/// <summary>
		/// Main processing of task progress
		/// </summary>
		/// <param name="obj">Array of bytes that contained progress info</param>
		private void ProcessTask(Object obj)
		{
			// Progress that arrives after the task stopped running, including items still in the
			// queue, is dropped.
			if (!IsRunning)
			{
				return;
			}

			var data = obj as byte[];
			if (data != null)
			{
				ProcessProgress(data);
                data = null;
			}
		}

		/// <summary>
		/// Queue progress async processing or start immediately depending on option useAsyncProcess
		/// </summary>
		/// <param name="data">Array of bytes that contained progress info</param>
		private void OnProgress(byte[] data)
		{
			// processingQueue exists whenever useAsyncProcess is true, since both are set together
			// in the constructors.
			if (useAsyncProcess)
			{
				processingQueue.QueueTask(ProcessTask, data);
			}
			else
			{
				ProcessTask(data);
			}
		}


		private delegate void ExceptionDelegate(Exception ex);
		/// <summary>
		/// Method for stop session in case if incoming exception in task awaits progress
		/// </summary>
		/// <param name="ex">incoming exception</param>
		protected void AsyncStopOnException(Exception ex)
		{
			// Switched off first so progress events that arrive during the async stop are ignored.
			lock (progressEnabled)
			{
				progressEnabled.Value = false;
			}

			OnStateChanged(TaskState.tsError);

			ExceptionDelegate expD =
				new ExceptionDelegate(AsyncStopRun);
			// Stop runs on a thread-pool thread, so the caller, which may be inside a progress
			// handler holding syncObserver, does not block on the session.
			expD.BeginInvoke(ex, null, null);
		}
		private void AsyncStopRun(Exception ex)
		{
			try
			{
				Stop();
				OnException(ex);
			}
			catch (Exception ex2)
			{
				Model.Model.MainModel.OnProcessException(ex2);
			}
		}

		public bool IsRunning
		{
			get
			{
				lock (syncIsRunning)
				{
					return syncIsRunning.Value;
				}
			}
		}
		private bool SetIsRunning
		{
			set
			{
				lock (syncIsRunning)
				{
					syncIsRunning.Value = value;
				}
			}
		}
	}
}
