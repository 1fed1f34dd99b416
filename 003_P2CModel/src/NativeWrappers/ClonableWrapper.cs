/*
 * Wraps a native handle that the P2CNative library can duplicate: CloneSelfNative passes the
 * wrapped handle to CloneVariant, which writes the new handle through its ref argument and returns
 * a status that BaseNativeException.Dispatch checks before the clone is handed back.
 */
using System;
using System.Runtime.InteropServices;

namespace P2CModel.NativeWrappers
{
    // Clonable wrapper
    public class ClonableWrapper : ResourceWrapper
    {
        #region DLLImports

        // clone variant
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr CloneVariant(IntPtr clonable, ref IntPtr cloned);

        #endregion

        #region contructors
        // constructor
        public ClonableWrapper(IntPtr self, ResourceWrapper owner)
            : base(self, owner)
        {
        }

        #endregion

        #region functions

        // clone self
        protected IntPtr CloneSelfNative()
        {
            IntPtr cloned = IntPtr.Zero;
            IntPtr ret = CloneVariant(self, ref cloned);

            BaseNativeException.Dispatch(ret);
            return cloned;
        }

        #endregion
    };
};
