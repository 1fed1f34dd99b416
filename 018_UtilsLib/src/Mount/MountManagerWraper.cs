/*
 * Binds the exports of a native mount library to typed managed delegates. The constructor opens
 * the library by name, and each property asks the loader for its export by the name in one of the
 * constants and returns it as a callable delegate. Most signatures return an IntPtr error handle
 * that MountManager hands to ComplexException.Dispatch, with zero meaning success, and most take
 * as their first argument the native manager handle that the constructor export produces. String
 * parameters go to native code as UTF-16 through LPWStr.
 */
using System;
using System.Runtime.InteropServices;
using dorlafen.Interfaces.Mount;
using UtilsLib.Native;

namespace UtilsLib.Mount
{
    public class MountManagerWraper
    {
        /// <summary>
        /// Export names passed to the loader; each must match a name the native library exports
        /// exactly.
        /// </summary>
        const string _CONSTRUCTOR = "ctor_MountManagerLocal";
        const string _DESTRUCTOR = "dtor_MountManager";

        const string _QUERY_MOUNTED_DISK = "p2x_QueryMountedDisks";
        const string _QUERY_SYSTEM_DISK = "p2x_QuerySystemDisk";

        const string _UNMOUNT_IMAGE = "p2x_UnmountImage";
        const string _UNMOUNT_IMAGE_ANYWAY = "p2x_UnmountImageAnyway";
        const string _UNMOUNT_ALL_IMAGES = "p2x_UnmountAllImages";
        const string _UNMOUNT_ALL_IMAGES_ANYWAY = "p2x_UnmountAllImagesAnyway";

        const string _CREATE_STORAGE = "p2x_CreateStorage";
        const string _GET_DRIVE_LOG_SIZE = "p2x_GetDriveLogSize";
        const string _CAN_PROVIDE_LOG = "p2x_CanProvideLog";
        const string _READ_DRIVE_LOG = "p2x_ReadDriveLog";

        const string _FORMAT_DRIVE_AS_NTFS = "FormatDriveAsNTFS";

        const string _SEARCH_PLUGINS = "p2x_SearchPlugins";
        const string _MOUNT_PLUGIN_IMAGE = "p2x_MountPluginImage";

        const string _MOUNT_REMOTE_IMAGE = "p2x_MountRemoteImage";

        //  Pointer to C++ constructor
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate IntPtr CounstructorDelegate(
            FoundMountedDriveDelegate addDel,
            InternalRefreshMountedDiskDelegate refreshDel,
            InternalDeleteMountedDiskDelegate deleteDel, 
            ref IntPtr self);
        /// <summary>
        /// Native constructor: receives the three callbacks that MountManager keeps in fields,
        /// writes the new instance into self and returns an error handle.
        /// </summary>
        public CounstructorDelegate Counstructor
        {
            get
            {
                // Each getter calls GetDelegate again with the export name, and the caller invokes
                // the result directly, as MountManager does.
                return _loader.GetDelegate<CounstructorDelegate>(_CONSTRUCTOR);
            }
        }

        /// <summary>
        /// Cdecl must match how the native exports were built; on 32-bit calls a mismatch corrupts
        /// the stack.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate IntPtr DestructorDelegate(IntPtr self);
        /// <summary>
        /// Destroys the instance held in self; MountManager calls it from Dispose.
        /// </summary>
        public DestructorDelegate Destructor
        {
            get
            {
                return _loader.GetDelegate<DestructorDelegate>(_DESTRUCTOR);
            }
        }

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate IntPtr QueryMountedDelegate(IntPtr self, FoundMountedDriveDelegate del);
        /// <summary>
        /// Takes the instance and a callback of the same type as the add-disk callback given to the
        /// constructor.
        /// </summary>
        public QueryMountedDelegate QueryMountedDisks
        {
            get
            {
                return _loader.GetDelegate<QueryMountedDelegate>(_QUERY_MOUNTED_DISK);
            }
        }

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate IntPtr QuerySystemDiskDelegate(FoundSystemDiskDelegate del);
        /// <summary>
        /// Takes only a callback, so it runs without a manager instance.
        /// </summary>
        public QuerySystemDiskDelegate QuerySystemDisk
        {
            get
            {
                return _loader.GetDelegate<QuerySystemDiskDelegate>(_QUERY_SYSTEM_DISK);
            }
        }

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate IntPtr UnmountImageDelegate(IntPtr self, int diskId);
        public UnmountImageDelegate UnmountImage
        {
            get
            {
                return _loader.GetDelegate<UnmountImageDelegate>(_UNMOUNT_IMAGE);
            }
        }

        /// <summary>
        /// Reuses UnmountImageDelegate because the signature is the same; only the export name
        /// differs.
        /// </summary>
        public UnmountImageDelegate UnmountImageAnyway
        {
            get
            {
                return _loader.GetDelegate<UnmountImageDelegate>(_UNMOUNT_IMAGE_ANYWAY);
            }
        }

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate IntPtr UnmountImageAllDelegate(IntPtr self);
        public UnmountImageAllDelegate UnmountImageAll
        {
            get
            {
                return _loader.GetDelegate<UnmountImageAllDelegate>(_UNMOUNT_ALL_IMAGES);
            }
        }

