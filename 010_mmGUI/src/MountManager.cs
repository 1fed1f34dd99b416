/*
 * Wraps a native mount library, loaded through NativeDllLoader, behind managed interfaces for
 * mounting images, creating forensic storage containers and querying disks. The constructor
 * initializes the native module and creates a native instance handle stored in self. It then
 * checks that the mount driver is present and that the protocol version matches, and refreshes the
 * logical disks. Most later native calls pass self, and every native call's result goes through
 * ComplexException.Dispatch. Native code reports disk changes through callbacks that become the
 * AddDisk, RefreshDisk and DeleteDisk events until disposal, while the mount, unmount and create
 * methods keep two maps keyed by disk id and raise log events.
 */
using System;
using System.Collections.Generic;
using log4net;
using UtilsLib.Mount;
using UtilsLib.Native;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace mm.GUI
{
    public class MountManager : IDisposable, IForensicStorageManager, IRemoteMountManager, IMountManager, IRemoteSourceManager
    {
        public delegate void InternalDeleteMountedDiskPerIdDelegate(int diskId);
        public delegate void InternalDeleteMountedDelegate();

        const char _START_MOUNT_POINT = 'A';
        
        /// <summary>
        /// Passed unchanged as the format identifier to FormatDriveAsNTFS when Create formats a new
        /// container.
        /// </summary>
        const int _FMT_ID = 0xFFFF;
        
        

        #region logger
        private ILog ___log;
        #endregion

        #region internal mount manager events
        /// <summary>
        /// These delegates are handed to the native constructor, so they are held in fields to stay
        /// reachable by the garbage collector for as long as native code may invoke them.
        /// </summary>
        private FoundMountedDriveDelegate addDel;
        private InternalRefreshMountedDiskDelegate refreshDel;
        private InternalDeleteMountedDiskDelegate deleteDel;
        private CanUseWritableModeDelegate canUseWritableModeDel;
        #endregion

        #region mount manager events
        public event FoundMountedDriveDelegate AddDisk;
        public event InternalRefreshMountedDiskDelegate RefreshDisk;
        public event InternalDeleteMountedDiskDelegate DeleteDisk;
        public event CanUseWritableModeDelegate CanUseWritableModeCheck;
        /// <summary>
        /// Raised after unmounts started from managed code: DeleteDiskPerId from Unmount and
        /// UnmountAnyway, DeleteDiskAll from the two unmount-all methods.
        /// </summary>
        public event InternalDeleteMountedDiskPerIdDelegate DeleteDiskPerId;
        public event InternalDeleteMountedDelegate DeleteDiskAll;
        /// <summary>
        /// Target of the native refresh callback; nothing is raised when no handler is attached or
        /// after Dispose has set fDisposed, so callbacks arriving during teardown reach no
        /// listener.
        /// </summary>
        private void RefreshFunc()
        {
            if(RefreshDisk != null)
                if (!fDisposed)
                    RefreshDisk();
        }
        /// <summary>
        /// Forwards each mounted-drive report from native code unchanged to AddDisk subscribers,
        /// under the same handler and disposal checks as RefreshFunc.
        /// </summary>
        private void AddDiskFunc(String mountpoint, int devId, DiskType diskType, SourceType sourceType, String relatedDisk, String description, long totalBytes, long freeBytes, String pluginInfo)
        {
            if(AddDisk != null)
                if (!fDisposed)
                    AddDisk(mountpoint, devId, diskType, sourceType, relatedDisk, description, totalBytes, freeBytes, pluginInfo);
        }
        /// <summary>
        /// Forwards a native unmount notice, identified only by mount point, to DeleteDisk
        /// subscribers.
        /// </summary>
        private void DiskUnmontedFunc(String mountpoit)
        {
            if(DeleteDisk != null)
                if (!fDisposed)
                    DeleteDisk(mountpoit);
        }
        public delegate void InternalMountLog(MountLogInfo info);
        public enum ObjectType
        {
            Plugin,
            ForensicStorage,
            LogicalVolume,
            PhysicalVolume
        }
        /// <summary>
        /// Immutable record of one mounted or created object, kept in storagesLogMap by disk id and
        /// handed to the mount, unmount and create log events.
        /// </summary>
        public class MountLogInfo
        {
            public readonly int diskId;
            public readonly String mountPoint;
            public readonly int agentId;
            public readonly String imageName;
            public readonly ObjectType objectType;
            public MountLogInfo(int diskId, int agentId, String mountPoint, String ImageName, ObjectType objectType)
            {
                this.diskId = diskId;
                this.agentId = agentId;
                this.mountPoint = mountPoint;
                this.objectType = objectType;
                this.imageName = ImageName;
            }
            /// <summary>
            /// Local-source form: agentId is fixed at 0 and path is stored as imageName, e.g. a
            /// plugin image mounted as disk 3 gives diskId 3, agentId 0 and imageName set to the
            /// image path.
            /// </summary>
            public MountLogInfo(int diskId, String path, String mountPoint, ObjectType objectType):this(diskId, 0, mountPoint, path, objectType){
            } 
        }
        public event InternalMountLog MountLog;
        public event InternalMountLog UnMountLog;
        public event InternalDeleteMountedDelegate UnMountAllLog;
        public event InternalMountLog CreateForensicStorageLog;
        /// <summary>
        /// Disk id to log record for what this instance mounted or created; written on a completed
        /// Mount, MountRemote or Create and removed on unmount, so UnMountLog fires only for disks
        /// recorded here.
        /// </summary>
        Dictionary<int, MountLogInfo> storagesLogMap = new Dictionary<int, MountLogInfo>();
        #endregion

        #region mountmanager
        MountManagerWraper _mountManagerWraper;
        private NativeDllLoader _loader;
        private IntPtr self = IntPtr.Zero;
        private IRemoteSourceManager _remoteSourceManager;
        /// <summary>
        /// fLocal selects the native local constructor, which also receives the writable-mode
        /// callback, or the service constructor, which does not. Throws if no handle comes back or
        /// the protocol check fails; if the driver is absent, the native instance is destroyed and
        /// the constructor returns normally with MountDriverIsPresent false.
        /// </summary>
        public MountManager(String dllName, IRemoteSourceManager remoteSourceManager, bool fLocal, RegisterType registerType)
        {
            ___log = LogManager.GetLogger(GetType().Name);
            m_registerType = registerType;

            if (remoteSourceManager != null)
            {
                _remoteSourceManager = remoteSourceManager;
                // Re-raises the remote manager's source change as this object's own
                // HasSourceChanged event.
                _remoteSourceManager.HasSourceChanged += new EventHandler(_remoteSourceManager_HasSourceChanged);
            }
            _loader = new NativeDllLoader(dllName);
            addDel = new FoundMountedDriveDelegate(AddDiskFunc);
            refreshDel = new InternalRefreshMountedDiskDelegate(RefreshFunc);
            deleteDel = new InternalDeleteMountedDiskDelegate(DiskUnmontedFunc);
            canUseWritableModeDel = new CanUseWritableModeDelegate(CanUseWritableModeDel);
            _mountManagerWraper = new MountManagerWraper(_loader);
            ___log.Info("Initializing mount module");
            // The module is initialized before either constructor variant is called; Dispose
            // performs the matching DeInitializeMount after the destructor.
            ComplexException.Dispatch(_loader, _mountManagerWraper.InitializeMount());
            ___log.Info("Initializeded mount module as local");
            if (fLocal)
            {
                ___log.Info("Loading mount module as local");
                ComplexException.Dispatch
                (
                    _loader,
                    _mountManagerWraper.CounstructorLocal
                    (
                        addDel, 
                        refreshDel, 
                        deleteDel, 
                        canUseWritableModeDel,
                        ref self
                    )
                );
                ___log.Info("Loaded mount module as local");
            }
            else
            {
                ___log.Info("Loading mount module as service");
                ComplexException.Dispatch
                (
                    _loader,
                    _mountManagerWraper.CounstructorService
                    (
                        addDel, 
                        refreshDel, 
                        deleteDel,
                        ref self
                    )
                );
                ___log.Info("Loaded mount module as service");
            }
            // A zero handle means the native constructor produced no instance, and every later
            // native call would receive that zero handle.
            if (self == IntPtr.Zero)
            {
                throw new Exception("Can't load mount manager");
            }
            // check driver present
            ComplexException.Dispatch(_loader, _mountManagerWraper.MountDriverIsPresent(self, ref m_driver_is_present));
            if (!m_driver_is_present)
            {
                ___log.Info("Unloading mount module");
                // This is the only Destructor call when the driver is absent, since Dispose skips
                // it while m_driver_is_present is false.
                ComplexException.Dispatch(_loader, _mountManagerWraper.Destructor(self));
                ___log.Info("Unloaded mount module");
                return;
            }
            // check version
            bool check = false;

            // The managed protocol number from ver.ProtocolVersion is sent to native code; a false
            // answer aborts construction with an exception.
            ComplexException.Dispatch(_loader, _mountManagerWraper.CheckVersion(self, ver.ProtocolVersion.Number, ref check));
            if (!check)
            {
                throw new Exception("Invalid protocol version");
            }
            ComplexException.Dispatch(_loader, _mountManagerWraper.RefreshLogicalDisks(self));
        }
        #endregion mountmanager

        #region IRemoteSourceManager
        public event EventHandler HasSourceChanged;
        private void _remoteSourceManager_HasSourceChanged(object sender, EventArgs e)
        {
            if (HasSourceChanged != null)
                HasSourceChanged(sender, e);
        }
        /// <summary>
        /// Answers the native writable-mode query through CanUseWritableModeCheck; with no
        /// subscriber, write access is refused, and with several the last handler's result is
        /// returned.
        /// </summary>
        private bool CanUseWritableModeDel(bool isWriteAccess)
        {
            if (CanUseWritableModeCheck != null)
                return CanUseWritableModeCheck(isWriteAccess);

            return false;
        }
        #endregion IRemoteSourceManager

        #region IDisposable Members
        private bool fDisposed = false;
        /// <summary>
        /// Teardown order is: destroy the native instance (only when the driver was found, matching
        /// the constructor), deinitialize the module, then unload the DLL; once fDisposed is set,
        /// native callbacks are no longer forwarded.
        /// </summary>
        public void Dispose()
        {
            ___log.Info("Unloading mount module");
            if (m_driver_is_present)
                ComplexException.Dispatch(_loader, _mountManagerWraper.Destructor(self));
            ___log.Info("Unloaded mount module");
            ComplexException.Dispatch(_loader, _mountManagerWraper.DeInitializeMount());
            _loader.Dispose();
            fDisposed = true;
        }
        #endregion

        #region IMountManager
        private RegisterType m_registerType;
        public RegisterType RegisterType
        {
            set
            {
                m_registerType = value;
            }
            get
            {
                return m_registerType;
            }
        }
        private bool m_driver_is_present;
        /// <summary>
        /// False when the constructor found no driver and returned early, with the native instance
        /// already destroyed.
        /// </summary>
        public bool MountDriverIsPresent
        {
            get
            {
                return m_driver_is_present;
            }
        }
        /// <summary>
        /// Native code allocates the digest buffer and returns its pointer and length; the bytes
        /// are copied into a managed array and the buffer is freed with FreeCoTaskMem. An MD5
        /// digest is 16 bytes, hence the 0x10 check; a null pointer or any other length throws
        /// before copying.
        /// </summary>
        public byte[] CalculateMD5(String filePatn, MountManagerWraper.OnProcessDelegate del)
        {
            ___log.Info("CalculateMD5 calling for file: " + filePatn);

            IntPtr pToMd5 = IntPtr.Zero;
            int size = 0;

            ComplexException.Dispatch(_loader, _mountManagerWraper.CalculateMd5(filePatn, ref pToMd5, ref size, del));

            if (pToMd5 == IntPtr.Zero)
            {
                throw new Exception("Invalid md5 data");
            }
            if (size != 0x10)
            {
                throw new Exception("Invalid md5 size");
            }

            byte[] res = new byte[size];
            Marshal.Copy(pToMd5, res, 0, size);

            Marshal.FreeCoTaskMem(pToMd5);

            ___log.Info("CalculateMD5 called for file: " + filePatn);

            return res;
        }
        /// <summary>
        /// Results go to the delegate passed by the caller for this query, not to the stored addDel
        /// or the AddDisk event.
        /// </summary>
        public void QueryMountedDisk(FoundMountedDriveDelegate del)
        {
            ___log.Info("QueryMountedDisk calling");
            ComplexException.Dispatch(_loader, _mountManagerWraper.QueryMountedDisks(self, del));
            ___log.Info("QueryMountedDisk called");
        }
        /// <summary>
        /// Unlike the instance calls, this native query passes no self handle.
        /// </summary>
        public void QuerySystemDisk(FoundSystemDiskDelegate del)
        {
            ___log.Info("QuerySystemDisk calling");
            ComplexException.Dispatch(_loader, _mountManagerWraper.QuerySystemDisk(del));
            ___log.Info("QuerySystemDisk called");
        }
        /// <summary>
        /// The native unmount runs first; then DeleteDiskPerId is raised, any remote session
        /// callback for the disk is dropped, and an existing log record is sent to UnMountLog and
        /// removed. A disk id found in neither map needs no cleanup.
        /// </summary>
        public void Unmount(String mountPoint, int diskId)
        {
            ___log.Info("Unmount calling");
            ComplexException.Dispatch(_loader, _mountManagerWraper.UnmountImage(self, mountPoint, diskId));
            if (DeleteDiskPerId != null)
                DeleteDiskPerId(diskId);
            if (m_remoteDisk.ContainsKey(diskId))
                m_remoteDisk.Remove(diskId);

            if (storagesLogMap.ContainsKey(diskId))
            {
                if (UnMountLog != null)
                    UnMountLog(storagesLogMap[diskId]);
                storagesLogMap.Remove(diskId);
            }
            ___log.Info("Unmount called");
        }
        /// <summary>
        /// Same bookkeeping as Unmount around the native forced variant; Create also uses it to
        /// drop a container it could not format.
        /// </summary>
        public void UnmountAnyway(String mountPoint, int diskId)
        {
            ___log.Info("UnmountAnyway calling");
            ComplexException.Dispatch(_loader, _mountManagerWraper.UnmountImageAnyway(self, mountPoint, diskId));
            if (DeleteDiskPerId != null)
                DeleteDiskPerId(diskId);
            if (m_remoteDisk.ContainsKey(diskId))
                m_remoteDisk.Remove(diskId);
            if (storagesLogMap.ContainsKey(diskId))
            {
                if (UnMountLog != null)
                    UnMountLog(storagesLogMap[diskId]);
                storagesLogMap.Remove(diskId);
            }
            ___log.Info("UnmountAnyway called");
        }
        /// <summary>
        /// Both maps are cleared after the native call, with DeleteDiskAll and UnMountAllLog raised
        /// once each rather than once per disk.
        /// </summary>
        public void UnmountAll()
        {
            ___log.Info("UnmountAll calling");
            ComplexException.Dispatch(_loader, _mountManagerWraper.UnmountImageAll(self));
            if (DeleteDiskAll != null)
                DeleteDiskAll();
            m_remoteDisk.Clear();
            if (UnMountAllLog != null)
                UnMountAllLog();
            storagesLogMap.Clear();
            ___log.Info("UnmountAll called");
        }
        /// <summary>
        /// Forced counterpart of UnmountAll, with identical event and map handling.
        /// </summary>
        public void UnmountAlAnyway()
        {
            ___log.Info("UnmountAlAnyway calling");
            ComplexException.Dispatch(_loader, _mountManagerWraper.UnmountImageAllAnyway(self));
            if (DeleteDiskAll != null)
                DeleteDiskAll();
            m_remoteDisk.Clear();
            if (UnMountAllLog != null)
                UnMountAllLog();
            storagesLogMap.Clear();
            ___log.Info("UnmountAlAnyway called");
        }
        /// <summary>
        /// Creates and mounts a forensic storage container, then formats it as NTFS, asking the
        /// user whether to retry after each failed attempt. A formatted container is refreshed,
        /// logged as ForensicStorage and announced; an unformatted one is removed.
        /// </summary>
        public void Create(IWin32Window window, String path, String mountPoint, String password, long size)
        {
            ___log.Info("Create calling");
            int diskId = 0;
            ComplexException.Dispatch(_loader, _mountManagerWraper.CreateForensicStorage(self, path, password, size, mountPoint, ref diskId));
            int res = -1;
            // Each failed format asks the user; answering No leaves res nonzero. E.g. the first
            // attempt returns nonzero, the user picks Yes, the second returns 0, so the loop ends
            // and the success branch runs.
            do
            {
                // The drive index is mountPoint[0] - 'A', e.g. "E:" gives 4, so mountPoint must
                // begin with an uppercase drive letter.
                res = _mountManagerWraper.FormatDriveAsNTFS(window.Handle, mountPoint[0] - 'A', _FMT_ID, 0);
            }
            while (res != 0 && MessageBox.Show(window, "The forensic storage container can't be created without formating. Do you want format the forensic storage container?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
            if (res == 0)
            {
                // Raised directly rather than through RefreshFunc, so the disposal check does not
                // apply here.
                if (RefreshDisk != null)
                    RefreshDisk();
                MountLogInfo info = new MountLogInfo(diskId, path, mountPoint, ObjectType.ForensicStorage);
                storagesLogMap[diskId] = info;
                if (CreateForensicStorageLog != null)
                    CreateForensicStorageLog(info);
            }
            else
            {
                // Force-unmount and delete the file so the unformatted container is neither left
                // mounted nor left on disk.
                UnmountAnyway(mountPoint, diskId);
                if (File.Exists(path))
                    File.Delete(path);
            }
            ___log.Info("Create called");
        }
        /// <summary>
        /// The result starts false and is set only through the native call's ref argument.
        /// </summary>
        public bool CanProvideLog(int diskId)
        {
            bool res = false;
            ___log.Info("CanProvideLog calling");
            ComplexException.Dispatch(_loader, _mountManagerWraper.CanProvideForensicStorageLog(self, diskId, ref res));
            ___log.Info("CanProvideLog called");
            return res;

        }
        /// <summary>
        /// Returns the log size native code reports for the storage mounted at mountPoint.
        /// </summary>
        public long LogSize(String mountPoint)
        {
            long size = 0;
            ___log.Info("LogSize calling");
            ComplexException.Dispatch(_loader, _mountManagerWraper.GetLogSizeForensicStorage(self, mountPoint, ref size));
            ___log.Info("LogSize called");
            return size;
        }
        /// <summary>
        /// A zero size returns an empty string without any native call. Otherwise the native buffer
        /// is read as a null-terminated UTF-16 string and then freed with FreeCoTaskMem; a null
        /// buffer yields an empty string.
        /// </summary>
        public String ReadLog(String mountPoint, long position, int size)
        {
            ___log.Info("ReadLog calling");
            String res = "";
            if (size == 0)
            {
                return res;
            }
            IntPtr buffer = IntPtr.Zero;
            int readed = 0;
            ComplexException.Dispatch(_loader, _mountManagerWraper.ReadLogForensicStorage(self, mountPoint, ref buffer, position, size, ref readed));
            if (buffer != IntPtr.Zero)
            {
                res = Marshal.PtrToStringUni(buffer);
                Marshal.FreeCoTaskMem(buffer);
            }
            ___log.Info("ReadLog called");
            return res;
        }
        public void QueryPlugins(String path, InternalPluginFoundDelegate del)
        {
            ___log.Info("QueryPlugins calling");
            ComplexException.Dispatch(_loader, _mountManagerWraper.QueryPlugins(self, path, del));
            ___log.Info("QueryPlugins called");
        }
        /// <summary>
        /// Mounts an image through the named plugin, passing isPhysicalDrive as 1 or 0. The new
        /// disk id is written back into info when one is given, and a Plugin log record replaces
        /// any earlier record for that id.
        /// </summary>
        public void Mount(String imageName, String password, String pointName, String pluginName, bool isPhysicalDrive, Md5Calculator.ImageInfo info)
        {
            ___log.Info("Mount calling");
            int diskId = 0;
            ComplexException.Dispatch(_loader, _mountManagerWraper.MountPluginImage(self, imageName, password, pointName, pluginName, isPhysicalDrive ? 1 : 0, ref diskId));
            if (info != null)
                info.diskId = diskId;

            MountLogInfo logInfo = new MountLogInfo(diskId, imageName, pointName, ObjectType.Plugin);
            storagesLogMap[diskId] = logInfo;

            if (MountLog != null)
                MountLog(logInfo);

            ___log.Info("Mount called");
        }

        #endregion

        #region IRemoteMountManager
        /// <summary>
        /// Remote queries are only forwarded; without a remote source manager they throw, while
        /// HasSource answers false instead.
        /// </summary>
        public void QueryHost(HostFoundDelegate del)
        {
            ___log.Info("QueryHost calling");
            if (_remoteSourceManager == null)
            {
                throw new Exception("Not support");
            }
            _remoteSourceManager.QueryHost(del);
            ___log.Info("QueryHost called");
        }

        public void QueryPhysicalDrive(int id, FoundPhysicalDriveDelegate del)
        {
            ___log.Info("QueryPhysicalDrive calling");
            if (_remoteSourceManager == null)
            {
                throw new Exception("Not support");
            }
            _remoteSourceManager.QueryPhysicalDrive(id, del);
            ___log.Info("QueryPhysicalDrive called");
        }

        public void QueryLogicalDrive(int id, FoundLogicalDriveDelegate del)
        {
            ___log.Info("QueryLogicalDrive calling");
            if (_remoteSourceManager == null)
            {
                throw new Exception("Not support");
            }
            _remoteSourceManager.QueryLogicalDrive(id, del);
            ___log.Info("QueryLogicalDrive called");
        }

        public bool HasSource
        {
            get
            {
                if (_remoteSourceManager == null)
                {
                    return false;
                }
                return _remoteSourceManager.HasSource;
            }
        }

        public void CreateImage(int agentID, String ImageName, bool isPhysicalDrive, GetSessionIdDelegate sidcallback, out IImageGuard pImage)
        {
            ___log.Info("CreateImage calling");
            if (_remoteSourceManager == null)
            {
                throw new Exception("Not support");
            }
            _remoteSourceManager.CreateImage(agentID, ImageName, isPhysicalDrive, sidcallback, out pImage);
            ___log.Info("CreateImage called");
        }

        /// <summary>
        /// Disk id to the session-id callback supplied when that disk was mounted remotely; the
        /// unmount methods drop the entries.
        /// </summary>
        private Dictionary<int, GetSessionIdDelegate> m_remoteDisk = new Dictionary<int, GetSessionIdDelegate>();
        /// <summary>
        /// Creates a source image through the remote manager, mounts its native pointer, then
        /// records the session callback and a PhysicalVolume or LogicalVolume log record. Release
        /// runs right after a successful mount, and Delete runs in finally whenever an image object
        /// exists, including when the mount throws.
        /// </summary>
        public void MountRemote(int agentID, String ImageName, String PointName, bool isPhysicalDrive, GetSessionIdDelegate sidcallback)
        {
            ___log.Info("MountRomote calling");
            IImageGuard pImage = null;
            try
            {
                CreateImage(agentID, ImageName, isPhysicalDrive, sidcallback, out pImage);
                if (pImage == null || pImage.Ptr == IntPtr.Zero)
                    throw new Exception("Can't create source image");
                int diskId = 0;
                ComplexException.Dispatch(_loader, _mountManagerWraper.MountRemoteImage(self, pImage.Ptr, PointName, ref diskId));
                pImage.Release();
                // Removed first because Dictionary.Add throws on an existing key, so a reused disk
                // id takes the new callback.
                if (m_remoteDisk.ContainsKey(diskId))
                    m_remoteDisk.Remove(diskId);

                m_remoteDisk.Add(diskId, sidcallback);

                MountLogInfo info = new MountLogInfo(diskId, agentID, PointName, ImageName, isPhysicalDrive ? ObjectType.PhysicalVolume : ObjectType.LogicalVolume);
                storagesLogMap[diskId] = info;

                if (MountLog != null)
                    MountLog(info);
            }
            finally
            {
                if (pImage != null)
                    pImage.Delete();
            }
            ___log.Info("MountRemote called");
        }
        /// <summary>
        /// Forwarded to the remote manager; throws when none was supplied.
        /// </summary>
        public string PrepareDescription(string desc)
        {
            if (_remoteSourceManager == null)
            {
                throw new Exception("Not support");
            }
            return _remoteSourceManager.PrepareDescription(desc);
        }
        #endregion
        /// <summary>
        /// Public lock object for callers to synchronize on; no method in this class locks on it.
        /// </summary>
        public readonly object SyncObject = new object();
    }
}
