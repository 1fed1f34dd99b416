/*
 * Implements IReader with no content: reads return empty byte arrays, Length and every offset
 * conversion return zero, and Close does nothing.
 */
namespace Tarpan.Common
{
	public class EmptyReader : IReader
    {
        public EmptyReader() { }

        #region IReader Members

        public long ByteToChar(long byteOffset)
        {
            return 0;
        }

        public long CharToByteLast(long charOffset)
        {
            return 0;
        }

        public long Length
        {
            get { return 0; }
        }

        public byte[] ReadHex(long start, int count)
        {
            return new byte[0];
        }

        public void Close()
        {
        }

        /// <summary>
        /// Always reports ASCII; the setter ignores assigned values, so a later get still returns
        /// ASCII.
        /// </summary>
        public string Encoding
        {
            get
            {
                return "ASCII";
            }
            set
            {
            }
        }

        /// <summary>
        /// Always false, never claiming complete UTF-16 content.
        /// </summary>
        public bool IsCompleteUTF16
        {
            get { return false; }
        }

        public long CharToByteFirst(long charOffset)
        {
            return 0;
        }

        public byte[] Read(long start, int count)
        {
            return new byte[0];
        }

        #endregion
    }
}
