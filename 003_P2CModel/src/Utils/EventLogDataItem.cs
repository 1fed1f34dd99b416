/*
 * Sequential-layout struct for marshalling an event log record across native code: 32-bit ids and
 * counts, plus pointers to a wide source string, the arguments and a SID with its length.
 */
using System;
using System.Runtime.InteropServices;

namespace P2CModel.Utils
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EventLogDataItem
    {
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 EventID;
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 CategoryID;
        public IntPtr SourceStr;      // LPCWSTR
        /// <summary>
        /// Args is a single pointer; ArgsCount gives how many arguments it refers to.
        /// </summary>
        public IntPtr Args;           // LPCWSTR
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 ArgsCount;
        public IntPtr Sid;
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 SidLength;
    }
}
