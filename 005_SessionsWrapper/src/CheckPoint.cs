/*
 * Pairs a character offset with its byte offset; Utils reads these from native memory.
 */
namespace SessionsWrapper
{
	public struct CheckPoint
	{
		public long charOffset;
		public long byteOffset;

		public CheckPoint( long charOffset, long byteOffset ) {
			this.charOffset = charOffset;
			this.byteOffset = byteOffset;
		}
	}
}
