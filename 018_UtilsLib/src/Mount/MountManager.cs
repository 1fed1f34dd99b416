/*
 * Exposes a native mount manager, held as the handle self, through several mount and storage
 * interfaces. The constructor loads the library, wraps three private callbacks that forward native
 * add, refresh and delete notifications to public events, and asks the native constructor for
 * self. Every later call goes through MountManagerWraper, passing self where needed, and hands the
 * returned error handle to ComplexException.Dispatch, which throws on failure. Remote host and
 * drive queries are forwarded to an optional IRemoteSourceManager, and Dispose destroys the native
 * object and releases the loader used for error dispatch.
 */
using System;
using System.Runtime.InteropServices;
using dorlafen.Interfaces.Mount;
using UtilsLib.Native;

namespace UtilsLib.Mount
{
    public class MountManager : IDisposable, IForensicStorageManager, IRemoteMountManager, IMountManager, IRemoteSourceManager
    {
        #region Private

        /// <summary>
        /// Drive letters become zero-based drive indexes by subtracting this, so a mount point
        /// starting with F gives 'F' - 'A' = 5.
        /// </summary>
        private const char _START_MOUNT_POINT = 'A';  //  Disk A:\

        /// <summary>
        /// System entry type
        /// </summary>
        private const int _FMT_ID = 0xFFFF;

        /// <summary>
        /// Win32 shell call that opens the format dialog for a zero-based drive index, with hwnd as
        /// the owner of the dialog.
        /// </summary>
        [DllImport("shell32.dll")]
        static extern uint SHFormatDrive(IntPtr hwnd, uint drive, uint fmtID, uint options);

        #endregion

        public event FoundMountedDriveDelegate AddDisk;

        /// <summary>
        /// These delegates are kept in fields so the marshaled callbacks handed to the native
        /// constructor stay reachable for the manager's lifetime; if the garbage collector freed
        /// one while native code could still call it, the process would crash.
        /// </summary>
        FoundMountedDriveDelegate addDel;
        //  Not to be reported into managed world
        private void AddDiskFunc(string mountpoint,
            int devId,
            DiskType diskType,
            SourceType sourceType,
            string relatedDisk,
            string description,

            long totalBytes,
            long freeBytes)
        {
            // With no subscriber the notification is dropped instead of throwing
            // NullReferenceException.
            if (null != AddDisk)
                AddDisk(mountpoint, devId, diskType, sourceType, relatedDisk, description, totalBytes, freeBytes);
        }

        public event InternalRefreshMountedDiskDelegate RefreshDisk;

        InternalRefreshMountedDiskDelegate refreshDel;
        //  Not to be reported into managed world
        private void RefreshFunc()
        {
            if (null != RefreshDisk)
                RefreshDisk();
        }

        public event InternalDeleteMountedDiskDelegate DeleteDisk;

        InternalDeleteMountedDiskDelegate deleteDel;
        //  Not to be reported into managed world
        private void DiskUnmontedFunc(string mountpoit)
        {
            if (null != DeleteDisk)
                DeleteDisk(mountpoit);
        }

        /// <summary>
        /// Destination for format
        /// </summary>
        public enum SHFormatFlags : uint
        {
            SHFMT_ID_DEFAULT = _FMT_ID,
            SHFMT_OPT_FULL = 0x0001,
            SHFMT_OPT_SYSONLY = 0x0002,
            SHFMT_ERROR = 0xFFFFFFFF,
            SHFMT_CANCEL = 0xFFFFFFFE,
            SHFMT_NOFORMAT = 0x10000FFD,
        }   //  enum SHFormatFlags : uint

        /// <summary>
        /// Native manager handle set by the constructor and passed to every instance call; zero
        /// means construction failed.
        /// </summary>
        private IntPtr self = IntPtr.Zero;

        private MountManagerWraper _mountManagerWraper;
        private NativeDllLoader _loader;

        private IRemoteSourceManager _remoteSourceManager;

        public MountManager(string dllName, IRemoteSourceManager remoteSourceManager)
        {
            _remoteSourceManager = remoteSourceManager;

            //  load dll
            _loader = new NativeDllLoader(dllName); 

            addDel = new FoundMountedDriveDelegate(AddDiskFunc);
            refreshDel = new InternalRefreshMountedDiskDelegate(RefreshFunc);
            deleteDel = new InternalDeleteMountedDiskDelegate(DiskUnmontedFunc);

            _mountManagerWraper = new MountManagerWraper(dllName);

            // The native constructor returns an error handle, which Dispatch turns into a thrown
            // ComplexException, and writes the new instance into self.
            ComplexException.Dispatch(_loader, _mountManagerWraper.Counstructor(this.addDel, this.refreshDel, this.deleteDel, ref self));
            // A call that reports no error but leaves self zero is still treated as a failure.
            if (IntPtr.Zero == self)
                throw new Exception("Can't load mount manager");
        }

        /// <summary>
        /// The native object is destroyed through _mountManagerWraper, which has its own loader;
        /// _loader, which Dispatch uses, is released after it.
        /// </summary>
        public void Dispose()
        {
            // The finally block releases _loader even when Dispatch throws for a destructor error,
            // and that exception still reaches the caller.
            try
            {
                ComplexException.Dispatch(_loader, _mountManagerWraper.Destructor(self));
            }
            finally
            {
                _loader.Dispose();
            }
        }

