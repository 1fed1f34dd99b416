using System;
using System.Runtime.InteropServices;

namespace ViewersLib.Generic.Utils
{
    /// <summary>
    /// A stop flag that native parsing reads: Self points to a 32-bit int, non-zero once
    /// SetStopped(true) was called.
    /// </summary>
    public class ParsingStopperWrapper : IDisposable
    {
        private IntPtr self = Marshal.AllocHGlobal(sizeof(int));

        public ParsingStopperWrapper()
        {
            Marshal.WriteInt32(self, 0);
        }

        public IntPtr Self { get { return self; } }

        public void SetStopped(bool stopped)
        {
            Marshal.WriteInt32(self, stopped ? 1 : 0);
        }

        public void Dispose()
        {
            if (self != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(self);
                self = IntPtr.Zero;
            }
        }
    }
}
