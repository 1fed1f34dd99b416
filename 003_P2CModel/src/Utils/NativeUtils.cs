/*
 * Thin managed wrappers over native-library calls that set file times and attributes, open
 * writable handles, and close handles by path. Each native call returns a status pointer, which is
 * passed to BaseNativeException.Dispatch.
 */
using System;
using System.Runtime.InteropServices;
using P2CModel.NativeWrappers;
using Microsoft.Win32.SafeHandles;
using System.IO;

namespace P2CModel.Utils
{
    public class NativeUtils
    {
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr IsP2xPath([MarshalAs(UnmanagedType.LPWStr)]string path, ref int val);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr SetFileInfo([MarshalAs(UnmanagedType.LPWStr)]string path, long creationTime, long lastAccessTime, long lastWriteTime, long changeTime, uint fileAttributes);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetWritableHandleCall([MarshalAs(UnmanagedType.LPWStr)]string path, int openExisting, ref IntPtr handle);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CloseHandleCall([MarshalAs(UnmanagedType.LPWStr)]string path, [MarshalAs(UnmanagedType.LPWStr)]string source);

        
        public static bool IsP2xPath(string path)
        {
            return false;            
        }

        public static void SetFileInfo(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime, DateTime changeTime, FileAttributes attr)
        {
            // Times are sent as UTC file-time values via ToFileTimeUtc, which converts local-kind
            // values first and throws for values before the file-time epoch. Attributes are sent
            // as their raw bit mask.
            BaseNativeException.Dispatch(SetFileInfo(path, creationTime.ToFileTimeUtc(), lastAccessTime.ToFileTimeUtc(), lastWriteTime.ToFileTimeUtc(), changeTime.ToFileTimeUtc(), (uint)attr));
        }
        
        public static void CloseHandle(string path, string source)
        {
            // The handle to close is identified by path and source strings rather than by a handle
            // value.
            BaseNativeException.Dispatch(CloseHandleCall(path, source));
        }
        
        public static SafeFileHandle GetWritableHandle(string path)
        {
            return GetWritableHandle(path, false);
        }

        public static SafeFileHandle GetWritableHandle(string path, bool openExisting)
        {
            IntPtr nativeHandle = IntPtr.Zero;
            // openExisting is marshalled as 1 or 0, and the native side may set nativeHandle
            // through the ref parameter.
            BaseNativeException.Dispatch(GetWritableHandleCall(path, openExisting ? 1 : 0, ref nativeHandle));
            // A non-zero handle is wrapped in a SafeFileHandle that owns it, so disposing the
            // result closes the handle. A zero handle gives null, which callers must check for.
            return nativeHandle != IntPtr.Zero ? new SafeFileHandle(nativeHandle, true) : null;
        }
    }
}
