/*
 * Drives a native analysis object whose entry points are resolved by name from a DLL given at
 * construction. RunAnalysis runs the native analysis once. Afterwards, found-detector data is
 * fetched as a binary buffer, parsed into DetectorsDataFound lists, and cached.
 * HasSystemPartitions is cached the same way. Every native call goes through the locker and
 * CheckDisposed, so after Dispose each method throws NodeIsDisposedException. Cached values are
 * held in ObjectRef holders so that the holders themselves can serve as lock objects while their
 * contents are still null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using UtilsLib.Utills;
using UtilsLib.Native;
using SessionsWrapper;
using UtilsLib.Generic;
using P2CModel.Nodes.Storage;

namespace P2CModel.NativeWrappers
{
	public class WindowsAdvancedSaManager : IAdvancedSaManager, IDisposable
	{
		private nint self = IntPtr.Zero;
		private String sourcePath;
		private MountSourceType mountType;
		/// <summary>
		/// Null until first queried; once set, it is never re-queried.
		/// </summary>
		private ObjectRef<bool?> hasSystemPartitions = new ObjectRef<bool?>(null);
		private ObjectRef<List<DetectorsDataFound>> saFoundDataList = new ObjectRef<List<DetectorsDataFound>>(null);
		private AdvancedSaManagerWrapper saManagerWrapper;
		/// <summary>
		/// Set only after the native analysis call returns; it gates every lazy fetch of found
		/// data.
		/// </summary>
		private bool analyzed = false;
		private object locker = new object();
		private bool isDisposed = false;

		public WindowsAdvancedSaManager(nint self, String dllName, String sourcePath, MountSourceType mountType)
		{
			this.self = self;
			this.sourcePath = sourcePath;
			this.mountType = mountType;
			saManagerWrapper = new AdvancedSaManagerWrapper(dllName);
		}

		/// <summary>
		/// Buffer layout, read in order: int32 detector count; then for each detector an int32
		/// category, a category name string, an int32 data type, a detector name string and a user
		/// name string, followed by an int32 item count; then for each item three strings (path,
		/// url, p2c path) and two int32 values (exist status, path type). An empty or missing
		/// buffer returns null.
		/// </summary>
		private List<DetectorsDataFound> GetSaFoundData()
		{
			List<DetectorsDataFound> detectorsData = null;
			Allocator<byte> allocator = null;

			lock (locker)
			{
				CheckDisposed();
				using (allocator = new Allocator<byte>())
				{
					BaseNativeException.Dispatch(saManagerWrapper.GetSaFoundData_AdvancedSaManager(self, allocator.AllocMethod));
				}
			}

			// Parsing happens outside the locker; only the native fill is serialised.
			if (allocator.AllocArray != null && allocator.AllocArray.Length > 0)
			{
				using (MemoryStream str = new MemoryStream(allocator.AllocArray))
				{
					using (BinaryReader reader = new BinaryReader(str))
					{
						int count = reader.ReadInt32();
						detectorsData = new List<DetectorsDataFound>(count);
						for (int i = 0; i < count; i++)
						{
							DetectorsDataFound detector = new DetectorsDataFound();

							detector.DetectorCategory = (DetectorCategory)reader.ReadInt32();
							detector.DetectorCategoryName = ParseHelper.ReadWString(reader);
							detector.DetectorType = (DataType)reader.ReadInt32();
							detector.DetectorName = ParseHelper.ReadWString(reader);
							detector.UserName = ParseHelper.ReadWString(reader);

							int dataCount = reader.ReadInt32();
							for (int j = 0; j < dataCount; j++)
							{
								DetectedData detectedData = new DetectedData();

								detectedData.Path = ParseHelper.ReadWString(reader);
								detectedData.Url = ParseHelper.ReadWString(reader);
								detectedData.P2cPath = ParseHelper.ReadWString(reader);
								detectedData.ExistStatus = (ExistStatus)reader.ReadInt32();
								detectedData.PathType = (PathType)reader.ReadInt32();

								detector.DetectedDataList.Add(detectedData);
							}

							detectorsData.Add(detector);
						}
					}
				}
			}

			return detectorsData;
		}

		/// <summary>
		/// Serialises the types to skip as an int32 count followed by one int32 per type. Two types
		/// give 4 + 2*4 = 12 bytes. A null list gives null, which RunAnalysis sends with length 0.
		/// </summary>
		private static byte[] CreateFilterBuffer(List<DataType> skipList)
		{
			if (skipList == null)
				return null;

			byte[] buffer = null;

			using ( MemoryStream str = new MemoryStream() )
			using ( BinaryWriter writer = new BinaryWriter(str) )
			{
				// types count
				writer.Write(skipList.Count);

				// types list
				foreach(DataType type in skipList)
					writer.Write((int)type);

				buffer = str.ToArray();
			}

			return buffer;
		}

		private void CheckDisposed()
		{
			if (isDisposed)
				throw new NodeIsDisposedException();
		}

		public bool HasSystemPartitions
		{
			get
			{
				// Lock order is holder first, then locker; GetCategorizedFoundData and
				// SaFoundDataList follow the same order with saFoundDataList.
				lock (hasSystemPartitions)
				{
					if (hasSystemPartitions.Value == null)
					{
						bool hasSystem = false;
						lock (locker)
						{
							CheckDisposed();
							BaseNativeException.Dispatch(saManagerWrapper.HasSystemPartitions_AdvancedSaManager(self, ref hasSystem));
						}

						hasSystemPartitions.Value = hasSystem;
					}

					return hasSystemPartitions.Value.HasValue ? hasSystemPartitions.Value.Value : false;
				}
			}
		}

		public bool Analyzed
		{
			get { return analyzed; }
			set { analyzed = value; }
		}

		public List<DetectorsDataFound> SaFoundDataList
		{
			get
			{
				List<DetectorsDataFound> result;
				lock (saFoundDataList)
				{
					// Before analysis this returns the current value, which is normally null,
					// without calling native code.
					if (analyzed && saFoundDataList.Value == null)
						saFoundDataList.Value = GetSaFoundData();

					result = saFoundDataList.Value;
				}

				return result;
			}
			// The setter bypasses the lock and can replace or clear the cache; a null value makes
			// the next read fetch again.
			set { saFoundDataList.Value = value; }
		}

		public List<KeyValuePair<String, StorageWrapper>> PullRootSystemStorages()
		{
			List<KeyValuePair<string, StorageWrapper>> resultList = new List<KeyValuePair<string, StorageWrapper>>();
			NativeResultsReceiver receiver = new NativeResultsReceiver(
				delegate( IntPtr varDescInfoPtr, IntPtr sysFolderNamePtr ) {
					// Callbacks with a null descriptor or folder name are skipped. Otherwise the
					// descriptor's data pointer and type are wrapped under the UTF-16 folder name.
					if (varDescInfoPtr != IntPtr.Zero && sysFolderNamePtr != IntPtr.Zero)
					{
						VariantDescriptorInfo descInfo = (VariantDescriptorInfo)Marshal.PtrToStructure( varDescInfoPtr, typeof( VariantDescriptorInfo ) );
						String path = Marshal.PtrToStringUni( sysFolderNamePtr );
						
						KeyValuePair<String, StorageWrapper> pair = new KeyValuePair<string, StorageWrapper>( path, new StorageWrapper( descInfo.pData, null, ( VariantType ) descInfo.type ) );
						resultList.Add( pair );
					}
				} );

			lock (locker)
			{
				CheckDisposed();
				saManagerWrapper.PullSystemRootStorages_AdvancedSaManager(self, receiver.NativeHanlderMethod);
			}

			// Holds whatever the callback added by the time the native call returned.
			return resultList;
		}

		public void RunAnalysis(EnumObserver enumObserver, List<DataType> skipList)
		{
			lock (locker)
			{
				CheckDisposed();

				// Later calls do nothing, whatever skip list they pass.
				if (!analyzed)
				{
					byte[] buffer = CreateFilterBuffer(skipList);

					int len = 0;
					if (buffer != null)
						len = buffer.Length;

					saManagerWrapper.RunAnalysis_AdvancedSaManager(self, enumObserver.Self, buffer, len);

					analyzed = true;
				}
			}
		}

		/// <summary>
		/// Returns null when analysis has not run or no data was found. Otherwise it returns a new
		/// list, possibly empty, holding only the detectors of the given category.
		/// </summary>
		public List<DetectorsDataFound> GetCategorizedFoundData(DetectorCategory category)
		{
			if (analyzed)
			{
				lock (saFoundDataList)
				{
					if (saFoundDataList.Value == null)
						saFoundDataList.Value = GetSaFoundData();

					if (saFoundDataList.Value != null && saFoundDataList.Value.Count > 0)
					{
						List<DetectorsDataFound> foundCategoryData = new List<DetectorsDataFound>();
						foreach (DetectorsDataFound dataFound in saFoundDataList.Value)
						{
							if (dataFound.DetectorCategory == category)
								foundCategoryData.Add(dataFound);
						}

						return foundCategoryData;
					}
				}
			}

			return null;
		}

		public StorageWrapper PullSaStorage(String saPath)
		{
			nint storage = IntPtr.Zero;
			int type = 0;

			lock (locker)
			{
				CheckDisposed();

				storage = IntPtr.Zero;
				type = 0;
				BaseNativeException.Dispatch(saManagerWrapper.PullSaStorage_AdvancedSaManager(self, saPath, ref storage, ref type));
			}

			// The type code from native code is cast straight to VariantType; the pointer is
			// wrapped even if it stayed zero.
			StorageWrapper resultStorage = new StorageWrapper(storage, null, (VariantType)type);

			return resultStorage;
		}

		/// <summary>
		/// Safe to call repeatedly: isDisposed is set on the first call even when no handle
		/// existed. The native destructor and DLL unload only happen for a non-zero handle.
		/// </summary>
		public void Dispose()
		{
			lock (locker)
			{
				if (!isDisposed)
				{
					if (self != IntPtr.Zero)
					{
						BaseNativeException.Dispatch(saManagerWrapper.Dtor_AdvancedSaManager(self));
						saFoundDataList = null;
						self = IntPtr.Zero;
						saManagerWrapper.Dispose();
					}

					isDisposed = true;
				}
			}

			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Resolves the native entry points by export name through NativeDllLoader and exposes each one
	/// as a typed delegate.
	/// </summary>
	public class AdvancedSaManagerWrapper : IDisposable
	{
		private const String hasSystemPartitionsName = "HasSystemPartitions_AdvancedSaManager";
		private const String pullSystemRootStoragesName = "PullSystemRootStorages_AdvancedSaManager";
		private const String runAnalysisName = "RunAnalysis_AdvancedSaManager";
		private const String getSaFoundDataName = "GetSaFoundData_AdvancedSaManager";
		private const String pullSaStorageName = "PullSaStorage_AdvancedSaManager";
		private const String descructorName = "dtor_AdvancedSaManager";

		private NativeDllLoader nativeDllLoader;

		public AdvancedSaManagerWrapper(String dllName)
		{
			nativeDllLoader = new NativeDllLoader( dllName );
		}

		#region Delegates

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate nint HasSystemPartitions_AdvancedSaManager_Delegate(nint self, ref bool hasSystems);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate nint PullSystemRootStorages_AdvancedSaManager_Delegate(nint self, NativeResultsHandler resulstHandeler);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate nint RunAnalysis_AdvancedSaManager_Delegate(nint self, nint enumObserver, byte[] buffer, long size);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate nint GetSaFoundData_AdvancedSaManager_Delegate(nint self, AllocHandler allocHandler);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate nint PullSaStorage_AdvancedSaManager_Delegate(nint self,
																	  [MarshalAs(UnmanagedType.LPWStr)] String saPath,
																	  ref nint resultStorage,
																	  ref int resultStorageType);
		
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate nint Dtor_AdvancedSaManager_Delegate(nint self);
		#endregion

		#region Delegates properies

		/// <summary>
		/// Each get asks the loader for the delegate again instead of storing it here.
		/// </summary>
		public HasSystemPartitions_AdvancedSaManager_Delegate HasSystemPartitions_AdvancedSaManager
		{
			get { return nativeDllLoader.GetDelegate<HasSystemPartitions_AdvancedSaManager_Delegate>(hasSystemPartitionsName ); }
		}

		public PullSystemRootStorages_AdvancedSaManager_Delegate PullSystemRootStorages_AdvancedSaManager
		{
			get { return nativeDllLoader.GetDelegate<PullSystemRootStorages_AdvancedSaManager_Delegate>(pullSystemRootStoragesName); }
		}

		public RunAnalysis_AdvancedSaManager_Delegate RunAnalysis_AdvancedSaManager
		{
			get { return nativeDllLoader.GetDelegate<RunAnalysis_AdvancedSaManager_Delegate>(runAnalysisName ); }
		}

		public GetSaFoundData_AdvancedSaManager_Delegate GetSaFoundData_AdvancedSaManager
		{
			get { return nativeDllLoader.GetDelegate<GetSaFoundData_AdvancedSaManager_Delegate>(getSaFoundDataName ); }
		}

		public PullSaStorage_AdvancedSaManager_Delegate PullSaStorage_AdvancedSaManager
		{
			get { return nativeDllLoader.GetDelegate<PullSaStorage_AdvancedSaManager_Delegate>(pullSaStorageName); }
		}

		public Dtor_AdvancedSaManager_Delegate Dtor_AdvancedSaManager
		{
			get { return nativeDllLoader.GetDelegate<Dtor_AdvancedSaManager_Delegate>(descructorName); }
		}

		#endregion
		
		/// <summary>
		/// Unloads through the loader, after which the delegate properties are not expected to
		/// resolve.
		/// </summary>
		public void Dispose()
		{
			nativeDllLoader.Dispose();
		}
	}
}
