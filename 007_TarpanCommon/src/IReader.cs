/*
 * Defines a readable byte source: ranged reads, closing, conversion between character and byte
 * offsets, total length, and a settable encoding name.
 */
namespace Tarpan.Common
{
	public interface IReader
	{
		byte[] Read(long start, int count);
        byte[] ReadHex(long start, int count);

        void Close();

        long CharToByteFirst(long charOffset);
        long CharToByteLast(long charOffset);
        long ByteToChar(long byteOffset);

        long Length { get; }
        bool IsCompleteUTF16 { get; }

        string Encoding { get; set; }
	}
}
