using System;
using System.IO;

namespace SessionsWrapper
{
	/// <summary>
	/// Summary description for BufferManager.
	/// </summary>
	public class BufferManager
	{
		#region Data Members

		/// <summary>
		/// Bytes returned by the last uncached stream read; it is reset to 0 before a cached read.
		/// </summary>
		private Int32 readed;

		private Stream stream;
		
		private byte[] buffer;
		
		/// <summary>
		/// Start of the buffered region
		/// </summary>
		private long b_start;
		
		/// <summary>
		/// End of the buffered region
		/// </summary>
		private long b_end;

		/// <summary>
		/// Size of the internal buffer
		/// </summary>
		private Int32 b_size;
		
		#endregion
		
		public BufferManager(Stream stream, Int32 size)
		{
			if(size<0)
			{
				throw new Exception("[BufferManager]Invalid parameters: size can't be less then 0");
			}

			if(stream==null)
			{
				throw new Exception("[BufferManager]Invalid parameters: steam can't be null");
			}

			this.stream = stream;
			this.b_size = size;
			
			this.b_start = 0;
			// An end before the start makes the empty cache cover no range, so the first read
			// always goes to the stream.
			this.b_end = -1;
			
			buffer = new byte[b_size];
		}

		/// <summary>
		/// Reads bytes from source
		/// </summary>
		/// <param name="c_buffer">Target for read</param>
		/// <param name="start">Start possition</param>
		/// <param name="length">Size of target</param>
		public void Read(byte[] c_buffer, long start, Int32 length)
		{
			//Not sync:
			if(length==0)
				return;

			readed = 0;
	
			long c_start = start;
			Int32 c_length = length;
			// The end is inclusive, e.g. start 100 and length 50 give 149.
			long c_end = start + length - 1;

			if(IsOutBounds(c_start, c_end))
			{
				OutBoundsRead(c_start, c_length, c_buffer);
				// The cache is filled from the caller's buffer after the read, so the stream is
				// read only once.
				OutBoundsBuffering(c_start, c_end, c_buffer);
			}
			else if(IsInside(c_start, c_end))
			{
				InsideRead(c_start, c_length, c_buffer);
			}
		}
		
		/// <summary>
		/// Returns true when string is outside the buffer;
		/// </summary>
		private bool IsOutBounds(long c_start, long c_end)
		{
			if(c_start >= b_start && c_end <= b_end)
				return false;
			else
				return true;
		}
		
		/// <summary>
		/// Returns true when string is inside the buffer
		/// </summary>
		private bool IsInside(long c_start, long c_end)
		{
			if(c_start >= b_start && c_end <= b_end)
				return true;
			else
				return false;
		}

		/// <summary>
		/// When region lying outside the buffer needs for simple reading without buffering
		/// </summary>
		private void OutBoundsRead(long c_start, Int32 c_length, byte[] c_buffer)
		{
			stream.Seek(c_start, SeekOrigin.Begin);
			// Stream.Read may return fewer bytes near the end; the rest of c_buffer keeps its
			// previous contents.
			readed = stream.Read(c_buffer, 0, c_length);
		}

		/// <summary>
		/// When region is liyng inside the buffer
		/// </summary>
		private void InsideRead(long c_start, int c_length, byte[] c_buffer)
		{
			long i_start = c_start - b_start;
			// Offset inside the cache, e.g. b_start 1000 and c_start 1200 give 200.
			Array.Copy(buffer, i_start, c_buffer, 0, c_length);
		}

		/// <summary>
		/// When region is outside the buffer and we need to set new buffered region
		/// </summary>
		private void OutBoundsBuffering(long c_start, long c_end, byte[] c_buffer)
		{
			b_start = c_start;
			b_end = c_start + readed - 1;
			
			if(b_size >=readed)
			{
				Array.Copy(c_buffer, 0, buffer, 0, readed);
			}
			else
			{
				Array.Copy(c_buffer, 0, buffer, 0, b_size);
				// Only the first b_size bytes are kept, e.g. a 20000-byte read from 0 with a
				// 16384-byte cache gives b_end 16383.
				b_end = b_start + b_size - 1;
			}
		}
		
		public Int32 LastReadedBytesCount
		{
			get
			{
				return readed;
			}
		}
	}
}