        /// <summary>
        /// One delegate type serves both unmount-all exports.
        /// </summary>
        public UnmountImageAllDelegate UnmountImageAllAnyway
        {
            get
            {
                return _loader.GetDelegate<UnmountImageAllDelegate>(_UNMOUNT_ALL_IMAGES_ANYWAY);
            }
        }

        /// <summary>
        /// Parameters come in the order path, password, size, mount point, unlike
        /// MountManager.Create, which takes the mount point before the password; diskId receives
        /// the new disk's id.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate IntPtr CreateForensicStorageDelegate(
            IntPtr self,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string imageName,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string password,
            long size,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string PointName,
            ref int diskId);
        public CreateForensicStorageDelegate CreateForensicStorage
        {
            get
            {
                return _loader.GetDelegate<CreateForensicStorageDelegate>(_CREATE_STORAGE);
            }
        }

        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate IntPtr GetLogSizeForensicStorageDelegate(
            IntPtr self,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string mountPoint,
            ref long logSize);
        public GetLogSizeForensicStorageDelegate GetLogSizeForensicStorage
        {
            get
            {
                return _loader.GetDelegate<GetLogSizeForensicStorageDelegate>(_GET_DRIVE_LOG_SIZE);
            }
        }

        /// <summary>
        /// MountManager passes a disk id as the int parameter; the ref bool is marshaled with the
        /// default 4-byte Win32 BOOL layout.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr CanProvideForensicStorageLogDelegatre(
            IntPtr self,
            int mountPoint,
            ref bool canProvide);
        public CanProvideForensicStorageLogDelegatre CanProvideForensicStorageLog
        {
            get
            {
                return _loader.GetDelegate<CanProvideForensicStorageLogDelegatre>(_CAN_PROVIDE_LOG);
            }
        }

        /// <summary>
        /// logMessage receives a buffer allocated by native code, which MountManager reads as
        /// UTF-16 and frees with FreeCoTaskMem; offset and bytesToRead come from ReadLog's position
        /// and size.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr ReadLogForensicStorageDelegate(
            IntPtr self,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string mountPoint,
            ref IntPtr logMessage,
            long offset,
            int bytesToRead,
            ref int bytesRead);
        public ReadLogForensicStorageDelegate ReadLogForensicStorage
        {
            get
            {
                return _loader.GetDelegate<ReadLogForensicStorageDelegate>(_READ_DRIVE_LOG);
            }
        }

        /// <summary>
        /// Declared without UnmanagedFunctionPointer, so the platform's default calling convention
        /// applies, and it returns an int rather than an error handle.
        /// </summary>
        public delegate int FormatDriveAsNTFSDelegate(IntPtr hwnd, int drive, int fmtID, int options);
        public FormatDriveAsNTFSDelegate FormatDriveAsNTFS
        {
            get
            {
                return _loader.GetDelegate<FormatDriveAsNTFSDelegate>(_FORMAT_DRIVE_AS_NTFS);
            }
        }

        /// <summary>
        /// Takes a folder path and a callback but no instance handle.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate IntPtr QueryPluginsDelegate(
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string RootFolder,
            InternalPluginFoundDelegate del);
        public QueryPluginsDelegate QueryPlugins
        {
            get
            {
                return _loader.GetDelegate<QueryPluginsDelegate>(_SEARCH_PLUGINS);
            }
        }

        /// <summary>
        /// type carries MountManager's physical-drive flag as 1 or 0, and diskId receives the
        /// mounted disk's id.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate IntPtr MountPluginImageDelegate(
            IntPtr self,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string ImageName,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string password,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string PointName,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string PluginName,
            int type,
            ref int diskId);
        public MountPluginImageDelegate MountPluginImage
        {
            get
            {
                return _loader.GetDelegate<MountPluginImageDelegate>(_MOUNT_PLUGIN_IMAGE);
            }
        }

        /// <summary>
        /// Like MountPluginImage, but it takes an agent id and a session-id callback instead of a
        /// password and a plugin name.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate IntPtr MountRemoteImageDelegate(
            IntPtr self,
            int agentID,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string ImageName,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string PointName,
            int type,
            GetSessionIdDelegate sidcallback,
            ref int diskId
            );
        public MountRemoteImageDelegate MountRemoteImage
        {
            get
            {
                return _loader.GetDelegate<MountRemoteImageDelegate>(_MOUNT_REMOTE_IMAGE);
            }
        }

        /// <summary>
        /// Loader opened by this wrapper's constructor and used by every property getter; it is
        /// separate from MountManager's own loader.
        /// </summary>
        private NativeDllLoader _loader;

        /// <summary>
        /// dllName is the same library name that MountManager loads with its own loader.
        /// </summary>
        public MountManagerWraper(string dllName)
        {
            _loader = new NativeDllLoader(dllName);
        }
    }   //  class MountManagerWraper 
}   //  namespace  
