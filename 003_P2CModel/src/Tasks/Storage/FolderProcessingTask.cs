/*
 * Scans the given files and folders on a background thread and collects the ones that can be
 * mounted into FoundItems. Start joins any earlier thread and then runs ProcessSource over each
 * source item. Folders are walked, recursing into subfolders when the recursive flag is set, and
 * each file is passed to the native stream detector. Pause resets a shared ManualResetEvent that
 * the worker waits on before each item. Stop sets a cancel flag and releases that event so a
 * paused worker can exit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;

using P2CModel.Model;
using P2CModel.Tasks;
using P2CModel.NativeWrappers;
using P2CModel.Tasks.Helpers;
using P2CModel.Nodes.Storage;

namespace P2CModel.Tasks.Storage
{
	public class FolderProcessingTask : BaseTask, ITask
	{
		private List<SourceItem> sourceItems;
		private List<string> pluginIds;
		private List<MountSource> foundItems = new List<MountSource>();
		private Thread processingThread;
		/// <summary>
		/// Starts signalled so the worker runs at once; Pause resets it and the worker blocks at
		/// its next WaitOne.
		/// </summary>
		private ManualResetEvent pauseEvent = new ManualResetEvent(true);
		private StreamDetectorManager detectorManager =
			Model.Model.MainModel.ConnectionManager.LocalConnection.StreamDetectorManager;

		private bool cancelProcessing = false;
		private bool recursive;

		private int foldersCount = 0;

		#region Native members

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetFileStream")]
		static extern IntPtr GetFileStream([MarshalAs(UnmanagedType.LPWStr)] string path, out IntPtr stream);

		#endregion Native members

        public FolderProcessingTask(List<SourceItem> sourceItems, List<string> pluginIds, bool recursive)
      {
        this.sourceItems = sourceItems;
        this.recursive   = recursive;
        this.pluginIds   = pluginIds;

        // A maildir request alongside other plugins is replaced by eml. For example,
        // ["maildir_plugin", "zip_plugin"] becomes ["zip_plugin", "eml_plugin"]. A list holding
        // only "maildir_plugin" is left as is.
        if (this.pluginIds.Contains("maildir_plugin") && this.pluginIds.Count > 1)
        {
          if (!this.pluginIds.Contains("eml_plugin"))
          {
            this.pluginIds.Add("eml_plugin");
          }

           this.pluginIds.Remove("maildir_plugin");
        }
      }

      #region ITask members

      public override string IconName
      {
        get { return "counting"; }
      }

      public override bool IsAgentTask
      {
        get { return false; }
      }

      public override string SessionId
      {
        get { return ""; }
      }

			public override void Start()
			{
				StartProcessing();
			}

			public override void Stop()
			{
				StopProcessing();
			}

			public override void Pause()
			{
				pauseEvent.Reset();

				lock (syncTask)
				{
					taskState = TaskState.tsPaused;
				}
				OnUpdate();
			}

			public override void Resume()
			{
				base.Resume();

				pauseEvent.Set();
				lock (syncTask)
				{
					taskState = TaskState.tsRunning;
				}
				OnUpdate();
			}

			public override void Dispose()
			{
				Stop();
			}

			public event EventHandler<FolderTaskErrorEventArgs> Error;

			#endregion //ITask members

			/// <summary>
			/// Any running pass is cancelled first and its thread is joined, so only one thread
			/// adds to the foundItems list at a time.
			/// </summary>
			private void StartProcessing()
			{
				StopProcessing();
				if (processingThread != null)
				{
					processingThread.Join();
				}

				lock (syncTask)
				{
					taskState = TaskState.tsReady;
					cancelProcessing = false;
				}

				processingThread = new Thread(ProcessingThreadRun);
				processingThread.Start();
			}

			/// <summary>
			/// The cancel flag and stopped state are set only while the thread is alive, so
			/// stopping an idle task changes nothing but the event.
			/// </summary>
			private void StopProcessing()
			{
				if (processingThread != null && processingThread.IsAlive)
				{
					lock (syncTask)
					{
						cancelProcessing = true;
						taskState = TaskState.tsStopped;
						taskInfo.Progress = "";
					}
				}

				// Releases a paused worker so it can wake, see cancelProcessing and leave its loop
				// instead of blocking forever.
				pauseEvent.Set();
			}

			private void OnLogMessage(string message)
			{
          if (Error != null)
          {
            Error(this, new FolderTaskErrorEventArgs(message));
          }
			}

			private void ProcessingThreadRun()
			{
				try
				{
					lock (syncTask)
					{
						taskState = TaskState.tsRunning;
					}
					OnStateChanged();


          foreach (SourceItem item in sourceItems)
          {
            // The worker waits here between source items while paused; cancellation is checked
            // only after the wait returns.
            pauseEvent.WaitOne();
            if (cancelProcessing) break;

              ProcessSource(item, recursive);
          }

          lock (syncTask)
					{
              taskState = TaskState.tsFinished;
					}
					OnStateChanged();
				}
				catch (Exception ex)
				{
					// Any exception that escapes the walk is handed to the model, and the thread
					// then ends.
					Model.Model.MainModel.OnProcessException(ex);
				}
			}

			/// <summary>
			/// Opens the file as a native stream and asks the detector which mount plugins
			/// recognise it. Only the first detected plugin that is both requested and at
			/// MountLevel -1 is recorded, so each file adds at most one entry, with a single plugin
			/// id.
			/// </summary>
			private bool ProcessFile(string path)
			{
				// открываем файл
				IntPtr streamLinkPtr;
				BaseNativeException.Dispatch(
					GetFileStream(path, out streamLinkPtr)
					);


        using (RandomStreamWrapper streamSource = new RandomStreamWrapper(streamLinkPtr, null))
				{
					int[] mountPluginIds = detectorManager.DetectStream(streamSource);
					for (int i = 0; i < mountPluginIds.Length; i++)
					{
						StreamDetectorManager.MountPluginInfo mInfo = detectorManager.TryGet(mountPluginIds[i]);

						if (mInfo == null) continue;

						// Plugin ids that the detector cannot resolve through TryGet are skipped
						// before this test.
						if ((pluginIds.IndexOf(mInfo.PluginName) != -1) && mInfo.MountLevel == -1)
						{
              MountSource m = new MountSource();
              m.path = path;
              m.pluginId.Add(mInfo.PluginName);
              m.sourceType = MountSourceType.FilePath;
							foundItems.Add(m);
							break;
						}
					}
				}
        return true;
			}

			/// <summary>
			/// A folder is recorded as a source with every requested plugin id before its contents
			/// are scanned. Its files are handled first, then its subfolders when isRecursive is
			/// set. Errors from listing a folder or reading a file are raised through the Error
			/// event and traced, and the walk then goes on.
			/// </summary>
			private bool ProcessSource(SourceItem item, bool isRecursive)
			{
				if (item.sourceType == SourceItem.SourceType.Folder)
				{
          // Counts every folder entered across the whole run, nested ones included, and shows that
          // count as progress.
          taskInfo.Progress = String.Format("{0}", ++foldersCount);
					taskInfo.ProgressCount = foldersCount.ToString();

          //добавляем текущую папку в список найденного

          MountSource m = new MountSource();
          m.path = item.sourcePath;
          m.pluginId.AddRange(pluginIds);
          m.sourceType = MountSourceType.FilePath;
          foundItems.Add(m);

					try
					{
						DirectoryInfo di = new DirectoryInfo(item.sourcePath);
						FileInfo[] files = di.GetFiles();
						foreach (FileInfo file in files)
						{

                  pauseEvent.WaitOne();
                  if (cancelProcessing) break;
                  if (!ProcessSource(new SourceItem(file.FullName, SourceItem.SourceType.File), isRecursive))
                  {
                    return false;
                  }
						}

						// обрабатываем папки
						if (isRecursive && !cancelProcessing)
						{
							DirectoryInfo[] dirs = di.GetDirectories();
							foreach (DirectoryInfo dir in dirs)
							{
                          pauseEvent.WaitOne();
                          if (cancelProcessing) break;
                          // The result of a subfolder's walk is not checked, so the remaining
                          // sibling folders are still visited.
                          ProcessSource(new SourceItem(dir.FullName, SourceItem.SourceType.Folder), isRecursive);
							}
						}
					}
					catch (Exception ex)
					{
						OnLogMessage (ex.Message);
						Trace.WriteLine(ex.Message);
					}
				}

        if (item.sourceType == SourceItem.SourceType.File)
				{
					try
					{
						if (!ProcessFile(item.sourcePath))
            {
              return false;
            }
					}
					catch (Exception ex)
					{
						OnLogMessage (ex.Message);
						Trace.WriteLine(ex.Message);
					}
				}
        return true;
			}

      /// <summary>
      /// Returns the live list that the worker thread adds to.
      /// </summary>
      public List<MountSource> FoundItems
			{
				get { return this.foundItems;; }
			}
	}
}
