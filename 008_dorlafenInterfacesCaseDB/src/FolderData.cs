/*
 * Holds four 64-bit folder statistics and converts them to and from a 32-byte binary blob, always
 * in the order TotalSize, InCount, TotalCount, FsType.
 */
using System;
using System.Data.Common;
using System.IO;

namespace dorlafen.Interfaces.CaseDB
{
    public class FolderData
    {
        public long TotalSize;
        public long InCount;
        public long TotalCount;
        public long FsType;

        public FolderData(byte[] buffer)
        {
            LoadDataFromBuffer(buffer);
        }

        /// <summary>
        /// Reads the same four values from the reader's current position and moves it 32 bytes
        /// forward. The reader is left open for the caller.
        /// </summary>
        public FolderData(BinaryReader reader)
        {
            TotalSize = reader.ReadInt64();
            InCount = reader.ReadInt64();
            TotalCount = reader.ReadInt64();
            FsType = reader.ReadInt64();
        }

        public void LoadDataFromBuffer(byte[] buffer)
        {
            // A buffer shorter than 32 bytes makes BinaryReader throw EndOfStreamException. Any
            // bytes after the first 32 are ignored.
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    TotalSize = reader.ReadInt64();
                    InCount = reader.ReadInt64();
                    TotalCount = reader.ReadInt64();
                    FsType = reader.ReadInt64();
                }
            }
        }

        public byte[] LoadDataIntoBuffer()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    writer.Write(TotalSize);
                    writer.Write(InCount);
                    writer.Write(TotalCount);
                    writer.Write(FsType);
                    // GetBuffer returns the stream's whole internal array, which can be longer
                    // than what was written, so only ms.Position bytes are copied; here that is 4
                    // × 8 = 32.
                    var result = new byte[ms.Position];
                    Array.Copy(ms.GetBuffer(), result, ms.Position);
                    return result;
                }
            }
        }

    }
}
