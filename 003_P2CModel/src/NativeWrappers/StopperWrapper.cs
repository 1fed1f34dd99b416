/*
 * Holds a native stopper handle received from internal code; Stop forwards it to the native stop
 * function unless the wrapper has been disposed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace P2CModel.NativeWrappers
{
    public class StopperWrapper : ResourceWrapper
    {
        #region Native Import Functions
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Stop_Stopper(IntPtr self);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Reset_Stopper(IntPtr self);
        #endregion

        internal StopperWrapper(IntPtr self)
            : base(self, null)
        {
        }

        public void Stop()
        {
            // Once disposed, Stop returns without calling into native code.
            if (Disposed)
                return;

            Stop_Stopper(self);
        }
    }

}
