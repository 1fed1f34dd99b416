using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using P2CModel.Nodes.Storage;
using P2CModel.Model;
using P2CModel.PluginContexts;
using P2CModel.Tasks.Helpers;

namespace P2CModel.NativeWrappers
{
	/// <summary>
	/// A wrapper of a native C++ object of StorageWriter.
	/// </summary>
	public class StorageWriter: IDisposable
	{
		public static string strCompleted = Model.Model.MainModel.ResourceManager.GetMessage("DataAcquiringTask.Completed");

		#region Fields

		/// <summary>
		/// Kept in a field so the delegate passed to native code is not collected while the native
		/// writer can still call it.
		/// </summary>
		InternalProgressExtendedDelegate internalProgressExtendedCallback;
		private delegate void InternalProgressDelegate(int file, int folder);
		private delegate void InternalProgressExtendedDelegate(IntPtr ptrData, int count);

		DataAcquisitionHelper helper;

		IntPtr self = IntPtr.Zero;

		int filesCounter;
		int foldersCounter;

		#endregion Fields

		#region Import methods

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr ctor_CStorageWriter(IntPtr context, IntPtr storageProcessor, ref IntPtr self, IntPtr storageContainer,
		[MarshalAs(UnmanagedType.LPWStr)] string filePath, InternalProgressExtendedDelegate progressExtendedCallback);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr dtor_CStorageWriter(IntPtr self);

		#endregion Import methods

		#region public methods

		/// <summary>
		/// Initializes the wrapper for native C++ object.
		/// </summary>
		/// <param name="storageProcessor">Pointer to native StorageProcessor object</param>
		/// <param name="path">Specified path to file for saving</param>
		/// <param name="helper">Reference to helper for work with progress update</param>
		public StorageWriter(UserContext userContext, StorageProcessor storageProcessor, IntPtr storageContainer, String path,
							 DataAcquisitionHelper helper)
		{
			internalProgressExtendedCallback = InternalProgressExtended;
			this.helper = helper;

			filesCounter = 0;
			// Starts at -1, so the first directory record reported is not counted: three directory
			// records display 2 folders.
			foldersCounter = -1;

			BaseNativeException.Dispatch(ctor_CStorageWriter(userContext.Self, storageProcessor.Self, ref self, storageContainer, path, internalProgressExtendedCallback));
		}

		/// <summary>
		/// Method should be called when data-acquiring completed to display full information.
		/// </summary>
		public void OnCompleted()
		{
			Dictionary<UpdateValue, string> values = new Dictionary<UpdateValue, string>();
			// strCompleted takes the folder count as {0} and the file count as {1}.
			values.Add(UpdateValue.Progress, string.Format(strCompleted, foldersCounter, filesCounter));
			helper.OnUpdate(values);
		}

		/// <summary>
		/// Handles progress data obtained from native C++ code.
		/// </summary>
		/// <param name="ptrData">Pointer to binary progress data</param>
		/// <param name="count">Size of data in bytes</param>
		private void InternalProgressExtended(IntPtr ptrData, int count)
		{
			// Exceptions are reported here rather than propagating back into the native caller.
			try
			{
				// Empty or negative sizes produce no count change and no progress update.
				if (count > 0)
				{
					byte[] data = new byte[count];
					//Copy from position beginning.
					Marshal.Copy(ptrData, data, 0, count);
					using (MemoryStream stream = new MemoryStream(data))
					{
						using (BinaryReader reader = new BinaryReader(stream, Encoding.ASCII))
						{
							// Only the first four bytes are read: 0 marks a directory, any other
							// value a file. Fewer than four bytes makes ReadInt32 throw, which the
							// catch below reports.
							int id = reader.ReadInt32();
							if (id == 0)
							{
								//directory. 
								foldersCounter++;
							}
							else
							{
								//file. 
								filesCounter++;
							}

							Dictionary<UpdateValue, string> values = new Dictionary<UpdateValue, string>();
							values.Add(UpdateValue.Progress, string.Format(strCompleted, foldersCounter, filesCounter));
							helper.OnUpdate(values);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Model.Model.MainModel.OnProcessException(ex);
			}
		}

		/// <summary>
		/// Gets the pointer to native C++ object.
		/// </summary>
		public IntPtr Self
		{
			get { return self; }
		}

		#endregion public methods

		#region IDisposable Members

		/// <summary>
		/// Release unmanaged objects.
		/// </summary>
		/// <exception cref="BaseNativeException">In case of base native exception.</exception>
		public void Dispose()
		{
			lock(this)
			{
				if (self != IntPtr.Zero)
				{
					// Zeroing after destruction makes later Dispose calls, including the
					// finalizer's, skip the native call.
					BaseNativeException.Dispatch(dtor_CStorageWriter(self));
					self = IntPtr.Zero;
				}
			}
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizer.
		/// </summary>
		~StorageWriter()
		{
			Dispose();
		}

		#endregion IDisposable Members
	}
}
