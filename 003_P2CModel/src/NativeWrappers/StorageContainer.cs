/*
 * Builds a native storage container from named streams: the constructor creates the native object,
 * and each AddStream overload turns a value into bytes tagged with a StreamFormatType before
 * passing a pointer and length to the native add call. Dispose hands the handle to ResourceWrapper
 * for release.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using UtilsLib.Native;

namespace P2CModel.NativeWrappers
{
    public class StorageContainer : IDisposable
    {
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr Create_ContainerStorage(ref IntPtr storage);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr AddStream_ContainerStorage(IntPtr storage, [MarshalAs(UnmanagedType.LPWStr)] string name, IntPtr data, Int32 dataSize, UInt32 formatId);

        /// <summary>
        /// Handle filled by Create_ContainerStorage; IntPtr.Zero after Dispose.
        /// </summary>
        internal IntPtr Self { get { return this.self; } }

        public StorageContainer()
        {
            BaseNativeException.Dispatch(Create_ContainerStorage(ref this.self));
        }
        public void AddStream(string name, byte[] buffer)
        {
            // The shorthand overloads default to enNativeBinary and send from offset 0, either the
            // whole buffer or the given length.
            AddStream(name, StreamFormatType.enNativeBinary, buffer, 0, buffer.Length);
        }
        public void AddStream(string name, StreamFormatType formatId,  byte[] buffer)
        {
            AddStream(name, formatId, buffer, 0, buffer.Length);
        }
        public void AddStream(string name, byte[] buffer, int length)
        {
            AddStream(name, StreamFormatType.enNativeBinary, buffer, 0, length);
        }
        /// <summary>
        /// Offset and count are passed on unchecked, so the caller must keep offset + count within
        /// buffer; for example offset 4 and count 8 send buffer[4] through buffer[11]. The native
        /// call is made inside the using block, while the guard supplying Ptr is still alive.
        /// </summary>
        public void AddStream(string name, StreamFormatType formatId, byte[] buffer, int offset, int count)
        {
            using (GCHandleGuard gch = new GCHandleGuard(buffer))
            {
                BaseNativeException.Dispatch(AddStream_ContainerStorage(this.self, name, (IntPtr)(gch.Ptr + offset), count, (UInt32)formatId));
            }
        }

        public void AddStream(string name, string value)
        {
            // Stored as UTF-16 little-endian bytes without a byte-order mark, two bytes per
            // character for most text, so "ab" becomes 4 bytes.
            AddStream(name, StreamFormatType.enNativeUTF16, ASCIIEncoding.Unicode.GetBytes(value));
        }

        public void AddStream(string name, byte value)
        {
            // The numeric overloads write the value with BinaryWriter in little-endian order;
            // Encoding.Unicode only affects string writes and plays no part here.
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms, Encoding.Unicode))
                {
                    bw.Write(value);
                    // GetBuffer returns the stream's whole internal array, which can be longer
                    // than the data, so Position gives the real length: 1 here, and 2, 4 and 8 for
                    // the wider integer types.
                    AddStream(name, StreamFormatType.enNativeInt8, ms.GetBuffer(), 0, (Int32)ms.Position);
                }
            }
        }

        public void AddStream(string name, Int16 value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms, Encoding.Unicode))
                {
                    bw.Write(value);
                    AddStream(name, StreamFormatType.enNativeInt16, ms.GetBuffer(), 0, (Int32)ms.Position);
                }
            }
        }

        public void AddStream(string name, Int32 value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms, Encoding.Unicode))
                {
                    bw.Write(value);
                    AddStream(name, StreamFormatType.enNativeInt32, ms.GetBuffer(), 0, (Int32)ms.Position);
                }
            }
        }

        public void AddStream(string name, Int64 value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms, Encoding.Unicode))
                {
                    bw.Write(value);
                    AddStream(name, StreamFormatType.enNativeInt64, ms.GetBuffer(), 0, (Int32)ms.Position);
                }
            }
        }

        public void AddStream(string name, bool value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms, Encoding.Unicode))
                {
                    // A bool goes out as a single byte, 1 for true and 0 for false.
                    bw.Write((byte)(value ? 1 : 0));
                    AddStream(name, StreamFormatType.enNativeBool, ms.GetBuffer(), 0, (Int32)ms.Position);
                }
            }
        }

        private IntPtr self = IntPtr.Zero;

        public void Dispose()
        {
            lock (this)
            {
                // The zero check makes every Dispose call after the first do nothing.
                if (self != IntPtr.Zero)
                {
                    ResourceWrapper.CloseResource(self);
                    self = IntPtr.Zero;
                }
            }

            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The finalizer has no body, so the native container is released only when Dispose is
        /// called.
        /// </summary>
        ~StorageContainer()
        {
        }
    }
}
