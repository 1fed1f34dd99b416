using System;
using System.IO;

using Tarpan.Common;

namespace SessionsWrapper
{
	/// <summary>
	/// Summary description for ConstEncoding.
	/// </summary>
	public class ConstEncoding: IReader
	{
		# region Referencies

		private const int BUFFER_SIZE = 16384;

		#endregion

		#region Events
		/// <summary>
		/// Raised when encoding is changed
		/// </summary>
		public event EventHandler EncodingChanged;

		# endregion End Of Events
		
		#region Data Members

		/// <summary>
		/// Bytes of leading signature that come before character 0; every char/byte conversion adds
		/// or subtracts it.
		/// </summary>
		private Int32 signatureLength;
		
		/// <summary>
		/// Bytes per character; stays 1 until an encoding is given, so the parameterless
		/// constructors map one byte to one character.
		/// </summary>
		private int charToBytesScaleFactor = 1;
		
		private object sync = new object();
		private string encoding = String.Empty;
		
		/// <summary>
		/// Source Stream
		/// </summary>
		private Stream sourceStream;

		private BufferManager bufferedStream;

		private int min;
		private int max;


		#endregion


		public ConstEncoding()
		{
			sourceStream = new MemoryStream(new byte[0]);
			bufferedStream = new BufferManager(sourceStream, BUFFER_SIZE);
			
			encoding = "ASCII";
		}

		public ConstEncoding(Stream source)
		{
			sourceStream = source;
			bufferedStream = new BufferManager(sourceStream, BUFFER_SIZE);
			
			encoding = "ASCII";
		}

		public ConstEncoding(Stream source, string encoding)
		{
			sourceStream = source;

			bufferedStream = new BufferManager(sourceStream, BUFFER_SIZE);
			
			this.encoding = encoding;
			charToBytesScaleFactor = GetScaleFactor(encoding);
			// This constructor leaves the signature at 0; only the Encoding setter measures it.
			signatureLength = 0;
		}

		/// <summary>
		/// A fixed-width encoding gives its width, anything else gives its minimum width, e.g. max
		/// 2 and min 2 gives 2, max 4 and min 1 gives 1. Also sets min and max as a side effect.
		/// </summary>
		private int GetScaleFactor(string encoding)
		{
			max = EncodingConverter.GetMaxCharSize(encoding);
			min = EncodingConverter.GetMinCharSize(encoding);
			
			if(max==min)
				return max;
			else
				return min;
		}

		private Int32 GetSingnatueLength()
		{
			if(sourceStream == null) 
			{
				throw new Exception("Cannot access to closed stream");
			}
			
			if(sourceStream.Length == 0)
			{
				return 0;
			}

			// Only the first 20 bytes are examined, and the read goes through the cache, so the
			// cache then holds offset 0.
			Int32 len = 20;
			byte[] outBuff = new byte[len];
			
			lock(sync)
			{
				bufferedStream.Read(outBuff, 0, len);
			}

			return Utils.GetSignatureLength(outBuff, encoding, len);
		}

		/// <summary>
		/// Returns bytes of the source, which is encoded in specified encoding and converted to unicode;
		/// </summary>
		/// <param name="start"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public byte[] Read(long start, Int32 count)
		{
			if(sourceStream == null) 
			{
				throw new Exception("Cannot access to closed stream");
			}

			if(start > sourceStream.Length) 
			{
				throw new Exception("Offset were out of bounds");
			}

			// Characters become bytes, e.g. start 10, factor 2, signature 2 gives byte 22, and
			// count 5 gives 10 bytes.
			start = start * charToBytesScaleFactor + signatureLength;
			count = count * charToBytesScaleFactor;

			byte[] outBuffer = new byte[count];
			byte[] target = null;
			
			// Sync can be replaced from outside, so callers that share that object are serialized
			// with these reads.
			lock(sync)
			{
				bufferedStream.Read(outBuffer, start, count);
			}
			
			// UTF-16 bytes are returned without conversion; for other encodings the result can be
			// null when the converter produces nothing.
			if(IsUTF16(encoding))
			{
				return outBuffer;
			}

			EncodingConverter.ConvertToUnicode(outBuffer, out target, encoding, count);
			return target;
		}

