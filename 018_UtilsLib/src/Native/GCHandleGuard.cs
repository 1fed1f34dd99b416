using System;
using System.Runtime.InteropServices;

namespace UtilsLib.Native
{
    /// <summary>
    /// Pins one object for the lifetime of this guard. GCHandle.Alloc with Pinned throws for
    /// objects that hold references.
    /// </summary>
    public sealed class GCHandleGuard : IDisposable
    {
        private GCHandle m_handle;
        private readonly IntPtr m_ptr;

        public GCHandleGuard(object obj)
        {
            m_handle = GCHandle.Alloc(obj, GCHandleType.Pinned);
            m_ptr = m_handle.AddrOfPinnedObject();
        }

        public IntPtr Ptr
        {
            get { return m_ptr; }
        }
        #region IDisposable Members

        /// <summary>
        /// Free runs on the field itself, so IsAllocated is false afterwards. A
        /// second Dispose call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_handle.IsAllocated)
            {
                m_handle.Free();
            }
        }

        #endregion
    }
}
