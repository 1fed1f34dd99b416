/*
 * Exposes the functions of a native mount library as typed delegates. Each delegate type describes
 * one cdecl export, and each property looks that export up by name through NativeDllLoader every
 * time it is read. Most calls take a native object pointer as self, which the constructor
 * delegates receive by ref. Results come back as IntPtr, with further outputs through ref
 * parameters and callbacks. The wrapper disposes the loader only when it created it from a DLL
 * name.
 */
using System;
using UtilsLib.Native;
using System.Runtime.InteropServices;

namespace mm.GUI
{
    public class MountManagerWraper : IDisposable
    {
        /// <summary>
        /// Null after Dispose. Any property read after that throws NullReferenceException.
        /// </summary>
        private NativeDllLoader _loader;
        /// <summary>
        /// True only when this instance created the loader, so a loader passed in by a caller is
        /// never disposed here.
        /// </summary>
        private readonly bool   _disposeLoader;

        /// <summary>
        /// The add, refresh and delete callbacks are handed to native code. The managed delegates
        /// must stay referenced for as long as native code may call them, or the garbage collector
        /// can reclaim them.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr CounstructorServiceDelegate(FoundMountedDriveDelegate addDel, InternalRefreshMountedDiskDelegate refreshDel,
            InternalDeleteMountedDiskDelegate deleteDel, ref IntPtr self);

