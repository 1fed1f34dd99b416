/*
 * Encrypts and decrypts log text through native block routines. Text is encoded as UTF-16,
 * zero-padded to a multiple of 8 bytes and ciphered into a pinned managed array. Decryption
 * reverses this and strips the trailing zero pairs.
 */
using System;
using System.IO;
using System.Text;
using UtilsLib.Native;
using UtilsLib;
using P2CModel.NativeWrappers;

namespace P2CModel.Utils
{
    public class LogCryptor
    {

        [System.Runtime.InteropServices.DllImport("P2CNative", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr BlockEncrypt(byte[] alignedMessage, int alignedSize, IntPtr result);

        [System.Runtime.InteropServices.DllImport("P2CNative", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr BlockDecrypt(byte[] alignedMessage, int alignedSize, IntPtr result);


        public static byte[] Encrypt(string message)
        {
            using (MemoryStream memSream = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(memSream, Encoding.Unicode))
                {
                    bw.Write(Encoding.Unicode.GetBytes(message));
                    // Pads to an 8-byte boundary: "abc" is 6 bytes, so two zero bytes follow and 8
                    // bytes are ciphered. An empty message yields an empty array.
                    int alignment = (int)memSream.Position % 8;
                    if (alignment > 0)
                    {
                        for (int i = alignment; i < 8; ++i)
                            bw.Write(new Byte());
                    }
                    int size = (int)memSream.Position;
                    // GetBuffer can be longer than the written data, so only size bytes are passed
                    // to the native call.
                    byte[] buffer = memSream.GetBuffer();
                    byte[] result = new byte[size];
                    using (GCHandleGuard guard = new GCHandleGuard(result))
                        BaseNativeException.Dispatch(BlockEncrypt(buffer, size, guard.Ptr));

                    return result;
                }

            }
        }

        public static string Decrypt(byte[] buffer)
        {
            int buffSize = buffer.Length;
            byte[] result = new byte[buffSize];
            using (GCHandleGuard guard = new GCHandleGuard(result))
                BaseNativeException.Dispatch(BlockDecrypt(buffer, buffSize, guard.Ptr));

            // Scans back two bytes at a time over zero UTF-16 units. For 41 00 42 00 00 00 00 00,
            // off stops at 2 and "AB" is decoded. Genuine trailing NUL characters in a message are
            // dropped as well.
            int off = result.Length - 2;

            while (off > 2) // do not exclude first two chars
            {
                if (result[off] == 0 && result[off + 1] == 0)
                    off -= 2;
                else
                    break;
            }

            return Encoding.Unicode.GetString(result, 0, off + 2);
        }
    }
}
