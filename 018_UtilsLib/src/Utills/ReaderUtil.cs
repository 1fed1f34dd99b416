/*
 * Wraps BinaryReader reads for a binary record format: fixed-size numbers, OLE dates,
 * Int32-prefixed byte buffers and Int32-prefixed strings. All four string readers run the same
 * code. The prefix is a character count, and the characters are decoded with the reader's own
 * encoding, whatever the method name says. Variable-length payloads are read in chunks of 4096
 * units, so a large prefix allocates no more than the stream supplies.
 */
using System;
using System.IO;
using System.Text;

namespace UtilsLib.Utills
{
    public class ReaderUtil
    {
        private const int ReadChunkSize = 4096;

        // Читает count байт частями, чтобы память выделялась по мере поступления данных
        private static byte[] ReadByteBlock(BinaryReader reader, int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count");
            }
            // Up to 4096 bytes are read in one call. Beyond that, chunks are appended until count
            // is reached or a short read shows the stream has ended, in which case fewer bytes
            // come back.
            if (count <= ReadChunkSize)
            {
                return reader.ReadBytes(count);
            }
            using (MemoryStream ms = new MemoryStream())
            {
                int remaining = count;
                while (remaining > 0)
                {
                    int request = Math.Min(remaining, ReadChunkSize);
                    byte[] chunk = reader.ReadBytes(request);
                    ms.Write(chunk, 0, chunk.Length);
                    remaining -= chunk.Length;
                    if (chunk.Length < request)
                    {
                        break;
                    }
                }
                return ms.ToArray();
            }
        }

        // Читает count символов частями, чтобы память выделялась по мере поступления данных
        private static string ReadCharBlock(BinaryReader reader, int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count");
            }
            // Same scheme as ReadByteBlock but counted in characters; 5000 gives requests of 4096
            // and 904. Each character may take more than one byte, depending on the reader's
            // encoding.
            if (count <= ReadChunkSize)
            {
                return new string(reader.ReadChars(count));
            }
            StringBuilder sb = new StringBuilder(ReadChunkSize);
            int remaining = count;
            while (remaining > 0)
            {
                int request = Math.Min(remaining, ReadChunkSize);
                char[] chunk = reader.ReadChars(request);
                sb.Append(chunk);
                remaining -= chunk.Length;
                if (chunk.Length < request)
                {
                    break;
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns the unsigned byte despite the name, so values range from 0 to 255.
        /// </summary>
        public static byte ReadInt8(BinaryReader reader)
        {
            return reader.ReadByte();
        }

        public static Int16 ReadInt16(BinaryReader reader)
        {
           return reader.ReadInt16();
        }

        public static Int32 ReadInt32(BinaryReader reader)
        {
            return reader.ReadInt32();            
        }

        public static Int64 ReadInt64(BinaryReader reader)
        {
            return reader.ReadInt64();
        }

        //CHAR
        public static string RPCReadString(BinaryReader reader)
        {
            int i;

            // The prefix counts characters, not bytes. A negative value throws
            // ArgumentOutOfRangeException from ReadCharBlock, and zero gives an empty string.
            i = reader.ReadInt32();

            return ReadCharBlock(reader, i);
        }

        //SHORT_LSTR
        public static string RPCReadWString(BinaryReader reader)
        {
            int i;

            i = reader.ReadInt32();

            return ReadCharBlock(reader, i);
        }

        //CHAR
        public static string ReadString(BinaryReader reader)
        {
            int i;

            i = reader.ReadInt32();

            return ReadCharBlock(reader, i);
        }

        //SHORT_LSTR
        public static string ReadWString(BinaryReader reader)
        {
            int i;

            i = reader.ReadInt32();

            return ReadCharBlock(reader, i);
        }

        public static DateTime ReadDateTime(BinaryReader reader)
        {
            // The double is an OLE date; 0 maps to DateTime.MinValue, and milliseconds are not
            // carried over by the conversion.
            return DateTimeConvertor.ToDateTime(reader.ReadDouble());
        }

        public static byte[] ReadBinary(BinaryReader reader)
        {
            int i;

            // Same layout as ParseHelper.ReadBuffer: an Int32 byte count, then that many bytes.
            i = reader.ReadInt32();

            return ReadByteBlock(reader, i);
        }

        public static float ReadSingle (BinaryReader reader){
            return reader.ReadSingle();
        }

        public static double ReadDouble(BinaryReader reader)
        {
            return reader.ReadDouble();
        }

        public static bool ReadBoolean(BinaryReader reader)
        {
            return reader.ReadBoolean();
        }
    }
}
