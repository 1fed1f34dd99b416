/*
 * Reads and writes length-prefixed strings and buffers on BinaryReader and BinaryWriter: an Int32
 * byte count followed by the bytes, decoded as ASCII or UTF-16. Payloads are read in 4096-byte
 * chunks, so memory grows with the data actually present.
 */
using System;
using System.Text;
using System.IO;

namespace UtilsLib.Utills
{
    public static class ParseHelper
    {
        private const int ReadChunkSize = 4096;

        // Читает count байт частями, чтобы память выделялась по мере поступления данных
        private static byte[] ReadByteBlock(BinaryReader reader, int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count");
            }
            // Larger counts are read chunk by chunk; 10000 bytes become requests of 4096, 4096 and
            // 1808. A short read means the stream ended, so the loop stops and fewer than count
            // bytes are returned.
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

        //Чтение буфера
	    public static byte[] ReadBuffer(BinaryReader reader)
	    {
		    int size;

		    size = reader.ReadInt32();

            return ReadByteBlock(reader, size);
	    }

        //Чтение String
        public static string ReadString(BinaryReader reader) 
        {
		    int nameSize = reader.ReadInt32();
            // A zero or negative prefix returns "" without reading. ReadBuffer instead passes a
            // negative size on, and it throws ArgumentOutOfRangeException.
            if (nameSize > 0)
            {
                return Encoding.ASCII.GetString(ReadByteBlock(reader, nameSize));
            }
            return "";
        }

        //Чтение WString
        public static string ReadWString(this BinaryReader reader)
        {            
            int wideNameSize = reader.ReadInt32();
            if (wideNameSize > 0)
            {
                return Encoding.Unicode.GetString(ReadByteBlock(reader, wideNameSize));
            }
            return "";
        }

        public static void WriteWString2(BinaryWriter writer, string s)
        {
            if(s != null)
            {
                // The leading bool flag tells a null apart from a string, so this layout differs
                // from WriteWString, and ReadWString does not read the flag.
                writer.Write(true);
                byte[] data = Encoding.Unicode.GetBytes(s);
                writer.Write(data.Length);
                writer.Write(data);
            }
            else
            {
                writer.Write(false);
            }
        }

        public static void WriteWString(this BinaryWriter writer, string s)
        {
            // The prefix is the UTF-16 byte count, twice the character count, which ReadWString
            // reads back as bytes.
            byte[] data = Encoding.Unicode.GetBytes(s);
            writer.Write(data.Length);
            writer.Write(data);
        }

        public static void WriteString(this BinaryWriter writer, string s)
        {
            byte[] data = Encoding.ASCII.GetBytes(s);
            writer.Write(data.Length);
            writer.Write(data);
        }
    }
}
