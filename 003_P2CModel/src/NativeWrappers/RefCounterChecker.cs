/*
 * Reports memory figures for the process and its native heap, and keeps a static registry of live
 * ResourceWrapper objects. Wrappers are added and removed by reference. CheckObjects then disposes
 * any wrappers still registered, newest first, and throws an exception built from them, so
 * leftover entries surface as an error. GetProcessMemoryInfo combines Win32 memory status, process
 * counters, the managed heap and native plugin heaps into one text report.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace P2CModel.NativeWrappers
{
    public class RefCounterChecker
    {
        /// <summary>
        /// Laid out to match the Win32 MEMORYSTATUSEX structure, so field order and types must stay
        /// as they are for GlobalMemoryStatusEx to fill it.
        /// </summary>
        public struct MEMORYSTATUSEX
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
        }

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr P2cGetProcessMemory(ref uint processMemory);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr P2cGetHeapSize(ref uint heapSize);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr P2cGetHeapSizeEx(ref uint heapSize, ushort flags);

        [DllImport("kernel32", SetLastError = true)]
        static extern int GlobalMemoryStatusEx(ref MEMORYSTATUSEX memStat);

        public static uint GetProcessMemory()
        {
            uint processMemory = 0;
            BaseNativeException.Dispatch(P2cGetProcessMemory(ref processMemory));
            return processMemory;
        }

        public static uint GetHeapSize()
        {
            uint size = 0;
            BaseNativeException.Dispatch(P2cGetHeapSize(ref size));
            return size;
        }

        /// <summary>
        /// Makes the same native heap query as GetHeapSize but passes flag 0x0002, and the report
        /// shows this value in brackets next to the plain heap size.
        /// </summary>
        public static uint GetHeapSizeUncommited()
        {
            uint size = 0;
            BaseNativeException.Dispatch(P2cGetHeapSizeEx(ref size, 0x0002));
            return size;
        }

        /// <summary>
        /// This registry is shared by all callers, and every access goes through lock(resources);
        /// Add always stores a null StackTrace.
        /// </summary>
        static List<KeyValuePair<ResourceWrapper, StackTrace>> resources = new List<KeyValuePair<ResourceWrapper, StackTrace>>();

        public static void Add(ResourceWrapper resource)
        {
            lock (resources)
                resources.Add(new KeyValuePair<ResourceWrapper, StackTrace>(resource, null));
        }

        /// <summary>
        /// Matches by reference rather than Equals and removes only the first match, so a wrapper
        /// added twice needs two calls.
        /// </summary>
        public static void Remove(ResourceWrapper resource)
        {
            lock (resources)
            {
                for (int i = 0; i < resources.Count; i++)
                {
                    if (object.ReferenceEquals(resources[i].Key, resource))
                    {
                        resources.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        public static void CheckObjects()
        {
            lock (resources)
            {
                // The finally clears the registry whether or not the exception is thrown, so a
                // second call finds it empty.
                try
                {
                    if (resources.Count > 0)
                    {
                        // The exception is built from the list before the list is reversed and
                        // cleared.
                        RefCounterCheckerException ex = new RefCounterCheckerException(resources);
                        // Reversing makes disposal run from the most recently added wrapper back
                        // to the oldest.
                        resources.Reverse();
                        // Loops over an array copy, so if disposing changes the list, the loop
                        // still runs over every entry.
                        foreach (KeyValuePair<ResourceWrapper, StackTrace> pair in resources.ToArray())
                        {
                            ResourceWrapper resourceWrapper = pair.Key;
                            resourceWrapper.Dispose();
                        }
                        throw ex;
                    }
                }
                finally
                { resources.Clear(); }
            }
        }

        public static string GetProcessMemoryInfo(Connection connection)
        {
            StringBuilder s = new StringBuilder();

            MEMORYSTATUSEX memStat = new MEMORYSTATUSEX();
            // GlobalMemoryStatusEx requires dwLength to hold the structure size before the call. A
            // nonzero return means the fields were filled; otherwise this block is skipped.
            memStat.dwLength = (uint)Marshal.SizeOf(memStat);
            if (GlobalMemoryStatusEx(ref memStat) > 0)
            {
                s.Append(string.Format("\r\n\tPercent of memory in use - {0}%", memStat.dwMemoryLoad));
                // Byte counts are divided by 1024 to give Kb, so 8,589,934,592 bytes prints as
                // 8,388,608; with the #,# format a value of 0 prints as an empty string.
                s.Append(string.Format("\r\n\tTotal Kb of physical memory - {0:#,#}", memStat.ullTotalPhys / 1024));
                s.Append(string.Format("\r\n\tFree Kb of physical memory - {0:#,#}", memStat.ullAvailPhys / 1024));
                s.Append(string.Format("\r\n\tTotal Kb of virtual memory - {0:#,#}", memStat.ullTotalVirtual / 1024));
                s.Append(string.Format("\r\n\tFree Kb of virtual memory - {0:#,#}", memStat.ullAvailVirtual / 1024));
            }

            s.Append(string.Format("\r\n\tProcess memory Kb - {0:#,#} ({1:#,#})\r\n", Process.GetCurrentProcess().PrivateMemorySize64 / 1024, Process.GetCurrentProcess().VirtualMemorySize64 / 1024));
            // GetTotalMemory(true) forces a collection before measuring, and this figure is in
            // bytes rather than Kb.
            s.Append(string.Format("\r\n\tp2c Managed - {0:#,#}", GC.GetTotalMemory(true)));
            s.Append(string.Format("\r\n\tp2c Native - {0:#,#} ({1:#,#})", GetHeapSize(), GetHeapSizeUncommited()));

            // Plugin lines are added only when a connection is given and it returns a non-null
            // list.
            if (connection != null)
            {
                List<PluginInfo> infoList = connection.AgentInfoProcessor.GetPluginsInfo();
                if (infoList != null)
                {
                    foreach (PluginInfo info in infoList)
                    {
                        s.Append(string.Format("\r\n\t{0} - {1:#,#} - heap 0x{2:X2}", info.Name, info.CommitedSize, info.HeapHandle));
                    }
                }
            }

            return s.ToString();
        }
    }
}
