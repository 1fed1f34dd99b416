using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using P2CModel.Nodes.Storage;
using P2CModel.PluginContexts;
using UtilsLib.Native;

namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// What the agent knows about its machine and its plugins: the installed plugins and their
    /// file filters, the drives, the skip lists, and the audit log and data triage objects it
    /// creates. Wraps a native processor pointer that this class never frees; drives and volumes
    /// are read from the machine the program runs on.
    /// </summary>
    public class AgentInfoProcessor
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void PluginInfoCallback(IntPtr name, IntPtr description, IntPtr fileVersion, long heapHandle, long commitedSize, [MarshalAs(UnmanagedType.I1)] bool enabled);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void FileFilterCallback(IntPtr pluginId, IntPtr filter);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void PhysicalDriveCallback(IntPtr name, IntPtr info);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void DriveGeometryCallback(IntPtr friendlyName, IntPtr vendorSerial, IntPtr busType, [MarshalAs(UnmanagedType.I1)] bool readOnly, IntPtr mediaType, [MarshalAs(UnmanagedType.I1)] bool bootDisk, long cylinders, long tracksPerCylinder, long sectorsPerTrack, long bytesPerSector, long totalSize);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void PartitionCallback(IntPtr name, IntPtr letter, [MarshalAs(UnmanagedType.I1)] bool hidden, [MarshalAs(UnmanagedType.I1)] bool active, IntPtr fileSystem, IntPtr type, long startSector, long size);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void SkipListCallback(IntPtr hashId, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] IntPtr[] failed, int failedLength);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetPluginsInfo_AgentInfoProcessor(IntPtr self, PluginInfoCallback callback);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetFileFilters_AgentInfoProcessor(IntPtr self, FileFilterCallback callback);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetPhysicalDrives_AgentInfoProcessor(IntPtr self, PhysicalDriveCallback callback);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetDriveInfo_AgentInfoProcessor(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string source, DriveGeometryCallback driveCallback, PartitionCallback partitionCallback);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr SetLogOptions_AgentInfoProcessor(IntPtr self, int options);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetEventLogData_AgentInfoProcessor(IntPtr self, byte[] source, int sourceSize, AllocHandler allocator);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetSkipList_AgentInfoProcessor(IntPtr self, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] hashIds, int count, SkipListCallback callback);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CreateAuditLog_AgentInfoProcessor(IntPtr self, IntPtr storage, ref IntPtr auditLog);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CreateAdvancedSaManager_AgentInfoProcessor(IntPtr self, IntPtr userContext, [MarshalAs(UnmanagedType.LPWStr)] string source, int mountType, int advancedSaType, ref IntPtr manager);

        private readonly IntPtr self;

        internal AgentInfoProcessor(IntPtr self)
        {
            this.self = self;
        }

        public List<PluginInfo> GetPluginsInfo()
        {
            List<PluginInfo> plugins = new List<PluginInfo>();
            PluginInfoCallback callback = (name, description, fileVersion, heapHandle, commitedSize, enabled) =>
                plugins.Add(new PluginInfo(Marshal.PtrToStringUni(name), Marshal.PtrToStringUni(description), Marshal.PtrToStringUni(fileVersion), heapHandle, commitedSize, enabled));
            BaseNativeException.Dispatch(GetPluginsInfo_AgentInfoProcessor(self, callback));
            GC.KeepAlive(callback);
            return plugins;
        }

        public List<PluginFileFilter> GetFileFilters()
        {
            List<PluginFileFilter> filters = new List<PluginFileFilter>();
            FileFilterCallback callback = (pluginId, filter) =>
                filters.Add(new PluginFileFilter(Marshal.PtrToStringUni(pluginId), Marshal.PtrToStringUni(filter)));
            BaseNativeException.Dispatch(GetFileFilters_AgentInfoProcessor(self, callback));
            GC.KeepAlive(callback);
            return filters;
        }

        /// <summary>
        /// The logical drives of this machine, and the physical drives the agent can open.
        /// </summary>
        public void GetAgentInfo(out List<LogicalDriveInfo> logicalDrives, out List<PhysicalDriveInfo> physicalDrives)
        {
            logicalDrives = new List<LogicalDriveInfo>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
                logicalDrives.Add(new LogicalDriveInfo(drive));

            List<PhysicalDriveInfo> physical = new List<PhysicalDriveInfo>();
            PhysicalDriveCallback callback = (name, info) =>
                physical.Add(new PhysicalDriveInfo { Name = Marshal.PtrToStringUni(name), Info = Marshal.PtrToStringUni(info) });
            BaseNativeException.Dispatch(GetPhysicalDrives_AgentInfoProcessor(self, callback));
            GC.KeepAlive(callback);
            physicalDrives = physical;
        }

        public void GetDriveInfo(string source, out ExtendedPhysicalDriveInfo drive)
        {
            ExtendedPhysicalDriveInfo info = new ExtendedPhysicalDriveInfo { Name = source };
            DriveGeometryCallback driveCallback = (friendlyName, vendorSerial, busType, readOnly, mediaType, bootDisk, cylinders, tracksPerCylinder, sectorsPerTrack, bytesPerSector, totalSize) =>
            {
                info.FriendlyName = Marshal.PtrToStringUni(friendlyName);
                info.VendorSerial = Marshal.PtrToStringUni(vendorSerial);
                info.BussType = Marshal.PtrToStringUni(busType);
                info.ReadOnly = readOnly;
                info.MediaType = Marshal.PtrToStringUni(mediaType);
                info.BootDisk = bootDisk;
                info.Cylinder = cylinders;
                info.TracksPerCylinder = tracksPerCylinder;
                info.SectorsPerTrack = sectorsPerTrack;
                info.BytesPerSector = bytesPerSector;
                info.TotalSize = totalSize;
            };
            PartitionCallback partitionCallback = (name, letter, hidden, active, fileSystem, type, startSector, size) =>
                info.PartitionsDescription.Add(new ExtendedPartitionInfo
                {
                    Name = Marshal.PtrToStringUni(name), Letter = Marshal.PtrToStringUni(letter), Hidden = hidden, ActivePartition = active,
                    FileSystem = Marshal.PtrToStringUni(fileSystem), Type = Marshal.PtrToStringUni(type), StartSector = startSector, Size = size
                });
            BaseNativeException.Dispatch(GetDriveInfo_AgentInfoProcessor(self, source, driveCallback, partitionCallback));
            GC.KeepAlive(driveCallback);
            GC.KeepAlive(partitionCallback);
            drive = info;
        }

        /// <summary>
        /// The volume mounted at the source path (a device path such as \\.\C: or a folder).
        /// </summary>
        public void GetVolumeInfo(string source, out VolumeInfo volume)
        {
            string path = source.StartsWith(@"\\.\") ? source.Substring(4) : source;
            volume = new VolumeInfo(new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))));
        }

        public void SetLogOptions(int options)
        {
            BaseNativeException.Dispatch(SetLogOptions_AgentInfoProcessor(self, options));
        }

        /// <summary>
        /// Parses an event log file's bytes into the record data the image context keeps.
        /// </summary>
        public byte[] GetEventLogData(byte[] source)
        {
            using (Allocator<byte> allocator = new Allocator<byte>())
            {
                BaseNativeException.Dispatch(GetEventLogData_AgentInfoProcessor(self, source, source.Length, allocator.AllocMethod));
                return allocator.AllocArray;
            }
        }

        /// <summary>
        /// Adds, for each evidence hash id, the items the engine skipped in it.
        /// </summary>
        public void GetSkipList(List<string> hashIds, Dictionary<string, List<SkipItemInfo>> skipList)
        {
            SkipListCallback callback = (hashId, failed, failedLength) =>
                skipList[Marshal.PtrToStringUni(hashId)] = SkipItemInfo.ReadFromArray(failed, failedLength);
            BaseNativeException.Dispatch(GetSkipList_AgentInfoProcessor(self, hashIds.ToArray(), hashIds.Count, callback));
            GC.KeepAlive(callback);
        }

        public IAuditLog CreateAuditLog(StorageWrapper storage)
        {
            IntPtr auditLog = IntPtr.Zero;
            using (GCHandleGuard guard = new GCHandleGuard(VariantDescriptorInfo.Create(storage)))
                BaseNativeException.Dispatch(CreateAuditLog_AgentInfoProcessor(self, guard.Ptr, ref auditLog));
            return new AuditLog(auditLog);
        }

        public IAdvancedSaManager CreateAdvancedSaManager(UserContext userContext, string source, MountSourceType mountType, AdvancedSaType advancedSaType)
        {
            IntPtr manager = IntPtr.Zero;
            BaseNativeException.Dispatch(CreateAdvancedSaManager_AgentInfoProcessor(self, userContext.Self, source, (int)mountType, (int)advancedSaType, ref manager));
            return new WindowsAdvancedSaManager(manager, "P2CNative", source, mountType);
        }
    }
}
