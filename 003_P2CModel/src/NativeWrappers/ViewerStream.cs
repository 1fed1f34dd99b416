/*
 * Owns a native viewer stream built over a native random-access stream. Self exposes the handle
 * for other native calls, and Dispose destroys it. Both native calls return a pointer that is
 * passed to BaseNativeException.Dispatch.
 */
using System;
using System.Runtime.InteropServices;

namespace P2CModel.NativeWrappers
{
    public class ViewerStream : IDisposable
    {
        #region Native Import Functions

        // Randrom access stream functions

        [DllImport("RPCNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CreateViewerStream(IntPtr nativeRandomStream, ref IntPtr viewerStream);

        [DllImport("RPCNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr DestroyViewerStream(IntPtr stream);

        #endregion

        /// <summary>
        /// Set only by CreateViewerStream in the constructor and never changed afterwards.
        /// </summary>
        private IntPtr self;

        public ViewerStream(IntPtr nativeRandomStream)
        {
            BaseNativeException.Dispatch(CreateViewerStream(nativeRandomStream, ref self));
        }

        public IntPtr Self
        {
            get { return self; }
        }

        public void Dispose()
        {
            BaseNativeException.Dispatch(DestroyViewerStream(self));
        }
    }
}
