/*
 * Declares the callback delegates and manager interfaces through which the GUI queries hosts,
 * drives, plugins and mounted disks, and mounts or unmounts images. The query methods return void
 * and hand their results to a delegate the caller passes in. Several delegates mark their string
 * parameters MarshalAs LPWStr, so native code that calls them passes UTF-16 strings.
 * IRemoteMountManager joins the mount operations and the remote-source operations into one
 * interface.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using mm.GUI;

namespace mm.GUI
{
    public delegate void FoundLogicalDriveDelegate(string name, string desc);

    /// <summary>
    /// Carries a host id and a session callback. CreateImage and MountRemote accept the same
    /// callback type as their sidcallback parameter.
    /// </summary>
    public delegate void HostFoundDelegate(string name, int id, GetSessionIdDelegate sessionCallback);

    public delegate void FoundPhysicalDriveDelegate(string name, string desc);

    public delegate IntPtr GetSessionIdDelegate();

    public delegate void InternalPluginFoundDelegate(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string name,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string desc);

    /// <summary>
    /// The mountPoint and diskId reported here match the pair of parameters that Unmount and
    /// UnmountAnyway take.
    /// </summary>
    public delegate void FoundMountedDriveDelegate(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string mountPoint,
        int diskId, DiskType diskType, SourceType sourceType,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string relatedPhysical,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string desc, long totalBytes, long freeBytes,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string pluginInfo);

    public delegate void FoundSystemDiskDelegate(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string mountPoint,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string relatedPhysical,
        SourceType type, long totalBytes, long freeBytes);

    /// <summary>
    /// The delete notification carries only the mount point, so that is the only key a listener
    /// gets for finding the disk it refers to.
    /// </summary>
    public delegate void InternalDeleteMountedDiskDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string mountpoint);  
    /// <summary>
    /// Refresh carries no arguments, so a listener is not told which disk changed.
    /// </summary>
    public delegate void InternalRefreshMountedDiskDelegate();

    public interface IRemoteSourceManager
    {
        /// <summary>
        /// The image is returned through the out parameter; the caller ends it with Release or
        /// Delete.
        /// </summary>
        void CreateImage(int agentID, string ImageName, bool isPhysicalDrive, GetSessionIdDelegate sidcallback, out IImageGuard pImage);
        void QueryHost(HostFoundDelegate del);
        void QueryPhysicalDrive(int id, FoundPhysicalDriveDelegate del);
        void QueryLogicalDrive(int id, FoundLogicalDriveDelegate del);
        bool HasSource { get; }
        /// <summary>
        /// EventHandler carries no value, so handlers must read HasSource again to learn its new
        /// state.
        /// </summary>
        event EventHandler HasSourceChanged;
        string PrepareDescription(string desc);
    }

    public interface IImageGuard
    {
        IntPtr Ptr { get; }
        void Release();
        void Delete();
    }

    public interface IListMountPointsProvider
    {
        /// <summary>
        /// The Hashtable is untyped, so callers cast its keys and values to whatever types the
        /// implementer stores.
        /// </summary>
        Hashtable ListMountPoints { get; }
    }

    public interface IMountManager
    {
        /// <summary>
        /// AddDisk uses the same delegate type as the callback for QueryMountedDisk, so one handler
        /// can serve both an initial query and later additions.
        /// </summary>
        event FoundMountedDriveDelegate AddDisk;
        event InternalRefreshMountedDiskDelegate RefreshDisk;
        event InternalDeleteMountedDiskDelegate DeleteDisk;

        void QueryMountedDisk(FoundMountedDriveDelegate del);
        void QuerySystemDisk(FoundSystemDiskDelegate del);
        void Unmount(string pointName,int diskId);
        void UnmountAnyway(string pointName, int diskId);
        void UnmountAll();
        void UnmountAlAnyway();
        void QueryPlugins(string path, InternalPluginFoundDelegate del);
        void Mount(string imageName, string password, string pointName, string pluginName, bool isPhysicalDrive, Md5Calculator.ImageInfo info);
        
        /// <summary>
        /// The registration level reported by the implementation: None, Demo or Full.
        /// </summary>
        RegisterType RegisterType { get; }
        bool MountDriverIsPresent { get; }
    }

    public interface IForensicStorageManager : IMountManager
	{
        void Create(IWin32Window handle,string path, string mountPoint, string password, long size);
        long LogSize(string mountPoint);
        /// <summary>
        /// LogSize returns a long, but ReadLog reads an int-sized chunk at a long position. Reading
        /// a large log therefore means repeated calls with an advancing position.
        /// </summary>
        string ReadLog(string mountPoint, long position, int size);       
    }

    public interface IRemoteMountManager : IMountManager, IRemoteSourceManager
    {
        /// <summary>
        /// Takes the same agent id, image name, drive flag and session callback as CreateImage, and
        /// adds a mount point name.
        /// </summary>
        void MountRemote(int agentID, string ImageName, string PointName, bool isPhysicalDrive, GetSessionIdDelegate sidcallback);
    }

}
