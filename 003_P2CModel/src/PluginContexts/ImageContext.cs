/*
 * Bridges a native image-processing object in P2CNative to managed code. The constructor hands the
 * native side nine managed callbacks and receives a handle in self. When native code later asks
 * for a password, stored NTFS or image blobs, NTFS options, event log data or an audit-skip flag,
 * each callback raises the matching public event and marshals the handler's answer back. NTFSData,
 * ImageData and EventData keep blobs in a case database through an IDataProvider and hold only
 * their database IDs. Dispose, or the finalizer, destroys the native object once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using P2CModel.NativeWrappers;
using P2CModel.Model;
using UtilsLib.Generic;

namespace P2CModel.PluginContexts
{
	/// <summary>
	/// One instance owns one native object; the events below are its only way to get answers from
	/// the rest of the program, and a callback whose event has no subscriber reports 0, or -1 for
	/// NTFS params.
	/// </summary>
	public class ImageContext : IDisposable, IContext
	{
		#region Dll imports

		/// <summary>
		/// Creates the native object; self is passed by ref so the native side can write back the
		/// handle that Self and Dispose use later.
		/// </summary>
		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr ctor_ImageContextCaller(InternalGetPasswordDelegate GetPasswordCallback,
			InternalWrongArchivePasswordDelegate WrongArchivePasswordCallback,
			InternalGetNTFSDataDelegate GetNTFSDataCallback,
			InternalSetNTFSDataDelegate SetNTFSDataCallback,
			InternalGetNTFSParamsDelegate getNTFSParamsCallback,
			InternalGetImageDataDelegate GetImageDataCallback,
			InternalSetImageDataDelegate SetImageDataCallback,
			InternalGetEventLogDataDelegate getEventLogDataCallback,
			InternalSkipAuditLogDelegate skipAuditLogCallback,
			ref IntPtr self);

		/// <summary>
		/// Destroys the native object behind self; Dispose calls it only while self is non-zero.
		/// </summary>
		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		static extern IntPtr dtor_ImageContextCaller(IntPtr self);
		#endregion

		#region Events params
		[Serializable]
		public class ImageParams
		{
			public string password;
			public bool wrongPassword;
		}

		/// <summary>
		/// A handler that leaves param null makes InternalGetPassword report that no password was
		/// supplied.
		/// </summary>
		public delegate void GetImageParamsDelegate(ImageContext imageContext, out ImageParams param);

		public event GetImageParamsDelegate GetImageParams;

		/// <summary>
		/// The bool result becomes repeatResult in InternalWrongArchivePasswordCallback, which
		/// rejects more than one subscriber because a multicast call returns only the last
		/// handler's value.
		/// </summary>
		public delegate bool WrongArchivePasswordDelegate(ImageContext imageContext, int allowRetryEnterPassword);
		public event WrongArchivePasswordDelegate WrongArchivePassword;


		public class NTFSDataItem
		{
			public int Type;
			public byte[] LogFileMD5;
			public byte[] Data;
		}

		/// <summary>
		/// Persists NTFS blobs per Type. Only the Type, MD5 and database ID are kept in memory; the
		/// bytes live in the database under that ID.
		/// </summary>
		[Serializable]
		public class NTFSData :IDatabaseParameter
		{
			[Serializable]
			public class DbNtfsDataItem
			{
				public int Type;
				public byte[] LogFileMD5;
				public int DatabaseID;
		}

			/// <summary>
			/// Set by the three-argument constructor or SetProvider; an instance built with the
			/// parameterless constructor must get a provider before any other call, or the provider
			/// calls throw NullReferenceException.
			/// </summary>
			private dorlafen.Interfaces.CaseDB.IDataProvider provider;
			public List<DbNtfsDataItem> Items = new List<DbNtfsDataItem>();

			public NTFSData() { }

			public NTFSData(NTFSDataItem item, int mountPointId, dorlafen.Interfaces.CaseDB.IDataProvider provider)
			{
				SetProvider(provider);
				SetParam(item, mountPointId);
			}

			public void SetProvider(dorlafen.Interfaces.CaseDB.IDataProvider provider)
			{
				this.provider = provider;
			}

			/// <summary>
			/// At most one entry per Type: a matching entry keeps its DatabaseID and has its MD5
			/// and bytes overwritten in place, otherwise a new blob is added under mountPointId and
			/// its returned ID recorded.
			/// </summary>
			public void SetParam(NTFSDataItem item, int mountPointId)
			{
				for (int i = 0; i < Items.Count; ++i)
				{
					if (Items[i].Type == item.Type)
					{
						Items[i].LogFileMD5 = item.LogFileMD5;
						provider.UpdateBinaryData(Items[i].DatabaseID, item.Data);
						return;
					}
				}

				DbNtfsDataItem dbItem = new DbNtfsDataItem();
				dbItem.Type = item.Type;
				dbItem.LogFileMD5 = item.LogFileMD5;
				dbItem.DatabaseID = provider.AddBinaryData(mountPointId, item.Data);

				Items.Add(dbItem);
			}

			/// <summary>
			/// Returns the first entry with this Type, reading the bytes fresh from the database on
			/// each call, or null when the type was never stored.
			/// </summary>
			public NTFSDataItem GetParam(int type)
			{
				foreach (DbNtfsDataItem dbItem in Items)
				{
					if (dbItem.Type == type)
					{
						NTFSDataItem res = new NTFSDataItem();
						res.Type = type;
						res.LogFileMD5 = dbItem.LogFileMD5;
						res.Data = provider.GetBinaryData(dbItem.DatabaseID);

						return res;
					}
				}

				return null;
			}

			/// <summary>
			/// Deletes every blob this list references, then empties the list so a second call
			/// deletes nothing.
			/// </summary>
			public void RemoveFromDatabase()
			{
				foreach (DbNtfsDataItem dbItem in Items)
				{
					provider.RemoveBinary(dbItem.DatabaseID);
				}
				Items.Clear();
			}

			/// <summary>
			/// Adopts the other list, deleting only the blobs whose IDs it drops. Example: old IDs
			/// {3, 5} and new IDs {5, 7} removes blob 3 and leaves Items as {5, 7}. The list is
			/// taken by reference, and deletion goes through this instance's provider.
			/// </summary>
			public void Replace(IDatabaseParameter other)
			{
				NTFSData data = other as NTFSData;
				if (data != null)
				{
					foreach (DbNtfsDataItem oldItem in Items)
					{
						bool isOld = false;
						foreach (DbNtfsDataItem newItem in data.Items)
						{
							if (newItem.DatabaseID == oldItem.DatabaseID)
							{
								isOld = true;
								break;
							}
						}

						if (!isOld)
						{
							provider.RemoveBinary(oldItem.DatabaseID);
						}
					}

					// The list is shared with other rather than copied, so later changes through
					// either object affect both.
					Items = data.Items;
				}
				else
				{
					// A parameter of another type leaves this object and the database unchanged
					// apart from the trace message.
					Trace.WriteLine("NTFSData.Replace: unexpected parameter");
				}
			}

		}

		public class ImageDataItem
		{
			public int Type;
			public byte[] Data;
		}

		/// <summary>
		/// Same storage scheme as NTFSData but without an MD5, so entries are matched by Type
		/// alone.
		/// </summary>
		[Serializable]
		public class ImageData : IDatabaseParameter
		{
			[Serializable]
			public class DbImageDataItem
			{
				public int Type;
				public int DatabaseID;
			}

			private dorlafen.Interfaces.CaseDB.IDataProvider provider;
			public List<DbImageDataItem> Items = new List<DbImageDataItem>();

			public ImageData() { }

			public ImageData(ImageDataItem item, int mountPointId, dorlafen.Interfaces.CaseDB.IDataProvider provider)
			{
				SetProvider(provider);
				SetParam(item, mountPointId);
			}

			public void SetProvider(dorlafen.Interfaces.CaseDB.IDataProvider provider)
			{
				this.provider = provider;
			}

			/// <summary>
			/// Updating an existing Type rewrites the blob under its existing DatabaseID; only a
			/// new Type calls AddBinaryData.
			/// </summary>
			public void SetParam(ImageDataItem item, int mountPointId)
			{
				for (int i = 0; i < Items.Count; ++i)
				{
					if (Items[i].Type == item.Type)
					{
						provider.UpdateBinaryData(Items[i].DatabaseID, item.Data);
						return;
					}
				}

				int databaseId = provider.AddBinaryData(mountPointId, item.Data);

				DbImageDataItem dbItem = new DbImageDataItem();
				dbItem.Type = item.Type;
				dbItem.DatabaseID = databaseId;

				Items.Add(dbItem);
			}

			public ImageDataItem GetParam(int type)
			{
				foreach (DbImageDataItem dbItem in Items)
				{
					if (dbItem.Type == type)
					{
						ImageDataItem res = new ImageDataItem();
						res.Type = type;
						res.Data = provider.GetBinaryData(dbItem.DatabaseID);
						return res;
					}
				}

				return null;
			}

			public void RemoveFromDatabase()
			{
				foreach (DbImageDataItem dbItem in Items)
				{
					provider.RemoveBinary(dbItem.DatabaseID);
				}
				Items.Clear();
			}

			/// <summary>
			/// Deletes old blobs absent from the other list, then shares that list; e.g. old {2}
			/// and new {4} deletes blob 2.
			/// </summary>
			public void Replace(IDatabaseParameter other)
			{
				ImageData data = other as ImageData;
				if (data != null)
				{
					foreach (DbImageDataItem oldItem in Items)
					{
						bool isOld = false;
						foreach (DbImageDataItem newItem in data.Items)
						{
							if (newItem.DatabaseID == oldItem.DatabaseID)
							{
								isOld = true;
								break;
							}
						}

						if (!isOld)
						{
							provider.RemoveBinary(oldItem.DatabaseID);
						}
					}

					Items = data.Items;
				}
				else
				{
					Trace.WriteLine("ImageDataItem.Replace: unexpected parameter");
				}
			}

		}

		public class EventDataItem
		{
			public byte[] SourceMd5;
			public byte[] EventLogData;
		}

		/// <summary>
		/// Event log blobs are keyed by the MD5 of the source bytes rather than by a type number,
		/// so identical sources share one stored entry.
		/// </summary>
		[Serializable]
		public class EventData : IDatabaseParameter
		{
			[Serializable]
			public class DbEventDataItem
			{
				public byte[] SourceMd5;
				public int DatabaseID;
			}

			private dorlafen.Interfaces.CaseDB.IDataProvider provider;
			public List<DbEventDataItem> items = new List<DbEventDataItem>();

			public EventData() { }

			public EventData(EventDataItem item, int mountPointId, dorlafen.Interfaces.CaseDB.IDataProvider provider)
			{
				SetProvider(provider);
				SetParam(item, mountPointId);
			}

			public void SetProvider(dorlafen.Interfaces.CaseDB.IDataProvider provider)
			{
				this.provider = provider;
			}

			/// <summary>
			/// Compares hashes by content; the same reference, including both null, counts as
			/// equal, and exactly one null does not.
			/// </summary>
			private static bool SameHash(byte[] first, byte[] second)
			{
				if (first == second)
					return true;
				if (first == null || second == null || first.Length != second.Length)
					return false;
				for (int i = 0; i < first.Length; ++i)
				{
					if (first[i] != second[i])
						return false;
				}
				return true;
			}

			/// <summary>
			/// An item whose SourceMd5 matches an existing entry overwrites that blob; otherwise a
			/// new blob is added under mountPointId.
			/// </summary>
			public void SetParam(EventDataItem item, int mountPointId)
			{
				for (int i = 0; i < items.Count; ++i)
				{
					if (SameHash(items[i].SourceMd5, item.SourceMd5))
					{
						provider.UpdateBinaryData(items[i].DatabaseID, item.EventLogData);
						return;
					}
				}

				int databaseId = provider.AddBinaryData(mountPointId, item.EventLogData);

				DbEventDataItem dbItem = new DbEventDataItem();
				dbItem.SourceMd5 = item.SourceMd5;
				dbItem.DatabaseID = databaseId;

				items.Add(dbItem);
			}

			/// <summary>
			/// Returns the first entry with a content-equal hash, loading its bytes from the
			/// database, or null when none matches.
			/// </summary>
			public EventDataItem GetParam(byte[] sourceMd5)
			{
				foreach (DbEventDataItem dbItem in items)
				{
					if (SameHash(dbItem.SourceMd5, sourceMd5))
					{
						EventDataItem res = new EventDataItem();
						res.SourceMd5 = dbItem.SourceMd5;
						res.EventLogData = provider.GetBinaryData(dbItem.DatabaseID);
						return res;
					}
				}

				return null;
			}

			public void RemoveFromDatabase()
			{
				foreach (DbEventDataItem dbItem in items)
				{
					provider.RemoveBinary(dbItem.DatabaseID);
				}
				items.Clear();
			}

			/// <summary>
			/// Removes blobs whose IDs are missing from the other list, then adopts that list by
			/// reference.
			/// </summary>
			public void Replace(IDatabaseParameter other)
			{
				EventData data = other as EventData;
				if (data != null)
				{
					foreach (DbEventDataItem oldItem in items)
					{
						bool isOld = false;
						foreach (DbEventDataItem newItem in data.items)
						{
							if (newItem.DatabaseID == oldItem.DatabaseID)
							{
								isOld = true;
								break;
							}
						}

						if (!isOld)
						{
							provider.RemoveBinary(oldItem.DatabaseID);
						}
					}

					items = data.items;
				}
				else
				{
					Trace.WriteLine("EventData.Replace: unexpected parameter");
				}
			}

		}

		[Serializable]
		public class NTFSParams
		{
			public bool SearchDeleted;
			public bool RecoverFolders;
			public bool TrashEnabled;
			public bool EmptySpacesEnabled;
			public bool ShowDOSNames;

			/// <summary>
			/// Fills the localized "Image.NTFS.Context" template with SearchDeleted,
			/// RecoverFolders, TrashEnabled and EmptySpacesEnabled as arguments {0} to {3}.
			/// </summary>
			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("Image.NTFS.Context"), SearchDeleted, RecoverFolders, TrashEnabled, EmptySpacesEnabled));
				return sb.ToString();
			}
		}

		/// <summary>
		/// Handlers set param.Data to return a stored blob and may clear doSearch, which starts as
		/// true.
		/// </summary>
		public delegate void GetNTFSDataDelegate(ImageContext imageContext, int type, NTFSDataItem param, ObjectRef<bool> doSearch);
		public event GetNTFSDataDelegate GetNTFSData;

		public delegate void SetNTFSDataDelegate(ImageContext imageContext, NTFSDataItem param);
		public event SetNTFSDataDelegate SetNTFSData;

		public delegate void GetNTFSParamsDelegate(ImageContext imageContext, ObjectRef<NTFSParams> param);
		public event GetNTFSParamsDelegate GetNTFSParams;

		public delegate void GetNTFSParamsDelegateEx(ImageContext imageContext, ObjectRef<NTFSParams> param, bool forFolder);

		public delegate void GetImageDataDelegate(ImageContext imageContext, int type, ImageDataItem param);
		public event GetImageDataDelegate GetImageData;

		public delegate void SetImageDataDelegate(ImageContext imageContext, ImageDataItem param);
		public event SetImageDataDelegate SetImageData;

		public delegate void GetEventLogDataDelegate(ImageContext imageContext, EventDataItem param);
		public event GetEventLogDataDelegate GetEventLogData;

		public delegate void SetEventLogDataDelegate(ImageContext imageContext, EventDataItem param);
		public event SetEventLogDataDelegate SetEventLogData;

		public delegate void SkipAuditLogDelegate(ImageContext imageContext, ObjectRef<bool> needSkip);
		public event SkipAuditLogDelegate SkipAuditLog;

		#endregion

		#region Internal Callbacks

		/// <summary>
		/// These are the signatures the native side calls; each returns an int status, with results
		/// passed back through ref arguments.
		/// </summary>
		protected delegate int InternalGetPasswordDelegate(ref IntPtr password);
		protected delegate int InternalWrongArchivePasswordDelegate(ref int repeatResult, int allowRetryEnterPassword);
		protected delegate int InternalGetNTFSDataDelegate(IntPtr logFileMD5, int type, ref IntPtr data, ref int dataSize, ref int doSearch);
		protected delegate int InternalSetNTFSDataDelegate(IntPtr logFileMD5, int type, IntPtr data, int dataSize);
		protected delegate int InternalGetNTFSParamsDelegate(ref int searchDeleted, ref int recoverFolders, ref int trashEnabled, ref int emptySpacesEnabled, ref int showDOSNames);
		protected delegate int InternalGetImageDataDelegate(int type, ref IntPtr data, ref int dataSize);
		protected delegate int InternalSetImageDataDelegate(int type, IntPtr data, int dataSize);
		protected delegate int InternalGetEventLogDataDelegate(IntPtr source, int sourceSize, ref IntPtr logData, ref int logDataSize);
		protected delegate int InternalSkipAuditLogDelegate(ref int needSkip);

		// Callbacks
		protected InternalGetPasswordDelegate getPasswordCallback;
		/// <summary>
		/// Held in fields so the delegates stay reachable for the garbage collector while native
		/// code keeps their function pointers.
		/// </summary>
		protected InternalWrongArchivePasswordDelegate wrongArchivePasswordCallback;
		protected InternalGetNTFSDataDelegate getNTFSDataCallback;
		protected InternalSetNTFSDataDelegate setNTFSDataCallback;
		protected InternalGetNTFSParamsDelegate getNTFSParamsCallback;
		protected InternalGetImageDataDelegate getImageDataCallback;
		protected InternalSetImageDataDelegate setImageDataCallback;
		protected InternalGetEventLogDataDelegate getEventLogDataCallback;
		protected InternalSkipAuditLogDelegate skipAuditLogCallback;

		protected UserContext userContext;
		protected IntPtr self = IntPtr.Zero;
		/// <summary>
		/// url and passiveMode are only stored here and exposed through URL and PassiveMode.
		/// </summary>
		private string url;
		private bool passiveMode;
		#endregion

		#region Constructors
		public ImageContext(UserContext userContext)
			: this(userContext, null, false) { }

		/// <summary>
		/// The callback fields must be filled before the native constructor runs, because native
		/// code may call them at any time afterwards.
		/// </summary>
		public ImageContext(UserContext userContext, string url, bool passiveMode)
		{
			this.userContext = userContext;
			this.url = url;
			this.passiveMode = passiveMode;

			// Creating callback objects
			getPasswordCallback = InternalGetPassword;
			wrongArchivePasswordCallback = InternalWrongArchivePasswordCallback;
			getNTFSDataCallback = InternalGetNTFSData;
			setNTFSDataCallback = InternalSetNTFSData;
			getNTFSParamsCallback = InternalGetNTFSParams;
			getImageDataCallback = InternalGetImageData;
			setImageDataCallback = InternalSetImageData;
			getEventLogDataCallback = InternalGetEventLogData;
			skipAuditLogCallback = InternalSkipAuditLog;

			// C++ constructor
			BaseNativeException.Dispatch(ctor_ImageContextCaller
				(getPasswordCallback,
				wrongArchivePasswordCallback,
				getNTFSDataCallback,
				setNTFSDataCallback,
				getNTFSParamsCallback,
				getImageDataCallback,
				setImageDataCallback,
				getEventLogDataCallback,
				skipAuditLogCallback,
				ref self));
		}
		#endregion

		public bool PassiveMode
		{
			get { return passiveMode; }
		}

		public string URL
		{
			get { return url; }
		}

		public UserContext UserContext
		{
			get { return userContext; }
		}

		public IntPtr Self
		{
			get { return self; }
		}

		#region Callback handlers
		/// <summary>
		/// Returns 1 only when a handler supplies an ImageParams; the password is copied into
		/// UTF-16 CoTaskMem memory, which this class never frees.
		/// </summary>
		protected int InternalGetPassword(ref IntPtr password)
		{
			int res = 0;
			try
			{
				if (GetImageParams != null)
				{
					ImageParams param = null;
					GetImageParams(this, out param);

					if (param != null)
					{
						password = Marshal.StringToCoTaskMemUni(param.password);
						res = 1;
					}
				}
			}
			catch (Exception e)
			{
				// Every callback catches and reports exceptions this way, so none propagate back
				// into the native caller.
				Model.Model.MainModel.OnProcessException(e);
			}

			return res;
		}

		/// <summary>
		/// The flag starts false, so a handler that does nothing still answers 1 with needSkip 0.
		/// </summary>
		protected int InternalSkipAuditLog(ref int needSkip)
		{
			int res = 0;
			try
			{
				if (SkipAuditLog != null)
				{
					ObjectRef<bool> required = new ObjectRef<bool>(false);

					SkipAuditLog(this, required);

					needSkip = required.Value ? 1 : 0;
					res = 1;
				}
			}
			catch (Exception e)
			{
				Model.Model.MainModel.OnProcessException(e);
			}

			return res;
		}

		/// <summary>
		/// repeatResult is reset to 0 before anything else, so the native side sees no retry when
		/// there is no handler or the handler throws.
		/// </summary>
		protected int InternalWrongArchivePasswordCallback(ref int repeatResult, int allowRetryEnterPassword)
		{
			int res = 0;
			repeatResult = 0;

			try
			{
				if (WrongArchivePassword != null)
				{
					// Refuses several handlers because the multicast call would return only the
					// last one's vote; the exception is reported below and 0 is returned.
					if (WrongArchivePassword.GetInvocationList().Length > 1)
					{
						throw new Exception("Invocation List size more than one");
					}

					if (WrongArchivePassword(this, allowRetryEnterPassword))
					{
						repeatResult = 1;
					}

					res = 1;
				}
			}
			catch (Exception e)
			{
				Model.Model.MainModel.OnProcessException(e);
			}

			return res;
		}

		/// <summary>
		/// Reads exactly 16 bytes (an MD5 digest) from logFileMD5, so native code must pass at
		/// least that many. doSearch is written whenever a handler exists, but data and dataSize
		/// only when the handler supplied bytes, and then the result is 1.
		/// </summary>
		protected int InternalGetNTFSData(IntPtr logFileMD5, int type, ref IntPtr data, ref int dataSize, ref int doSearch)
		{
			int res = 0;
			try
			{
				if (GetNTFSData != null)
				{
					NTFSDataItem param = new NTFSDataItem();
					param.LogFileMD5 = new byte[16];
					Marshal.Copy(logFileMD5, param.LogFileMD5, 0, 16);

					ObjectRef<bool> required = new ObjectRef<bool>(true);

					GetNTFSData(this, type, param, required);

					doSearch = required.Value ? 1 : 0;

					if (param.Data != null)
					{
						dataSize = param.Data.Length;
						// The unmanaged copy is not freed in this class; the pointer is handed to
						// the native caller.
						data = Marshal.AllocCoTaskMem(dataSize);
						Marshal.Copy(param.Data, 0, data, dataSize);
						res = 1;
					}
				}
			}
			catch (Exception e)
			{
				Model.Model.MainModel.OnProcessException(e);
			}

			return res;
		}

		/// <summary>
		/// Copies the native MD5 and blob into managed arrays before raising SetNTFSData, so
		/// handlers never hold native pointers. A zero size or null data gives an empty array.
		/// </summary>
		protected int InternalSetNTFSData(IntPtr logFileMD5, int type, IntPtr data, int dataSize)
		{
			int res = 0;
			try
			{
				if (SetNTFSData != null)
				{
					NTFSDataItem param = new NTFSDataItem();
					param.Type = type;
					param.LogFileMD5 = new byte[16];
					Marshal.Copy(logFileMD5, param.LogFileMD5, 0, 16);
					param.Data = new byte[dataSize];
					if (dataSize > 0 && data != IntPtr.Zero)
					{
						Marshal.Copy(data, param.Data, 0, dataSize);
					}

					SetNTFSData(this, param);

					res = 1;
				}
			}
			catch (Exception e)
			{
				Model.Model.MainModel.OnProcessException(e);
			}

			return res;
		}

		/// <summary>
		/// The handler receives a fresh item whose Type is not set and gets the requested type as a
		/// separate argument; only a non-null Data yields 1 and a CoTaskMem copy.
		/// </summary>
		protected int InternalGetImageData(int type, ref IntPtr data, ref int dataSize)
		{
			int res = 0;
			try
			{
				if (GetImageData != null)
				{
					ImageDataItem param = new ImageDataItem();

					GetImageData(this, type, param);

					if (param.Data != null)
					{
						dataSize = param.Data.Length;
						data = Marshal.AllocCoTaskMem(dataSize);
						Marshal.Copy(param.Data, 0, data, dataSize);
						res = 1;
					}
				}
			}
			catch (Exception e)
			{
				Model.Model.MainModel.OnProcessException(e);
			}

			return res;
		}

		/// <summary>
		/// Copies dataSize bytes from data into a new array before raising SetImageData; returns 1
		/// once a handler has run.
		/// </summary>
		protected int InternalSetImageData(int type, IntPtr data, int dataSize)
		{
			int res = 0;
			try
			{
				if (SetImageData != null)
				{
					ImageDataItem param = new ImageDataItem();
					param.Type = type;
					param.Data = new byte[dataSize];
					Marshal.Copy(data, param.Data, 0, dataSize);

					SetImageData(this, param);

					res = 1;
				}
			}
			catch (Exception e)
			{
				Model.Model.MainModel.OnProcessException(e);
			}

			return res;
		}

		/// <summary>
		/// Three results: -1 when there is no handler or it throws, 0 when the handler leaves the
		/// value null, and 1 after all five flags are written as 0 or 1.
		/// </summary>
		protected int InternalGetNTFSParams(ref int searchDeleted, ref int recoverFolders, ref int trashEnabled, ref int emptySpacesEnabled, ref int showDOSNames)
		{
			int res = -1;
			try
			{
				if (GetNTFSParams != null)
				{
					ObjectRef<NTFSParams> param = new ObjectRef<NTFSParams>(null);
					GetNTFSParams(this, param);

					if (param.Value != null)
					{
						searchDeleted = param.Value.SearchDeleted ? 1 : 0;
						recoverFolders = param.Value.RecoverFolders ? 1 : 0;
						trashEnabled = param.Value.TrashEnabled ? 1 : 0;
						emptySpacesEnabled = param.Value.EmptySpacesEnabled ? 1 : 0;
						showDOSNames = param.Value.ShowDOSNames ? 1 : 0;
						res = 1;
					}
					else
					{
						res = 0;
					}
				}
			}
			catch (Exception e)
			{
				Model.Model.MainModel.OnProcessException(e);
			}

			return res;
		}

		/// <summary>
		/// Looks up a cached event log by the MD5 of the source bytes and falls back to the agent
		/// connection when the cache has nothing. A zero sourceSize returns 0 at once and leaves
		/// every output untouched.
		/// </summary>
		protected int InternalGetEventLogData(IntPtr source, int sourceSize, ref IntPtr logData, ref int logDataSize)
		{
			int res = 0;
			try
			{
				if (sourceSize == 0)
				{
					return 0;
				}

				byte[] data = new byte[sourceSize];
				Marshal.Copy(source, data, 0, sourceSize);

				EventDataItem param = new EventDataItem();
				MD5 md5 = new MD5CryptoServiceProvider();
				// The MD5 of the raw source bytes is the key EventData uses to find a cached log.
				param.SourceMd5 = md5.ComputeHash(data);

				if (GetEventLogData != null)
				{
					GetEventLogData(this, param);
				}

				bool newParam = false;
				if (param.EventLogData == null)
				{
					// Reached on a cache miss, including when no GetEventLogData handler is
					// attached; newParam marks the result as freshly fetched so it is cached
					// below.
					param.EventLogData = userContext.Connection.AgentInfoProcessor.GetEventLogData(data);
					newParam = true;
				}

				// When neither the cache nor the agent yields data, the outputs stay unchanged but
				// the method still returns 1.
				if (param.EventLogData != null)
				{
					logDataSize = param.EventLogData.Length;
					logData = Marshal.AllocCoTaskMem(logDataSize);
					Marshal.Copy(param.EventLogData, 0, logData, logDataSize);
				}

				// Stores only freshly fetched data, so a cache hit is not written back again.
				if (newParam && SetEventLogData != null)
				{
					SetEventLogData(this, param);
				}

				res = 1;
			}
			catch (Exception e)
			{
				Model.Model.MainModel.OnProcessException(e);
			}

			return res;
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// The lock and the zeroing of self make repeated or concurrent calls destroy the native
		/// object only once; a later Dispose sees IntPtr.Zero and does nothing.
		/// </summary>
		public void Dispose()
		{
			lock (this)
			{
				if (self != IntPtr.Zero)
				{
					// C++ destructor
					BaseNativeException.Dispatch(dtor_ImageContextCaller(self));
					self = IntPtr.Zero;
				}
			}
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Runs only when Dispose was never called, because Dispose suppresses finalization.
		/// </summary>
		~ImageContext()
		{
			Dispose();
		}
		#endregion
	}
}
