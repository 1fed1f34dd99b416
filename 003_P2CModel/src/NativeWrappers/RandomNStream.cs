using System;
using System.Runtime.InteropServices;
using System.IO;
using SessionsWrapper;

namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// Pseudo-random input stream
    /// </summary>
    public class RandomNStream : IStream, IDisposable, ICloneable
    {
        /// <summary>
        /// Copy of the random stream owned by this object
        /// It is disposed in "Dispose"
        /// </summary>
        private RandomStreamWrapper randomStream;

        /// <summary>
        /// Wrapped native input stream
        /// </summary>
        private IntPtr ptrINstream;

        /// <summary>
        /// Stream for C#
        /// </summary>
        private CsRandomStream csStream;

        [DllImport("P2CNative", EntryPoint = "RandomNStream_ctor", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr RandomNStream_ctor(ref IntPtr self, IntPtr randomStreamPtr);

        [DllImport("P2CNative", EntryPoint = "RandomNStream_dtor", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr RandomNStream_dtor(IntPtr self);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="randomStream">a .NET wrapped random stream - a copy of it is used by this object
        /// and gets deleted when this object is deleted</param>
        public RandomNStream(RandomStreamWrapper randomStream)
        {
            // Clone before calling native code so that a failed native constructor can still
            // release the copy in the catch below.
            this.randomStream = (RandomStreamWrapper)randomStream.Clone();
            try
            {
                BaseNativeException.Dispatch(RandomNStream_ctor(ref ptrINstream, this.randomStream.Self));
            }
            catch
            {
                // Release the owned copy and rethrow, so a failed construction leaves nothing for
                // Dispose or the finalizer to free.
                this.randomStream.Dispose();
                this.randomStream = null;
                throw;
            }
            // The managed stream is built only after the native constructor succeeded.
            csStream = new CsRandomStream(this.randomStream, true);
        }

        /// <summary>
        /// .NET-compatible input stream
        /// </summary>
        public Stream CsStream
        { 
            get
            {
                return csStream;
            }
        }

        /// <summary>
        /// Native input stream handle
        /// </summary>
        public IntPtr NativeStream
        {
            get
            {
                return ptrINstream;
            }
        }

        /// <summary>
        /// Destructs native C++ object and releases properties
        /// </summary>
        public void Dispose()
        {
            // The same lock is taken in Clone, so a clone cannot be made from a stream that is
            // being released.
            lock (this)
            {
                if (csStream != null)
                {
                    csStream.Dispose();
                    csStream = null;
                }
                if (IntPtr.Zero != ptrINstream)
                {
                    RandomNStream_dtor(ptrINstream);
                    ptrINstream = IntPtr.Zero;
                }
                // The random stream is released last, after the managed stream that was built over
                // it. Each field is cleared once freed, so calling Dispose again does nothing.
                if (randomStream != null)
                {
                    randomStream.Dispose();
                    randomStream = null;
                }
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor - disposes native C++ object
        /// </summary>
        ~RandomNStream()
        {
            Dispose();
        }

        /// <summary>
        /// Deep clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            lock (this)
            {
                if (IntPtr.Zero == ptrINstream || randomStream == null)
                {
                    throw new InvalidOperationException("RandomNStream already disposed");
                }
                // The new object's constructor takes its own copy of randomStream, so the clone
                // shares no owned resources with this one.
                return new RandomNStream(randomStream);
            }
        }
    }
}
