/*
 * Drives export of storage items through a native export plugin chosen by output format, and turns
 * the plugin's binary progress and error messages into updates. The constructor fixes the format,
 * maps it to a plugin name and display strings, and builds a native options container that Dispose
 * releases. A caller gets an ExportSession through a PrepareToStartDelegate, and one Start
 * overload runs it either on the calling thread or on a worker thread. OnProgress and
 * OnFinishedWithError decode the messages sent back during the run, and PrevTasksCount lets counts
 * add up over several consecutive exports.
 */
namespace P2CModel.Tasks.Helpers
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading;
	using P2CModel.NodesLogic;
	using P2CModel.Sessions;
	using static P2CModel.Tasks.Storage.ExportTask;
	using UtilsLib.Utills;
	using P2CModel.Utils;
	using P2CModel.Model;

	public class ExportHelper : BaseTaskHelper
	{
		public static string strName = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ExportTask.Name");

		public static string strMessagesProcessed = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ExportTask.MessagesProcessed");

		public static string strOutputFormat_AttachOnly = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ExportTask.Destination.OutputFormat.AttachOnly");
        public static string strOutputFormat_EML = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ExportTask.Destination.OutputFormat.EML");
		public static string strOutputFormat_EMX = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ExportTask.Destination.OutputFormat.EMX");
		public static string strOutputFormat_MSG = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ExportTask.Destination.OutputFormat.MSG");
		public static string strOutputFormat_PST = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ExportTask.Destination.OutputFormat.PST");
        public static string strOutputFormat_MHT = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ExportTask.Destination.OutputFormat.MHT");
        public static string strCategoryExport = P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("Export");

		public static string strMAPIInitError = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ExportTask.MAPIInitError");
		public static string strOutlook64Error = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ExportTask.Outlook64InitError");

		/// <summary>
		/// Native form of exportOptions, created once in the constructor and passed to every
		/// session start; it is owned here and released in Dispose.
		/// </summary>
		private P2CModel.NativeWrappers.StorageContainer options;
		private ExportOptions exportOptions;
		private string pathToExport;
		private ExportOutputFormat outputFormat;
		private string pluginName;
		/// <summary>
		/// lastCount is the count reported by the current session and prevTasksCount the total
		/// carried over from earlier ones; their sum is what is shown.
		/// </summary>
		private long lastCount;
		private long prevTasksCount;
		internal string strFormat;
		internal string shortFormatString;
		private Thread startThread;

		public delegate void PrepareToStartDelegate(out ExportSession exportSession);

		public ExportHelper(ExportOutputFormat outputFormat, ExportOptions options, string pathToExport) {
			this.outputFormat = outputFormat;
			this.exportOptions = options;
			this.options = exportOptions.CreateStorageContainer();
			this.pathToExport = pathToExport;
			SetStrings();
		}

		/// <summary>
		/// Builds one export task per evidence root from a search's results. It keeps each distinct
		/// URL whose type contains typeFilter, groups the URLs by their root storage node, and
		/// pairs each group with the same URLs with the root's URL removed. For example, root "ev1"
		/// and URL "ev1/box/42" give the path "/box/42". Returns null when the search has no result
		/// set.
		/// </summary>
		public static List<ExportTaskParams> MakeExportTasksForSearchResults(string typeFilter, int taskId) {
			IEnumerable<SearchResultData> searchResults = SearchHelper.GetAllResults(taskId);
			if (searchResults == null) {
				return null;
			}

			// The dictionary serves as a set, so a URL listed by several results is exported once.
			Dictionary<string, int> paths = new Dictionary<string, int>();
			foreach (SearchResultData data in searchResults) {
				if (data.Type.Contains(typeFilter) && !paths.ContainsKey(data.Url)) {
					paths.Add(data.Url, 0);
				}
			}

			Dictionary<StorageNode, List<string>> pathCollections = new Dictionary<StorageNode, List<string>>();

			foreach (string key in paths.Keys) {
				StorageNode evNode = URLNavigator.GetRootStorageNode(key);
				if (!pathCollections.ContainsKey(evNode)) {
					pathCollections.Add(evNode, new List<string>());
				}
				pathCollections[evNode].Add(key);
			}

			List<ExportTaskParams> res = new List<ExportTaskParams>();
			foreach (StorageNode root in pathCollections.Keys) {
				List<string> pathCollection = new List<string>();
				List<string> urlCollection2 = pathCollections[root];
				foreach(string url2 in urlCollection2){
					pathCollection.Add(url2.Replace(root.URL, ""));
				}
				res.Add(new ExportTaskParams(pathCollection, urlCollection2, root));
			}

			return res;
		}

		/// <summary>
		/// Maps the output format to the plugin name passed to the session and to display strings;
		/// a format not listed throws, so the constructor fails.
		/// </summary>
		private void SetStrings() {
			switch (outputFormat) {
				case ExportOutputFormat.AttachOnly:
					this.pluginName = "att_export";
					this.shortFormatString = strOutputFormat_AttachOnly;
					this.strFormat = "Attachments only";
					break;
				case ExportOutputFormat.EML:
					this.pluginName = "eml_export";
					this.shortFormatString = strOutputFormat_EML;
					this.strFormat = "EML";
					break;
				case ExportOutputFormat.EMX:
					this.pluginName = "emx_export";
					this.shortFormatString = strOutputFormat_EMX;
					this.strFormat = "EMX";
					break;
				case ExportOutputFormat.MSG:
					this.pluginName = "msg_export";
					this.shortFormatString = strOutputFormat_MSG;
					this.strFormat = "MSG";
					break;
				case ExportOutputFormat.PST:
					this.pluginName = "pst_export";
					this.shortFormatString = strOutputFormat_PST;
					this.strFormat = "PST";
					break;
                case ExportOutputFormat.MHT:
                    this.pluginName = "mht_export";
                    this.shortFormatString = strOutputFormat_MHT;
                    this.strFormat = "MHT";
                    break;
				default:
					throw new ArgumentException("Wrong output format");
			}
		}

		/// <summary>
		/// Runs the export on the calling thread for URLs in a single storage; a null or empty path
		/// falls back to the constructor's export path.
		/// </summary>
		public void Start(PrepareToStartDelegate prepareToStart, List<string> urls, List<string> paths, StorageNode root, string path) {
			if (string.IsNullOrEmpty(path)) {
				path = pathToExport;
			}
			ExportSession session;
			prepareToStart(out session);
			session.Start(pluginName, urls, root.Storage, paths, options, path);
		}

		/// <summary>
		/// Starts the export on a new thread. The arguments are packed into an object array whose
		/// order must match the unpacking in StartThread.
		/// </summary>
		public void Start(PrepareToStartDelegate prepareToStart, List<StorageNode> storages, List<string> paths, List<string> databaseUrls, string newPath) {
			ExportSession session;
			prepareToStart(out session);
			startThread = new Thread(StartThread);
			startThread.Start(new object[] { session, storages, paths, databaseUrls, newPath });
		}

		/// <summary>
		/// Thread entry point. An abort from Dispose ends it silently, and any other failure is
		/// reported through OnError instead of escaping the thread.
		/// </summary>
		public void StartThread(object obj) {
			try {
				int count = 0;
				object[] parameters = (object[])obj;
				ExportSession session = (ExportSession)parameters[count++];
				List<StorageNode> storages = (List<StorageNode>)parameters[count++];
				List<string> paths = (List<string>)parameters[count++];
				List<string> databaseUrls = (List<string>)parameters[count++];
				string newPath = (string)parameters[count++];

				List<P2CModel.NativeWrappers.StorageWrapper> nativeStorages = new List<P2CModel.NativeWrappers.StorageWrapper>();

				foreach (StorageNode storage in storages) {
					nativeStorages.Add(storage.Storage);
				}

				if (string.IsNullOrEmpty(newPath)) {
					newPath = this.pathToExport;
				}
				session.Start(pluginName, nativeStorages, paths, options, newPath, databaseUrls);
			}
			catch (ThreadAbortException){
			}
			catch (Exception e) {
				OnError(e);
			}
		}

		/// <summary>
		/// Each progress message carries one Int64 count for the current session. For example,
		/// prevTasksCount 120 and a reported 30 show 150 both in the progress text and as
		/// ProgressCount.
		/// </summary>
		public void OnProgress(byte[] data) {
			using (MemoryStream stream = new MemoryStream(data)) {
				using (BinaryReader reader = new BinaryReader(stream)) {
					lastCount = reader.ReadInt64();
					OnUpdate(UpdateValue.Progress, string.Format(strMessagesProcessed, prevTasksCount + lastCount));
					OnUpdate(UpdateValue.ProgressCount, (prevTasksCount + lastCount).ToString());
				}
			}
		}

		/// <summary>
		/// Reads an error category and code and hands them to Dispatch; any exception from reading
		/// or dispatching is mapped to a more specific message where its type is recognized. code
		/// stays 0 if reading fails before it.
		/// </summary>
		public void OnFinishedWithError(byte[] data) {
			int category = 0, code = 0;
			try {
				using (MemoryStream ms = new MemoryStream(data)) {
					using (BinaryReader br = new BinaryReader(ms)) {
						category = br.ReadInt32();
						code = br.ReadInt32();
						P2CModel.NativeWrappers.BaseNativeException.Dispatch(category, code);
					}
				}
			} catch (Exception e) {
				if (e is P2CModel.NativeWrappers.InitErrorException) {
					OnError(new Exception(strMAPIInitError, e));
				} else if (e is P2CModel.NativeWrappers.InitOutlook64ErrorException) {
					OnError(new Exception(strOutlook64Error, e));
				} else if (e is P2CModel.NativeWrappers.Win32FailNativeException) {
					// Win32 failures and interruptions are refined by code: disk-full and
					// bad-network-path codes get their own message key, and all other codes pass
					// the exception through unchanged.
					if (Win32Errors.IsDiskFullError(code)) {
						OnError(new Exception("Exception.DiskFull", e));
					} else {
						OnError(e);
					}
				} else if (e is P2CModel.NativeWrappers.InterruptedException) {
					if (Win32Errors.IsBadNetPath(code)) {
						OnError(new Exception("Exception.SourceConnectionLost", e));
					} else {
						OnError(e);
					}
				} else {
					OnError(e);
				}
			}
		}

		/// <summary>
		/// Aborts a still-running export thread and releases the native options container; a second
		/// call skips the container because options is then null.
		/// </summary>
		public override void Dispose() {
			if (startThread != null && startThread.IsAlive) {
				startThread.Abort();
			}
			if (options != null) {
				options.Dispose();
				options = null;
			}
		}

		public long LastCount {
			get { return lastCount; }
		}

		public long PrevTasksCount {
			get { return prevTasksCount; }
			set { prevTasksCount = value; }
		}

		/// <summary>
		/// Sum of the current and carried-over counts, the same number that OnProgress displays.
		/// </summary>
		public long TotalCount {
			get { return lastCount + prevTasksCount; }
		}

		public ExportOptions ExportOptions {
			get { return exportOptions; }
		}

		internal string PathToExport {
			get { return pathToExport; }
		}

		internal ExportOutputFormat OutputFormat {
			get { return outputFormat; }
		}
	}
}
