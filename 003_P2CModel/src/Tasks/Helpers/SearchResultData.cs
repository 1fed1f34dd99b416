/*
 * Holds one search result: a top-level item (Url, Type, Name, Path) and its sub-URLs, each with a
 * list of hit positions. It also reads and writes that shape in a binary form. SearchHelper stores
 * results as byte arrays through the tasks provider and reads them back with the reader
 * constructor or Deserialize. Clear and the finalizers drop every reference and empty the lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using P2CModel.Model;
using UtilsLib.Utills;

namespace P2CModel.Tasks.Helpers
{
    [Serializable]
    public class SearchResultData
    {
        /// <summary>
        /// One hit, as a start position and a length.
        /// </summary>
        [Serializable]
        public class SearchPosition
        {
            public long Position;
            public int Length;
        }

        [Serializable]
        public class SubUrlData
        {
            public string SubUrl;
            public string StreamName;
            public string StorageType;
            public string StorageName;
            public List<SearchPosition> Positions;

            public SubUrlData()
            {
            }

            public SubUrlData(string subUrl, string streamName, string storageType, string storageName, List<SearchPosition> positions)
            {
                SubUrl = subUrl;
                StreamName = streamName;
                StorageType = storageType;
                StorageName = storageName;
                Positions = positions;
            }

            /// <summary>
            /// Empties the positions list before dropping it, so any other holder of that list also
            /// sees it empty.
            /// </summary>
            public void Clear()
            {
                SubUrl = null;
                StreamName = null;
                StorageType = null;
                StorageName = null;
                if (Positions != null)
                {
                    Positions.Clear();
                    Positions = null;
                }
            }

            ~SubUrlData()
            {
                Clear();
            }
        }

        public int Id;
        public string Url;
        public string Type;
        public string Name;
        public string Path;
        public bool IsChecked;
        public List<SubUrlData> SubUrls = new List<SubUrlData>();

        public SearchResultData()
        {
        }

        /// <summary>
        /// Reads four header strings, then an Int64 sub-URL count. For each sub-URL it reads four
        /// optional strings, each preceded by a flag byte where zero means absent, then an Int64
        /// position count and that many Int64 position and Int32 length pairs.
        /// </summary>
        public SearchResultData(BinaryReader reader)
        {
            Url = ParseHelper.ReadWString(reader);
            Type = ParseHelper.ReadWString(reader);
            Name = ParseHelper.ReadWString(reader);
            Path = ParseHelper.ReadWString(reader);

            for (long i = reader.ReadInt64(); i > 0; i--)
            {
                string subUrl = null;
                if (reader.ReadByte() > 0)
                    subUrl = ParseHelper.ReadWString(reader);

                string streamName = null;
                if (reader.ReadByte() > 0)
                    streamName = ParseHelper.ReadWString(reader);

                string storageType = null;
                if (reader.ReadByte() > 0)
                    storageType = ParseHelper.ReadWString(reader);

                string storageName = null;
                if (reader.ReadByte() > 0)
                    storageName = ParseHelper.ReadWString(reader);

                long count = reader.ReadInt64();
                List<SearchPosition> positions = new List<SearchPosition>();
                for (long i2 = 0; i2 < count; i2++)
                {
                    SearchPosition ps= new SearchPosition();
                    ps.Position = reader.ReadInt64();
                    ps.Length = reader.ReadInt32();

                    positions.Add(ps);
                }

                // A missing or empty sub-URL falls back to the item's Url, and a missing storage
                // type falls back to the item's Type, so every sub-URL has both set.
                if (subUrl == null || subUrl == "")
                    subUrl = Url;

                if (storageType == null || storageType == "")
                    storageType = Type;


                SubUrls.Add(new SubUrlData(subUrl, streamName, storageType, storageName, positions));
            }
        }

        public static SearchResultData Deserialize(byte[] data)
        {
            using (MemoryStream mstream = new MemoryStream(data))
            using (BinaryReader reader = new BinaryReader(mstream, Encoding.ASCII))
            {
                return new SearchResultData(reader);
            }
        }

        /// <summary>
        /// Writes the header strings and the sub-URL count, then for each sub-URL four strings
        /// through WriteWString2, its position count and each position and length pair; Id and
        /// IsChecked are not written, so Serialize does not keep them.
        /// </summary>
        public void WriteTo(BinaryWriter writer)
        {
            ParseHelper.WriteWString(writer, Url);
            ParseHelper.WriteWString(writer, Type);
            ParseHelper.WriteWString(writer, Name);
            ParseHelper.WriteWString(writer, Path);
            writer.Write((Int64)SubUrls.Count);
            foreach (SubUrlData subUrl in SubUrls)
            {
                ParseHelper.WriteWString2(writer, subUrl.SubUrl);
                ParseHelper.WriteWString2(writer, subUrl.StreamName);
                ParseHelper.WriteWString2(writer, subUrl.StorageType);
                ParseHelper.WriteWString2(writer, subUrl.StorageName);
                writer.Write((Int64)subUrl.Positions.Count);

                foreach (SearchPosition ps in subUrl.Positions)
                {
                    writer.Write(ps.Position);
                    writer.Write(ps.Length);
                }
            }
        }
        public byte[] Serialize()
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                WriteTo(writer);
                // GetBuffer returns the whole internal buffer, which can be longer than the data,
                // so only the bytes up to Position are copied.
                byte[] ret = new byte[ms.Position];
                Array.Copy(ms.GetBuffer(), ret, ms.Position);
                return ret;
            }
        }
        /// <summary>
        /// After Clear, SubUrls is null rather than empty.
        /// </summary>
        public void Clear()
        {
            Url = null;
            Type = null;
            Name = null;
            Path = null;
            if (SubUrls != null)
            {
                foreach (SubUrlData subUrl in SubUrls)
                {
                    subUrl.Clear();
                }
                SubUrls.Clear();
                SubUrls = null;
            }
        }

        ~SearchResultData()
        {
            Clear();
        }
    }
}
