/*
 * Wraps a native stream-detectors manager handle and reads its replies as binary buffers. The
 * constructor pulls the plugin map once and indexes it by type and by plugin name, which TryGet
 * and LoadedPlugins then serve. DetectStream and DetectEncoding pass a RandomStreamWrapper's
 * handle to the native side and decode what comes back, and each native call's returned pointer
 * goes through BaseNativeException.Dispatch.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UtilsLib.Native;
using System.IO;
using UtilsLib.Utills;
using P2CTypes;
using ViewersLib.Generic.Utils;

namespace P2CModel.NativeWrappers
{
    public class StreamDetectorManager
    {
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr DetectStream_IStreamDetectorsManager(IntPtr detectorsManager, IntPtr stream, AllocHandler allocHandler);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr DetectEncoding_IStreamDetectorsManager(IntPtr detectorsManager, IntPtr stream, StringReceiverHandler stringReceiverCallback);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr GetPluginMapData_IStreamDetectorsManager(IntPtr detectorsManager, AllocHandler allocHandler);

        private IntPtr self = IntPtr.Zero;

        public class MountPluginInfo
        {
            public int Type;
            public string PluginName;
            public int MountLevel;
            public bool DualMount;
        }

        /// <summary>
        /// Keyed by detected type; when the map repeats a type, the first entry is kept.
        /// </summary>
        private Dictionary<int, MountPluginInfo> typeMap = new Dictionary<int, MountPluginInfo>();
        /// <summary>
        /// Holds plugin names in first-seen order, each listed once even if it serves several
        /// types.
        /// </summary>
        private List<string> loadedPlugins = new List<string>();

        public StreamDetectorManager(IntPtr self)
        {
            this.self = self;

            // The map buffer is an Int32 count followed by, for each entry, an Int32 type, a wide
            // string name, an Int32 mount level and a one-byte bool.
            byte[] mountPluginMapArr = GetPluginMapData();
            using (MemoryStream ms = new MemoryStream(mountPluginMapArr))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    int count = br.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        MountPluginInfo info = new MountPluginInfo();
                        info.Type = br.ReadInt32();
                        info.PluginName = ParseHelper.ReadWString(br);
                        info.MountLevel = br.ReadInt32();
                        info.DualMount = br.ReadBoolean();

                        // For example, entries (5, A), (5, B), (7, A) give typeMap {5: the (5, A)
                        // entry, 7: the (7, A) entry} and loadedPlugins [A].
                        if (!typeMap.ContainsKey(info.Type))
                            typeMap.Add(info.Type, info);
                        if (!loadedPlugins.Contains(info.PluginName))
                            loadedPlugins.Add(info.PluginName);
                    }
                }
            }
        }

    /// <summary>
    /// This convenience overload collects types only; passing null categories makes the reader stop
    /// after the type list.
    /// </summary>
    public int[] DetectStream(RandomStreamWrapper stream)
    {
        List<int> streamTypes = new List<int>();
        DetectStream(stream, streamTypes, null);
        return streamTypes.ToArray();
    }

        public void DetectStream(RandomStreamWrapper stream, List<int> types, List<DetectCategoryType> categories)
        {
            // The array is read after the using block ends, so the allocator is declared outside
            // it.
            Allocator<byte> allocator = null;
            using (allocator = new Allocator<byte>())
            {
                BaseNativeException.Dispatch(DetectStream_IStreamDetectorsManager(self, stream.Self, allocator.AllocMethod));
            }
            // A null or empty reply leaves types and categories unchanged, so the overload above
            // returns an empty array.
            if (allocator.AllocArray != null && allocator.AllocArray.Length > 0)
            {
                using (MemoryStream ms = new MemoryStream(allocator.AllocArray))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        // The reply is an Int32 count of Int32 types, then an Int32 count of
                        // one-byte category values. For example, count 2 with types 3 and 9, then
                        // count 1 with byte 4, adds 3 and 9 to types and (DetectCategoryType)4 to
                        // categories.
                        int count = br.ReadInt32();
                        for (int i = 0; i < count; i++)
                        {
                            types.Add(br.ReadInt32());
                        }
                        if (categories != null)
                        {
                            count = br.ReadInt32();
                            for (int i = 0; i < count; i++)
                            {
                                categories.Add((DetectCategoryType)br.ReadByte());
                            }
                        }
                        
                    }
                }
            }
        }

        public string DetectEncoding(RandomStreamWrapper stream)
        {
            UniStringReceiver uniStringReceiver = new UniStringReceiver();
            // The native side hands the encoding name back through the receiver's callback, which
            // is read once the call returns.
            BaseNativeException.Dispatch(DetectEncoding_IStreamDetectorsManager(self, stream.Self, uniStringReceiver.ReceiveHandler));
            return uniStringReceiver.String;

        }

        private byte[] GetPluginMapData()
        {
            Allocator<byte> allocator = null;
            using (allocator = new Allocator<byte>())
            {
                BaseNativeException.Dispatch(GetPluginMapData_IStreamDetectorsManager(self, allocator.AllocMethod));
            }
            return allocator.AllocArray;
        }

        /// <summary>
        /// Returns null for a type that the plugin map did not list.
        /// </summary>
        public MountPluginInfo TryGet(int type)
        {
            MountPluginInfo res = null;
            typeMap.TryGetValue(type, out res);
            return res;
        }

        public List<string> LoadedPlugins
        {
            // Returns the live list, so changes a caller makes to it show up here too.
            get { return loadedPlugins; }
        }

        public IntPtr Self
        {
            get { return self; }
        }
    }
}
