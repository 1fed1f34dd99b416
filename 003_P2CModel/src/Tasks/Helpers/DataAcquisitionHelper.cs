/*
 * Turns a binary progress stream from an acquisition provider into a folder and file tree on disk
 * under a destination root. The constructor pushes the root onto a stack of open folders, each
 * begin-folder marker pushes a new folder and each end-folder marker pops one, so files are placed
 * in whichever folder is on top of the stack. GetStartBuffer builds the request that starts
 * acquisition, OnProgress is then fed each data chunk, and OnCompleted reports the final folder
 * and file counts. Timestamps from the stream are applied after each file or folder is finished,
 * and Dispose closes any file still open.
 */
namespace P2CModel.Tasks.Helpers
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using P2CModel.NodesLogic;
	using P2CModel.Utils;
	using UtilsLib.Utills;
	using P2CModel.Model;
	using P2CModel.Tasks.Storage;

	public class DataAcquisitionHelper : BaseTaskHelper {
		public static string strName = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("DataAcquiringTask.Name");
		public static string strNavigation = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("DataAcquiringTask.Navigation");
		public static string strAcquiring = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("DataAcquiringTask.Acquiring");
		public static string strPreparing = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("DataAcquiringTask.Preparing");
		public static string strCompleted = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("DataAcquiringTask.Completed");
		public static string Category = P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("Acquiring");

		public event AcquisitionDelegate BeginFolderAcquisition;
		public event AcquisitionDelegate EndStreamAcquisition;
		public event FolderCreatedDelegate CreateSummaryStream;
		public event FolderAcquiredDelegate EndFolderAcquisition;

		private IAcquisitionProvider provider;
		/// <summary>
		/// Stack of folders being filled; its top receives every new file or subfolder, and the
		/// root stays at the bottom from construction on.
		/// </summary>
		private Stack<FolderData> folderPaths = new Stack<FolderData>();
		private FolderData rootFolder;
		private string path;
		/// <summary>
		/// State of the file being written; it lives in fields because one file's blocks may arrive
		/// in separate OnProgress calls.
		/// </summary>
		private string lastURL = null;
		private long fileSize;
		private string filePath;
		private FileStream fileStream;
		private long folderCounter;
		private long filesCounter;

		/// <summary>
		/// Timestamps last parsed from the stream. They persist between calls, so a file closed
		/// without timestamp data (a new file starting, or Dispose) gets the values kept from the
		/// previous item, or the current time if none were ever set.
		/// </summary>
		private DateTime? currentCreationTime = null;
		private DateTime? currentLastAccessTime = null;
		private DateTime? currentLastModificationTime = null;
		private DateTime? currentChangeTime = null;

		public DataAcquisitionHelper(IAcquisitionProvider provider, string path) {
			this.provider = provider;
			this.path = path;
			rootFolder = new FolderData(path);
			folderPaths.Push(rootFolder);
		}

		public FolderData CurrentFolderData {
			get { return folderPaths.Peek(); }
		}

		public FolderData RootFolder {
			get {
				return rootFolder;
			}
		}

		public string Path {
			get { return path; }
		}

		/// <summary>
		/// Serializes the start request in a fixed order: the recursive flag, then the evidence
		/// root paths, the root URL, the parent URL and the parent path, then the items and then
		/// the plugins. Each list is preceded by its Int32 count so that the reader knows how many
		/// strings follow.
		/// </summary>
		public byte[] GetStartBuffer(List<string> evidenceRootPaths, string rootUrl, string parentPath, string parentURL, List<string> items, bool recursive, List<string> plugins) {
			using (MemoryStream memoryStream = new MemoryStream()) {
				using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
					binaryWriter.Write(recursive);
					binaryWriter.Write(evidenceRootPaths.Count);
					foreach (string rootPath in evidenceRootPaths) {
						ParseHelper.WriteWString(binaryWriter, rootPath);
					}
					ParseHelper.WriteWString(binaryWriter, rootUrl);
					ParseHelper.WriteWString(binaryWriter, parentURL);
					ParseHelper.WriteWString(binaryWriter, parentPath);

					binaryWriter.Write(items.Count);
					foreach (string item in items) {
						ParseHelper.WriteWString(binaryWriter, item);
					}

					binaryWriter.Write(plugins.Count);
					foreach (string plugin in plugins) {
						ParseHelper.WriteWString(binaryWriter, plugin);
					}

					return memoryStream.GetBuffer();
				}
			}
		}

		/// <summary>
		/// Builds the same kind of request from tree nodes. It climbs to the topmost StorageNode
		/// ancestor and writes the parent's URL relative to that root, then the URL and path of the
		/// parent's own parent, then the URL names of the selected nodes. The root found is
		/// returned through rootNode.
		/// </summary>
		public byte[] GetStartBuffer(INodeCollection nodes, StorageNode parentNode, bool recursive, out StorageNode rootNode) {
			rootNode = parentNode;
			while (rootNode.Parent is StorageNode) {
				rootNode = (StorageNode)rootNode.Parent;
			}

			// Skips the root URL plus one separator character. For example, root "ev" (length 2)
			// and parent "ev/a/b" give Substring(3) = "a/b", while a parent equal to the root
			// gives Min(2, 3) = 2 and an empty string.
			int max = Math.Min(parentNode.URL.Length, rootNode.URL.Length + 1);
			string parentURL = parentNode.URL.Substring(max);
			using (MemoryStream memoryStream = new MemoryStream()) {
				using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
					binaryWriter.Write(recursive);
					ParseHelper.WriteWString(binaryWriter, parentURL);
					ParseHelper.WriteWString(binaryWriter, parentNode.Parent.URL);
					ParseHelper.WriteWString(binaryWriter, parentNode.Parent.Path);

					binaryWriter.Write(nodes.Count);
					foreach (INode node in nodes) {
						ParseHelper.WriteWString(binaryWriter, node.URLName);
					}

					return memoryStream.GetBuffer();
				}
			}
		}

		/// <summary>
		/// Parses one chunk as a sequence of one-byte markers, each followed by its own payload,
		/// until PeekChar reports the end of the chunk; an open file carries over to the next chunk
		/// through the fields.
		/// </summary>
		public void OnProgress(byte[] data) {
			using (MemoryStream ms = new MemoryStream(data)) {
				using (BinaryReader reader = new BinaryReader(ms, Encoding.ASCII)) {
					while (reader.PeekChar() != -1) {
						AcquisitionMarker marker = (AcquisitionMarker)reader.ReadByte();
						switch (marker) {
							case AcquisitionMarker.acBeginFolder:
								string name = ParseHelper.ReadWString(reader);
								string url = ParseHelper.ReadWString(reader);
								// The folder name is made valid for Windows and placed inside the
								// current top folder; if a directory or file with that name
								// already exists, a unique name is used instead.
								string destinationPath = NameChecker.PathCombine(folderPaths.Peek().Path,
									NameChecker.FixWinName(name));
								if (System.IO.Directory.Exists(destinationPath)) {
									destinationPath = NameChecker.CreateUniqueDirName(destinationPath);
								}
								if (System.IO.File.Exists(destinationPath)) {
									destinationPath = NameChecker.CreateUniqueFileName(destinationPath);
								}
								provider.CreateDirectory(destinationPath);
								folderPaths.Push(new FolderData(destinationPath));
								// circumvent exceptions for incorrectly set output paths
								try {
									string dir = System.IO.Path.GetDirectoryName(destinationPath);
									if (dir == null) {
										dir = System.IO.Path.GetPathRoot(destinationPath);
									}
									// A summary stream is requested only for folders created
									// directly inside the destination root. For example, root
									// C:\out and folder C:\out\Inbox produce
									// C:\out\Inbox\summary.txt, while C:\out\Inbox\Sub gets none.
									if (CreateSummaryStream != null && path == dir) {
										CreateSummaryStream(destinationPath + "\\summary.txt");
									}
								} catch (Exception e) {
									System.Diagnostics.Trace.WriteLine(e);
								}
								if (BeginFolderAcquisition != null) {
									BeginFolderAcquisition(url, destinationPath);
								}
								Dictionary<UpdateValue, string> dics = new Dictionary<UpdateValue, string>();
								dics.Add(UpdateValue.Destination, destinationPath);
								dics.Add(UpdateValue.Source, url);
								dics.Add(UpdateValue.Progress, string.Format(strNavigation, name));
								break;
							case AcquisitionMarker.acBeginStreamAcquiring:
								name = ParseHelper.ReadWString(reader);
								this.lastURL = ParseHelper.ReadWString(reader);
								this.fileSize = reader.ReadInt64();
								// If the previous file never received an end marker, it is closed
								// here and stamped with the kept timestamps before the new file is
								// opened.
								if (fileStream != null) {
									provider.CloseFile(fileStream);
									fileStream = null;
									ProcessDatesAndAttributes(null, this.filePath);
								}
								filePath = NameChecker.PathCombine(
									folderPaths.Peek().Path, NameChecker.FixWinName(name));
								if (File.Exists(filePath))
									filePath = NameChecker.CreateUniqueFileName(filePath);
								fileStream = provider.CreateFile(lastURL, filePath);
								dics = new Dictionary<UpdateValue, string>();
								dics.Add(UpdateValue.Destination, filePath);
								dics.Add(UpdateValue.Source, lastURL);
								// A size of zero or less skips the progress text, both here and
								// for each block that follows.
								if (fileSize > 0)
									dics.Add(UpdateValue.Progress, string.Format(strAcquiring, filesCounter + 1, 0, 0, ""));
								OnUpdate(dics);
								break;
							case AcquisitionMarker.acAddStreamBlock:
								int blockSize = reader.ReadInt32();
								if (blockSize > 0) {
									byte[] block = new byte[blockSize];
									// A short read means the chunk ended inside a block; this
									// throws instead of writing a partial block.
									if (reader.Read(block, 0, blockSize) != blockSize) {
										throw new Exception("Wrong buffer size");
									}
									fileStream.Write(block, 0, blockSize);
									if (fileSize > 0) {
										// The position is scaled down by thousands to choose a
										// unit. For example, 2,500,000 of 5,000,000 bytes gives
										// percent 50, filePosition 2.5 and power 2, and the name
										// of that DataSizeType value is looked up as the header
										// for the unit text.
										int percent = (int)(100d * fileStream.Position / fileSize);
										int power = 0;
										float filePosition = fileStream.Position;
										while (filePosition > 1000.0f) {
											filePosition /= 1000.0f;
											power++;
										}
										DataSizeType dataSizeType = (DataSizeType)power;
										string sizeStr = P2CModel.Model.Model.MainModel.ResourceManager.GetHeader(dataSizeType.ToString());
										OnUpdate(UpdateValue.Progress, string.Format(strAcquiring, filesCounter + 1, filePosition.ToString("###.00"), percent, sizeStr));
									}
								}
								break;
							case AcquisitionMarker.acEndStreamAcquiring:
								// The file is closed first, so that the timestamps following this
								// marker and the read-only attribute are applied to the finished
								// file.
								if (fileStream != null) {
									provider.CloseFile(fileStream);
									fileStream = null;
									if (EndStreamAcquisition != null) {
										EndStreamAcquisition(lastURL, filePath);
									}
									ProcessDatesAndAttributes(reader, filePath);
								}
								filesCounter++;
								OnUpdate(UpdateValue.Progress, "");
								break;
							case AcquisitionMarker.acEndFolder:
								// Popping returns to the parent folder; the folder's timestamps
								// follow the marker and are applied after EndFolderAcquisition has
								// run.
								FolderData folderData = folderPaths.Pop();
								if (EndFolderAcquisition != null) {
									EndFolderAcquisition(folderData);
								}
								ProcessDatesAndAttributes(reader, folderData.Path);
								folderCounter++;
								break;
						}
					}
				}
			}
			OnUpdate();
		}

		/// <summary>
		/// Reports the final source, destination and counts; folderCounter counts end-folder
		/// markers and filesCounter counts end-stream markers.
		/// </summary>
		public void OnCompleted(string parentURL) {
			Dictionary<UpdateValue, string> dic = new Dictionary<UpdateValue, string>();
			dic.Add(UpdateValue.Source, parentURL);
			dic.Add(UpdateValue.Destination, path);
			dic.Add(UpdateValue.Progress, string.Format(strCompleted, folderCounter, filesCounter));
			OnUpdate(dic);
		}

		/// <summary>
		/// Closes a file left open mid-stream and stamps it with the kept timestamps, then drops
		/// the folder stack and the provider.
		/// </summary>
		public override void Dispose() {
			if (fileStream != null) {
				provider.CloseFile(fileStream);
				fileStream = null;
				ProcessDatesAndAttributes(null, this.filePath);
			}
			folderPaths.Clear();
			provider = null;
		}

		/// <summary>
		/// Reads one Int64 FILETIME as UTC. Zero or a negative value leaves the date null, and a
		/// read or conversion failure is traced and also leaves it null.
		/// </summary>
		private void ParseDate(BinaryReader reader, ref DateTime? date) {
			try {
				date = null;
				long ticks = reader.ReadInt64();
				if (ticks > 0) {
					date = DateTime.FromFileTimeUtc(ticks);
				}
			}
			catch (Exception e) {
				System.Diagnostics.Trace.WriteLine(e);
			}
		}

		/// <summary>
		/// With a reader, reads four timestamps in the order creation, last access, last
		/// modification and change. Any that are still missing become the current local time, and
		/// all four are applied with the read-only attribute through NativeUtils.SetFileInfo. A
		/// null path does nothing.
		/// </summary>
		private void ProcessDatesAndAttributes(BinaryReader reader, string path) {
			if (path == null) {
				return;
			}

			if (reader != null) {
				ParseDate(reader, ref currentCreationTime);
				ParseDate(reader, ref currentLastAccessTime);
				ParseDate(reader, ref currentLastModificationTime);
				ParseDate(reader, ref currentChangeTime);
			}

			DateTime now = DateTime.Now;
			if (!currentCreationTime.HasValue) {
				currentCreationTime = now;
			}
			if (!currentLastModificationTime.HasValue) {
				currentLastModificationTime = now;
			}
			if (!currentLastAccessTime.HasValue) {
				currentLastAccessTime = now;
			}
			if (!currentChangeTime.HasValue) {
				currentChangeTime = now;
			}

			NativeUtils.SetFileInfo(path, currentCreationTime.Value, currentLastAccessTime.Value, currentLastModificationTime.Value, currentChangeTime.Value, FileAttributes.ReadOnly);
		}
	}
}
