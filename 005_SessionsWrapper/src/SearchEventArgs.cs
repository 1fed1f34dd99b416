/*
 * Immutable event data holding a found count and a scanned byte count, both set only by the
 * constructor.
 */
using System;

namespace SessionsWrapper
{
	/// <summary>
	/// Summary description for SearchEventArgs.
	/// </summary>
	public class SearchEventArgs : EventArgs
	{
		private int findedCount;
		private long bytesScaned;

		public SearchEventArgs(int findedCount, long bytesScaned)
		{
			this.findedCount = findedCount;
			this.bytesScaned = bytesScaned;
		}

		public int FindedCount
		{
			get
			{
				return findedCount;
			}
		}

		public long BytesScaned
		{
			get
			{
				return bytesScaned;
			}
		}
	}
}