        /// <summary>
        /// Same as the service constructor, plus a CanUseWritableModeDelegate callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr CounstructorLocalDelegate(FoundMountedDriveDelegate addDel, InternalRefreshMountedDiskDelegate refreshDel,
            InternalDeleteMountedDiskDelegate deleteDel, CanUseWritableModeDelegate canUseWritableModeDel, ref IntPtr self);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr DestructorDelegate(IntPtr self);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr RefreshLogicalDisksDelegate(IntPtr self);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr QueryMountedDelegate(IntPtr self, FoundMountedDriveDelegate del);

        /// <summary>
        /// Takes no self pointer, so it can be called before a native object is constructed.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr QuerySystemDiskDelegate(FoundSystemDiskDelegate del);

        /// <summary>
        /// Strings are marshalled as UTF-16 (LPWStr). UnmountImage and UnmountImageAnyway share
        /// this signature.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr UnmountImageDelegate(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string PointName, int diskId);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr UnmountImageAllDelegate(IntPtr self);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr CreateForensicStorageDelegate(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string imageName,
            [MarshalAs(UnmanagedType.LPWStr)] string password, long size, [MarshalAs(UnmanagedType.LPWStr)] string PointName, ref int diskId);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr GetLogSizeForensicStorageDelegate(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string mountPoint, ref long logSize);

        /// <summary>
        /// CanProvideForensicStorageLog and CheckVersion share this signature. A ref bool is
        /// marshalled as a 4-byte Win32 BOOL by default.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr CanProvideForensicStorageLogDelegatre(IntPtr self, int mountPoint, ref bool canProvide);

        /// <summary>
        /// Takes an offset and a byte count, and gets a pointer and a count back by ref.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr ReadLogForensicStorageDelegate(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string mountPoint,
            ref IntPtr logMessage, long offset, int bytesToRead, ref int bytesRead);

        /// <summary>
        /// Unlike the other exports, it returns int and takes a window handle instead of self.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int FormatDriveAsNTFSDelegate(IntPtr hwnd, int drive, int fmtID, int options);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr QueryPluginsDelegate(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string RootFolder, InternalPluginFoundDelegate del);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr MountPluginImageDelegate(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string ImageName,
            [MarshalAs(UnmanagedType.LPWStr)] string password, [MarshalAs(UnmanagedType.LPWStr)] string PointName,
            [MarshalAs(UnmanagedType.LPWStr)] string PluginName, int type, ref int diskId);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr MountRemoteImageDelegate(IntPtr self, IntPtr image,
            [MarshalAs(UnmanagedType.LPWStr)] string PointName, ref int diskId);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr MountDriverIsPresentDelegate(IntPtr self, ref bool result);

        /// <summary>
        /// Takes no self. The result comes back as a pointer and a size by ref, and progress is
        /// reported through OnProcessDelegate.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr CalculateMd5Delegate([MarshalAs(UnmanagedType.LPWStr)] string imageName, ref IntPtr pData, ref int pSize, OnProcessDelegate del);

        /// <summary>
        /// InitializeMount and DeInitializeMount both use this parameterless signature.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr InitializeMountDelegate();

        /// <summary>
        /// Progress callback passed to native code; Md5Calculator routes it into its progress form.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void OnProcessDelegate(int progress);

        #region Members

        /// <summary>
        /// Export names looked up in the native library; each must match an exported symbol
        /// exactly.
        /// </summary>
        const string _CONSTRUCTOR_SERVICE_MOUNTER           = "ctor_MountManagerService";
        const string _CONSTRUCTOR_LOCAL_MOUNTER             = "ctor_MountManagerLocal";
        const string _DESTRUCTOR                            = "dtor_MountManager";
        const string _QUERY_MOUNTED_DISK                    = "p2x_QueryMountedDisks";
        const string _QUERY_SYSTEM_DISK                     = "p2x_QuerySystemDisk";
        const string _UNMOUNT_IMAGE                         = "p2x_UnmountImage";
        const string _UNMOUNT_IMAGE_ANYWAY                  = "p2x_UnmountImageAnyway";
        const string _UNMOUNT_ALL_IMAGES                    = "p2x_UnmountAllImages";
        const string _UNMOUNT_ALL_IMAGES_ANYWAY             = "p2x_UnmountAllImagesAnyway";
        const string _CREATE_STORAGE                        = "p2x_CreateStorage";
        const string _GET_DRIVE_LOG_SIZE                    = "p2x_GetDriveLogSize";
        const string _CAN_PROVIDE_LOG                       = "p2x_CanProvideLog";
        const string _CHECK_VERSION                         = "p2x_CheckVersion";
        const string _READ_DRIVE_LOG                        = "p2x_ReadDriveLog";
        const string _FORMAT_DRIVE_AS_NTFS                  = "FormatDriveAsNTFS";
        const string _SEARCH_PLUGINS                        = "p2x_SearchPlugins";
        const string _MOUNT_PLUGIN_IMAGE                    = "p2x_MountPluginImage";
        const string _MOUNT_REMOTE_IMAGE                    = "p2x_MountRemoteImage";
        const string _MOUNT_DRIVER_PRESENT_                 = "p2x_MountDriverIsPresent";
        const string _CALCULATE_MD5                         = "p2x_CalculateImageMD5";
        const string _REFRESH_LOGICAL_DISKS                 = "p2x_RefreshLogicalDisks";
        const string _INITIALIZE_MOUNT                      = "p2x_InitializeMount";
        const string _DEINITIALIZE_MOUNT                    = "p2x_DeinitializeMount";

        #endregion

        #region Properties

        /// <summary>
        /// Every read calls GetDelegate again, so a caller that invokes an export repeatedly can
        /// keep the returned delegate.
        /// </summary>
        public InitializeMountDelegate InitializeMount          { get { return _loader.GetDelegate<InitializeMountDelegate>          (_INITIALIZE_MOUNT); } }
        /// <summary>
        /// Reuses InitializeMountDelegate because the deinitialize export has the same signature.
        /// </summary>
        public InitializeMountDelegate DeInitializeMount        { get { return _loader.GetDelegate<InitializeMountDelegate>          (_DEINITIALIZE_MOUNT); } }
        public RefreshLogicalDisksDelegate RefreshLogicalDisks  { get { return _loader.GetDelegate<RefreshLogicalDisksDelegate>   (_REFRESH_LOGICAL_DISKS); } }
        public CalculateMd5Delegate CalculateMd5                { get { return _loader.GetDelegate<CalculateMd5Delegate>            (_CALCULATE_MD5); } }
        public MountDriverIsPresentDelegate MountDriverIsPresent{ get { return _loader.GetDelegate<MountDriverIsPresentDelegate>    (_MOUNT_DRIVER_PRESENT_); } }

        public CounstructorLocalDelegate CounstructorLocal      { get { return _loader.GetDelegate<CounstructorLocalDelegate>       (_CONSTRUCTOR_LOCAL_MOUNTER); } }
        public CounstructorServiceDelegate CounstructorService  { get { return _loader.GetDelegate<CounstructorServiceDelegate>     (_CONSTRUCTOR_SERVICE_MOUNTER); } }
        public DestructorDelegate Destructor                    { get { return _loader.GetDelegate<DestructorDelegate>              (_DESTRUCTOR); } }
        public QueryMountedDelegate QueryMountedDisks           { get { return _loader.GetDelegate<QueryMountedDelegate>            (_QUERY_MOUNTED_DISK); } }
        public QuerySystemDiskDelegate QuerySystemDisk          { get { return _loader.GetDelegate<QuerySystemDiskDelegate>         (_QUERY_SYSTEM_DISK); } }
        public UnmountImageDelegate UnmountImage                { get { return _loader.GetDelegate<UnmountImageDelegate>            (_UNMOUNT_IMAGE); } }
        /// <summary>
        /// The Anyway variants reuse the delegate types of the plain unmount calls.
        /// </summary>
        public UnmountImageDelegate UnmountImageAnyway          { get { return _loader.GetDelegate<UnmountImageDelegate>            (_UNMOUNT_IMAGE_ANYWAY); } }
        public UnmountImageAllDelegate UnmountImageAll          { get { return _loader.GetDelegate<UnmountImageAllDelegate>         (_UNMOUNT_ALL_IMAGES); } }
        public UnmountImageAllDelegate UnmountImageAllAnyway    { get { return _loader.GetDelegate<UnmountImageAllDelegate>         (_UNMOUNT_ALL_IMAGES_ANYWAY); } }
        public CreateForensicStorageDelegate CreateForensicStorage  { get { return _loader.GetDelegate<CreateForensicStorageDelegate>(_CREATE_STORAGE); } }
        public GetLogSizeForensicStorageDelegate GetLogSizeForensicStorage { get { return _loader.GetDelegate<GetLogSizeForensicStorageDelegate>(_GET_DRIVE_LOG_SIZE); } }
        public CanProvideForensicStorageLogDelegatre CanProvideForensicStorageLog { get { return _loader.GetDelegate<CanProvideForensicStorageLogDelegatre>(_CAN_PROVIDE_LOG); } }
        /// <summary>
        /// CheckVersion is typed with the CanProvideForensicStorageLog signature.
        /// </summary>
        public CanProvideForensicStorageLogDelegatre CheckVersion { get { return _loader.GetDelegate<CanProvideForensicStorageLogDelegatre>(_CHECK_VERSION); } }
        public ReadLogForensicStorageDelegate ReadLogForensicStorage { get { return _loader.GetDelegate<ReadLogForensicStorageDelegate>(_READ_DRIVE_LOG); } }
        public FormatDriveAsNTFSDelegate FormatDriveAsNTFS { get { return _loader.GetDelegate<FormatDriveAsNTFSDelegate>(_FORMAT_DRIVE_AS_NTFS); } }
        public QueryPluginsDelegate QueryPlugins { get { return _loader.GetDelegate<QueryPluginsDelegate>(_SEARCH_PLUGINS); } }
        public MountPluginImageDelegate MountPluginImage { get { return _loader.GetDelegate<MountPluginImageDelegate>(_MOUNT_PLUGIN_IMAGE); } }
        public MountRemoteImageDelegate MountRemoteImage { get { return _loader.GetDelegate<MountRemoteImageDelegate>(_MOUNT_REMOTE_IMAGE); } }
        #endregion

        #region Constructon and Destruction
        /// <summary>
        /// Creates a loader for the named DLL, which this instance owns.
        /// </summary>
        public MountManagerWraper(string dllName)
        {
            _loader        = new NativeDllLoader(dllName);
            _disposeLoader = true;
        }

        /// <summary>
        /// Uses a loader supplied by the caller without taking ownership of it.
        /// </summary>
        public MountManagerWraper(NativeDllLoader loader)
        {
            _loader        = loader;
            _disposeLoader = false;
        }

        /// <summary>
        /// After the first call, _loader is null, so later calls skip the loader. SuppressFinalize
        /// keeps the finalizer from running once Dispose has been called.
        /// </summary>
        public void Dispose()
        {
            if (_loader != null)
            {
                if (_disposeLoader)
                    _loader.Dispose();

                _loader = null;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when Dispose was never called, and then disposes an owned loader on the
        /// finalizer thread.
        /// </summary>
        ~MountManagerWraper()
        {
            Dispose();
        }
        #endregion
    }
}
