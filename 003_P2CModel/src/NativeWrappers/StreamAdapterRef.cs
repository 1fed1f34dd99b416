using System;
using System.Runtime.InteropServices;

namespace P2CModel.NativeWrappers
{
	/// <summary>
	/// A reference to a native stream adapter. Disposing it deallocates the pointed to native object.
	/// </summary>
    public class StreamAdapterRef: IDisposable, ICloneable
    {
        nint self;
        string url;

        [DllImport("P2CNative", EntryPoint = "DeleteStreamAdapterRef", CallingConvention = CallingConvention.Cdecl)]
        protected static extern nint DeleteStreamAdapterRef(nint self);
        [DllImport("P2CNative", EntryPoint = "CloneStreamAdapterRef", CallingConvention = CallingConvention.Cdecl)]
        protected static extern nint CloneStreamAdapterRef(nint self, ref nint newobj);

        internal StreamAdapterRef(nint self, string url)
        {
            this.self = self;
            this.url = url;
        }

        /// <summary>
        /// The pointer to the referer
        /// </summary>
        public nint Self => self;
        /// <summary>
        /// The URL of the session request of the referer
        /// </summary>
        public string URL => url;

        /// <summary>
        /// Makes a copy of <c>this</c>
        /// </summary>
        /// <returns>a <see cref="StreamAdapterRef"/></returns>
        public object Clone()
        {
			nint newobj=IntPtr.Zero;
            BaseNativeException.Dispatch(CloneStreamAdapterRef(self, ref newobj));

            // The copy owns its own native handle and must be disposed on its own; only the URL is
            // shared.
            return new StreamAdapterRef(newobj, url);
        }

        /// <summary>
        /// Frees the associated unmanaged resources of the referer
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                // Zero marks an already freed handle, so a second Dispose, or the finalizer after
                // Dispose, never deletes it twice.
                if (self != IntPtr.Zero)
                {
                    BaseNativeException.Dispatch(DeleteStreamAdapterRef(self));
                    self = IntPtr.Zero;
                }
            }
            // After an explicit Dispose the finalizer has nothing left to free, so it is skipped.
            GC.SuppressFinalize(this);
        }
    
        /// <summary>
        /// Frees the handle when the object is collected without having been disposed.
        /// </summary>
        ~StreamAdapterRef()
        {
            Dispose();
        }
    }
}
