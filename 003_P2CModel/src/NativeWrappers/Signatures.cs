/*
 * Delegate signatures for native callbacks and for connection, session and licensing events.
 */
using System;
using System.Runtime.InteropServices;

namespace P2CModel.NativeWrappers
{
    public delegate void ActionDelegate();
    public delegate void AddForbiddenPluginDelegate(IntPtr pluginName, IntPtr pluginDesciption);
    public delegate void ConnectionDelegate(Connection connection);
    public delegate void DongleFailDelegate(int seconds);
    public delegate void DongleForceCloseDelegate();
    public delegate void FinishedDelegate(SessionFinishState state, byte[] data);
    /// <summary>
    /// Output comes back through ref IntPtr and ref int, a data pointer and its size; language is
    /// marshalled as a null-terminated UTF-16 string.
    /// </summary>
    public delegate void GetConvertedTextDelegate(IntPtr urlPtr, int urlSize, [MarshalAs(UnmanagedType.LPWStr)] string language, ref IntPtr data, ref int dataSize);
    public delegate void ProgressDelegate(byte[] data);
    public delegate void ReconnectionErrorDelegate(Exception ex);
    /// <summary>
    /// Unlike the getter, the data pointer and its size are passed in by value.
    /// </summary>
    public delegate void SetConvertedTextDelegate(IntPtr urlPtr, int urlSize, [MarshalAs(UnmanagedType.LPWStr)] string language, IntPtr data, int dataSize);
    public delegate void UseLocalConnectionDelegate(UtilsLib.Generic.ObjectRef<bool> val);
}
