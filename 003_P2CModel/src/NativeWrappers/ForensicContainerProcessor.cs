/*
 * Manages native forensic container sessions keyed by lowercased file path. For each open
 * container it holds three native handles, the password used and the set of acquisition tasks
 * currently using it. Open and create calls fill the handles through P/Invoke and cache the
 * record, and a later open of the same path returns the cached record without calling native code.
 * Model events for acquisition start and finish add and remove tasks in that record, and CloseFC
 * refuses to release a container while any task remains. All map access runs under one lock
 * object, and Dispose and DisposeByKey free handles in storage, error handler, audit log order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using P2CModel.Model;
using P2CModel.Tasks;

namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// Per-container record; it is a reference type, so handlers that fetch it from the map change
    /// the stored task set directly.
    /// </summary>
    public class StorageContainerInfo
    {
        /// <summary>
        /// The three handles start as IntPtr.Zero and are filled by the native open or create call
        /// through ref parameters; each is later freed with its matching dtor import.
        /// </summary>
        public IntPtr selfForensicStorage;
        public IntPtr selfAuditLog;
        public IntPtr selfErrorHandler;
        /// <summary>
        /// Password that succeeded when the container was opened or created, kept for comparisons
        /// in CheckForensicConrainerPassword.
        /// </summary>
        public string password;
        /// <summary>
        /// Only the keys matter: a non-empty map means the container is in use by at least one
        /// acquisition task.
        /// </summary>
        public Dictionary<ITask, bool> usedTaskId = new Dictionary<ITask, bool>();
    }

    public class ForensicContainerProcessor: IDisposable
    {
        #region Constructor section
        #region Private members
        /// <summary>
        /// Keys are paths passed through ToLower, so "C:\Cases\A.fc" and "c:\cases\a.fc" share one
        /// entry.
        /// </summary>
        private Dictionary<string, StorageContainerInfo> openStorage;
        #endregion
        #region Private methods
        /// <summary>
        /// Each import returns a pointer that callers hand to BaseNativeException.Dispatch; the
        /// variant ending in Only takes no handle arguments, so nothing is kept after it returns.
        /// </summary>
        [DllImport(dllName: "P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CreateForensicConrainerOnly_Processor([MarshalAs(UnmanagedType.LPWStr)]string filePath, [MarshalAs(UnmanagedType.LPWStr)]string password);
        [DllImport(dllName: "P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CreateForensicConrainer_Processor(ref IntPtr selfForensicStorage, ref IntPtr selfAuditLog, ref IntPtr selfErrorHandler, [MarshalAs(UnmanagedType.LPWStr)]string filePath, [MarshalAs(UnmanagedType.LPWStr)]string password);
        [DllImport(dllName: "P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr OpenForensicConrainer_Processor(ref IntPtr selfForensicStorage, ref IntPtr selfAuditLog, ref IntPtr selfErrorHandler, [MarshalAs(UnmanagedType.LPWStr)]string filePath, [MarshalAs(UnmanagedType.LPWStr)]string password);
        [DllImport(dllName: "P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr dtor_ForensicContainerProcessor(IntPtr self);
        [DllImport(dllName: "P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr dtor_AuditLogProcessor(IntPtr self);
        [DllImport(dllName: "P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr dtor_ErrorHandlerProcessor(IntPtr self);
        #endregion
        #region Protected methods
        #endregion
        #region Public methods
        #endregion

        #endregion

        /// <summary>
        /// Runs the handle-less native call, so no entry is added to any processor's map.
        /// </summary>
        public static void CreateForensicContainer(string path, string password)
        {
            BaseNativeException.Dispatch(
                CreateForensicConrainerOnly_Processor(path, password));
        }

        /// <summary>
        /// Probes for exclusive access: FileShare.None fails with IOException while another handle
        /// has the file open, and a missing file also returns false because FileNotFoundException
        /// is an IOException; other exception types propagate.
        /// </summary>
        public static bool CheckIsFileAvailable(string filePath)
        {
            try
            {
                using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    return true;
                }
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Guards openStorage and every task set; the C# lock is re-entrant, so CloseFC can call
        /// IsFCInUse and DisposeByKey while already holding it.
        /// </summary>
        private object sync = new object();

        #region Constructor section
        public ForensicContainerProcessor()
        {
            openStorage = new Dictionary<string, StorageContainerInfo>();

            // Subscribes to the shared model's acquisition events; only the finalizer
            // unsubscribes.
            Hook();
        }

        private void Hook()
        {
            Model.Model.MainModel.DataAcquisitionTaskStart += OnStartAcquisitionTask;
            Model.Model.MainModel.DataAcquisitionTaskFinished += OnFinishAcquisitionTask;
        }

        private void Unhook()
        {
            Model.Model.MainModel.DataAcquisitionTaskStart -= OnStartAcquisitionTask;
            Model.Model.MainModel.DataAcquisitionTaskFinished -= OnFinishAcquisitionTask;
        }
        #endregion

        #region Public methods
        public StorageContainerInfo OpenForensicContainer(string path, string password)
        {
            StorageContainerInfo structData = new StorageContainerInfo();

            structData.selfForensicStorage = IntPtr.Zero;
            structData.selfAuditLog = IntPtr.Zero;
            structData.selfErrorHandler = IntPtr.Zero;
            structData.password = string.Empty;
            lock (sync)
            {
                // A path that is already open returns the cached record even if the password
                // differs, and no new native handles are created.
                if (openStorage.ContainsKey(path.ToLower()))
                {
                    return openStorage[path.ToLower()];
                }

                // The handles are written into structData in place; the record is added only after
                // Dispatch returns, so an exception there leaves openStorage unchanged.
                BaseNativeException.Dispatch(
                OpenForensicConrainer_Processor(ref structData.selfForensicStorage,
                                                ref structData.selfAuditLog,
                                                ref structData.selfErrorHandler,
                                                path,
                                                password));

                structData.password = password;

                openStorage.Add(path.ToLower(), structData);
                return structData;
            }
        }

        public bool CheckForensicConrainerPassword(string path, string password)
        {
            StorageContainerInfo fRStorageData;

            lock (sync)
            {
                // For an open container the check is a plain string comparison with the stored
                // password, with no native call.
                if (openStorage.ContainsKey(path.ToLower()))
                {
                    fRStorageData = openStorage[path.ToLower()];

                    if (password == fRStorageData.password)
                    {
                        return true;
                    }

                    return false;
                }

                try
                {
                    // For a container that is not open, the file must not be held elsewhere; this
                    // IOException is not caught below and reaches the caller.
                    bool isFileAvailable = CheckIsFileAvailable(path);
                    if (false == isFileAvailable)
                    {
                        throw new IOException(string.Format("File {0} is in use", Path.GetFileName(path)));
                    }

                    // Checks the password through the handle-less native call; a
                    // WrongPasswordException maps to false, and other exceptions pass through.
                    BaseNativeException.Dispatch(
                      CreateForensicConrainerOnly_Processor(path, password));

                    return true;
                }
                catch (WrongPasswordException)
                {
                    return false;
                }
            }
        }

        public StorageContainerInfo CreateForensicContainerInfo(string path, string password)
        {
            StorageContainerInfo structData = new StorageContainerInfo();

            structData.selfForensicStorage = IntPtr.Zero;
            structData.selfAuditLog = IntPtr.Zero;
            structData.selfErrorHandler = IntPtr.Zero;
            structData.password = string.Empty;
            lock (sync)
            {
                // There is no cache check here, so a path already in the map makes Add throw after
                // the native call has filled the handles.
                BaseNativeException.Dispatch(
                  CreateForensicConrainer_Processor(ref structData.selfForensicStorage, ref structData.selfAuditLog, ref structData.selfErrorHandler, path, password));

                structData.password = password;
                openStorage.Add(path.ToLower(), structData);
            }
            return structData;
        }

        /// <summary>
        /// Refuses to close while any acquisition job still uses the container; the check and the
        /// disposal run under one hold of the lock.
        /// </summary>
        public bool CloseFC(string fCPath)
        {
            lock (sync)
            {
                if (IsFCInUse(fCPath.ToLower()))
                {
                    return false;
                }

                DisposeByKey(fCPath.ToLower());
                return true;
            }
        }

        /// <summary>
        /// Looks up the key exactly as given; a path that differs in case from the stored
        /// lowercased key finds no entry and reports false.
        /// </summary>
        public bool IsFCInUse(string path)
        {
            lock (sync)
            {
                StorageContainerInfo structData = new StorageContainerInfo();

                if (openStorage.TryGetValue(path, out structData))
                {
                    return structData.usedTaskId.Count == 0 ? false : true;
                }
                return false;
            }
        }

        /// <summary>
        /// The path is looked up unchanged and unknown paths are ignored; a task that is already
        /// present makes Dictionary.Add throw.
        /// </summary>
        public void OnStartAcquisitionTask(string path, ITask task)
        {
            lock (sync)
            {
                StorageContainerInfo structData = new StorageContainerInfo();

                if (openStorage.TryGetValue(path, out structData))
                {
                    structData.usedTaskId.Add(task, true);
                }
            }
        }

        /// <summary>
        /// Removes the task only when both the container and the task are present, so repeated or
        /// unknown finishes do nothing.
        /// </summary>
        public void OnFinishAcquisitionTask(string path, ITask task)
        {
            lock (sync)
            {
                StorageContainerInfo structData = new StorageContainerInfo();

                if ((openStorage.TryGetValue(path, out structData)) && (structData.usedTaskId.ContainsKey(task)))
                {
                    structData.usedTaskId.Remove(task);
                }
            }
        }

        /// <summary>
        /// Frees storage, then error handler, then audit log, and removes the entry last; an
        /// exception from an earlier Dispatch skips the later frees and keeps the entry.
        /// </summary>
        public void DisposeByKey(string path)
        {
            lock (sync)
            {
                StorageContainerInfo structData = new StorageContainerInfo();
                if (openStorage.TryGetValue(path, out structData))
                {
                    BaseNativeException.Dispatch(dtor_ForensicContainerProcessor(structData.selfForensicStorage));

                    BaseNativeException.Dispatch(dtor_ErrorHandlerProcessor(structData.selfErrorHandler));

                    BaseNativeException.Dispatch(dtor_AuditLogProcessor(structData.selfAuditLog));

                    openStorage.Remove(path);
                }
            }
        }

        /// <summary>
        /// Releases every container in the same order as DisposeByKey, then empties the map; it
        /// does not unsubscribe from the model events.
        /// </summary>
        public void Dispose()
        {
            lock (sync)
            {
                foreach (KeyValuePair<string, StorageContainerInfo> data in openStorage)
                {
                    BaseNativeException.Dispatch(dtor_ForensicContainerProcessor(data.Value.selfForensicStorage));

                    BaseNativeException.Dispatch(dtor_ErrorHandlerProcessor(data.Value.selfErrorHandler));

                    BaseNativeException.Dispatch(dtor_AuditLogProcessor(data.Value.selfAuditLog));

                }

                openStorage.Clear();
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unhooks the event handlers before releasing any remaining native handles.
        /// </summary>
        ~ForensicContainerProcessor()
        {
            Unhook();
            Dispose();
        }
        #endregion
    }
}