        public void QueryMountedDisk(FoundMountedDriveDelegate del)
        {
            ComplexException.Dispatch(_loader, _mountManagerWraper.QueryMountedDisks(self, del));
        }

        /// <summary>
        /// The system disk query is a plain native function and takes no self.
        /// </summary>
        public void QuerySystemDisk(FoundSystemDiskDelegate del)
        {
            ComplexException.Dispatch(_loader, _mountManagerWraper.QuerySystemDisk(del));
        }

        public void Unmount(int diskId)
        {
            ComplexException.Dispatch(_loader, _mountManagerWraper.UnmountImage(self, diskId));
        }

        public void UnmountAnyway(int diskId)
        {
            ComplexException.Dispatch(_loader, _mountManagerWraper.UnmountImageAnyway(self, diskId));
        }

        public void UnmountAll()
        {
            ComplexException.Dispatch(_loader, _mountManagerWraper.UnmountImageAll(self));
        }

        public void UnmountAlAnyway()
        {
            ComplexException.Dispatch(_loader, _mountManagerWraper.UnmountImageAllAnyway(self));
        }

        public void Create(
            IntPtr handle,
            string path, 
            string mountPoint,
            string password,
            long size)
        {
            // The storage is created first, and the format dialog is shown for its drive only if
            // that succeeds.
            int diskId = 0;
            ComplexException.Dispatch(_loader, _mountManagerWraper.CreateForensicStorage(
                self, path, password, size , mountPoint, ref diskId));

            // mountPoint must start with an uppercase drive letter; an empty string throws
            // IndexOutOfRangeException after the storage already exists.
            uint errorCode = SHFormatDrive(
                handle,
                (uint)(mountPoint[0] - _START_MOUNT_POINT),
                _FMT_ID,
                0
                );
        }

        public bool CanProvideLog(int diskId)
        {
            // Filled by the native call; a reported error throws before the value is returned.
            Boolean canProvide = false;
            ComplexException.Dispatch(_loader, _mountManagerWraper.CanProvideForensicStorageLog(self, diskId, ref canProvide));
            return canProvide; 
        }

        public long LogSize(string mountPoint)
        {
            long logSize = 0;
            ComplexException.Dispatch(_loader, _mountManagerWraper.GetLogSizeForensicStorage(self, mountPoint, ref logSize));
            return logSize;
        }

        public string ReadLog(string mountPoint, long position, int size)
        {
            string eventMessage = "";
            // A zero size returns an empty string without calling native code.
            if (0 == size)
            {
                return eventMessage;
            }
            IntPtr buffer = IntPtr.Zero;
            int bytesRead = 0;
            ComplexException.Dispatch(_loader, _mountManagerWraper.ReadLogForensicStorage(
                self,
                mountPoint,
                ref buffer,
                position,
                size,
                ref bytesRead
                ));

            // The buffer is allocated by native code and read as null-terminated UTF-16, so its
            // length comes from the terminator; it must be memory that FreeCoTaskMem can free.
            if (IntPtr.Zero != buffer)
            {
                eventMessage = Marshal.PtrToStringUni(buffer);
                Marshal.FreeCoTaskMem(buffer);
            }
            return eventMessage;
        }

        public void QueryPlugins(string path, InternalPluginFoundDelegate del)
        {
            ComplexException.Dispatch(_loader, _mountManagerWraper.QueryPlugins(path, del));
        }

        public void Mount(string imageName, string password, string pointName, string pluginName, bool isPhysicalDrive)
        {
            int diskId = 0;
            // The native side takes the physical-drive flag as an int, so true is sent as 1 and
            // false as 0.
            ComplexException.Dispatch(_loader, _mountManagerWraper.MountPluginImage(self, imageName, password, pointName, pluginName, isPhysicalDrive ? 1:0, ref diskId));
        }

        public void QueryHost(HostFoundDelegate del)
        {
            // Remote queries need the manager passed to the constructor; without one they throw.
            if (null == _remoteSourceManager)
                throw new Exception("Not support");

            _remoteSourceManager.QueryHost(del);
        }

        public void QueryPhysicalDrive(int id, FoundPhysicalDriveDelegate del)
        {
            if (null == _remoteSourceManager)
                throw new Exception("Not support");

            _remoteSourceManager.QueryPhysicalDrive(id, del);
        }

        public void QueryLogicalDrive(int id, FoundLogicalDriveDelegate del)
        {
            if (null == _remoteSourceManager)
                throw new Exception("Not support");

            _remoteSourceManager.QueryLogicalDrive(id, del);
        }

        public void MountRomote(
            int agentID,
            string ImageName,
            string PointName,
            bool isPhysicalDrive,
            GetSessionIdDelegate sidcallback
            )
        {
            int diskId = 0;
            // isPhysicalDrive uses the same int encoding as Mount, and sidcallback is handed to
            // native code with the call.
            ComplexException.Dispatch(_loader, _mountManagerWraper.MountRemoteImage(self, agentID, ImageName, PointName, isPhysicalDrive ? 1 : 0, sidcallback, ref diskId));
        }
    }   //  class MountManager 
}   //  namespace  