		/// <summary>
		/// Returns bytes stored in file as they are.
		/// Start and count counts in characters which can be contains
		/// more then one byte.
		/// </summary>
		/// <param name="start">start position in characters</param>
		/// <param name="count">count of bytes in characters</param>
		/// <returns></returns>
		public byte[] ReadHex(long start, Int32 count)
		{
			if(sourceStream == null) 
			{
				throw new Exception("Cannot access a closed Stream");
			}

			if(start > sourceStream.Length) 
			{
				throw new Exception("Offset were out of bounds");
			}

			start = start * charToBytesScaleFactor + signatureLength;
			count = count * charToBytesScaleFactor;
			
			byte[] outBuffer = new byte[count];

			lock(sync)
			{
				bufferedStream.Read(outBuffer, start, count);
			}
			
			return outBuffer;
		}
		
		/// <summary>
		/// Closes streams
		/// </summary>
		public void Close()
		{
			lock(this)
			{
				if(sourceStream!=null)
				{
					sourceStream.Close();
					sourceStream = null;
				}
			}
		}

		/// <summary>
		/// Returns first byte count  in source by first character count in unicode;
		/// </summary>
		/// <param name="charOffset"></param>
		/// <returns></returns>
		public long CharToByteFirst(long charOffset)
		{
			return charOffset * charToBytesScaleFactor + signatureLength;
		}

		/// <summary>
		/// Returns last Byte count  in source by first character count in unicode;
		/// </summary>
		/// <param name="charOffset"></param>
		/// <returns></returns>
		public long CharToByteLast(long charOffset)
		{
			// Offset of the last byte of the character, e.g. char 3, factor 2, signature 2 gives
			// 3*2+1+2 = 9.
			Int32 last = 0;
			
			if(charToBytesScaleFactor==1)
				last = 0;
			else
				last = charToBytesScaleFactor-1;
			
			return charOffset * charToBytesScaleFactor + last + signatureLength;
		}

		/// <summary>
		/// Returns first character count in unicode by first byte count in source;
		/// </summary>
		/// <param name="byteOffset"></param>
		/// <returns></returns>
		public long ByteToChar(long byteOffset)
		{
			// Integer division maps any byte to the character containing it, e.g. byte 9,
			// signature 2, factor 2 gives 3.
			return (byteOffset - signatureLength)/charToBytesScaleFactor;
		}

		/// <summary>
		/// Determines, whether object IConstEncoding or IVariableEncoding;
		/// </summary>
		public bool IsConstEncoding
		{
			get
			{
				return true;
			}
		}

		
		private bool IsUTF16(string encoding)
		{
			if(encoding.ToUpper().Equals("UTF-16"))
			{
				return true;
			}
			else if(encoding.ToUpper().Equals("UTF-16LE"))
			{
				return true;
			}

			return false;
		}
		
		# region Properties
		
		/// <summary>
		/// Returns value which indicates length of source in characters;
		/// </summary>
		public long Length
		{
			get
			{
				if(sourceStream == null)
				{
					return 0;
				}
				else
				{
					// E.g. a 22-byte stream with signature 2 and factor 2 is 10 characters; a
					// closed stream reports 0.
					return (sourceStream.Length - signatureLength) / charToBytesScaleFactor;
				}
			}
		}

		public CheckPoint[] CheckPointsTable
		{
			get
			{
				// Fixed-width sources need no checkpoints, so an empty table is always returned
				// and assignments are ignored.
				return new CheckPoint[0];
			}

			set
			{
				// do nothing
			}
		}
		
		public Stream Stream
		{
			get
			{
				return sourceStream;
			}
		}
		
		public object Sync
		{
			set
			{
				sync = value;
			}
			
			get
			{
				return sync;
			}
		}
		
		/// <summary>
		/// Used encoding;
		/// </summary>
		public string Encoding
		{
			get
			{
				return encoding;
			}
				
			set
			{
				// Width and signature are recomputed only on a real change, and both are updated
				// before EncodingChanged is raised.
				bool isChange = !Object.Equals(encoding, value);
				encoding = value;
					
				if(isChange)
				{
					charToBytesScaleFactor = GetScaleFactor(encoding);
					signatureLength = GetSingnatueLength();
					OnEncodingChanged(this, new EventArgs());
				}
			}
		}
		
		/// <summary>
		/// Determines whether content of stream is utf16 with full UTF16 table;
		/// </summary>
		public bool IsCompleteUTF16
		{	
			get
			{
				// Reads the first 20 bytes again on every call.
				if(IsUTF16(encoding) && GetSingnatueLength() == 2)
				{
					return true;
				}

				return false;
			}
		}
		# endregion
		
		#region Helpers

		protected void OnEncodingChanged(object sender, EventArgs args)
		{
			if(EncodingChanged!=null)
				EncodingChanged(sender, args);
		}

		# endregion
	}
}
