using System;
using System.IO;
using System.Text;

using Tarpan.Common;

namespace SessionsWrapper
{
	/// <summary>
	/// Summary description for VariableEncoding.
	/// </summary>
	public class VariableEncoding: IReader
	{
		#region Referencies

		private const int BUFFER_SIZE = 16384;
		
		#endregion
		
		/// <summary>
		/// Raised after process of indexation was staterd and first indexation_step bytes were read;
		/// </summary>
		public event EventHandler IndexationStarted;

		/// <summary>
		/// Raised when encoding is changed;
		/// </summary>
		public event EventHandler EncodingChanged;
		
		/// <summary>
		/// Performs Indexation;
		/// </summary>
		private Iindexator indexator;
		
		/// <summary>
		/// Used for locking object;
		/// </summary>
		private Object sync = new Object();
		
		/// <summary>
		/// Used for locale
		/// </summary>
		private string locale="en";

		/// <summary>
		/// Source Stream;
		/// </summary>
		private Stream	sourceStream;
		
		private BufferManager bufferedStream;

		/// <summary>
		/// Used encoding;
		/// </summary>
		private string encoding = string.Empty;

		/// <summary>
		/// Length of file in characters;
		/// </summary>
		private long length = 0;
		
		/// <summary>
		/// Length of encoding signature;
		/// </summary>
		private Int32 signatureLength;


		/// <summary>
		/// No indexator is set here, yet Read and the offset conversions dereference it; only the
		/// four-argument constructor sets one.
		/// </summary>
		public VariableEncoding()
		{
			sourceStream = new MemoryStream(new byte[0]);
			bufferedStream = new BufferManager(sourceStream, BUFFER_SIZE);
			
			encoding = "ASCII";
		}

		public VariableEncoding(Stream stream)
		{
			sourceStream = stream;
			bufferedStream = new BufferManager(sourceStream, BUFFER_SIZE);
			
			encoding = "ASCII";
		}

		public VariableEncoding(Stream stream, string encoding, string locale, Iindexator indexator)
		{
			this.locale = locale;
			sourceStream = stream;
			bufferedStream = new BufferManager(sourceStream, BUFFER_SIZE);
				
			this.encoding = encoding;
			
			signatureLength = GetSingnatueLength("ASCII");

			this.indexator = indexator;
		}

		protected virtual void OnIndexationStarted(object sender, EventArgs e)
		{
			if(IndexationStarted != null)
			{
				IndexationStarted(sender, e);
			}
		}
		
		/// <summary>
		/// Returns length of signature in encoding;
		/// </summary>
		/// <returns></returns>
		private Int32 GetSingnatueLength(string encoding)
		{
			if(sourceStream == null) 
			{
				throw new Exception("Cannot access a closed Stream");
			}
			
			Int32 len = 20;
			byte[] outBuff = new byte[len];
			
			lock(sync)
			{
				bufferedStream.Read(outBuff, 0, len);
			}
			
			return Utils.GetSignatureLength(outBuff, encoding, len);
		}
		
		public void SwapCheckPoints(BooleanSearch searcher)
		{
		}
		
		protected void OnEncodingChanged(object sender, EventArgs args)
		{
			if(EncodingChanged!=null)
				EncodingChanged(sender, args);
		}
		
		# region Properties
		~VariableEncoding()
		{
		}

		/// <summary>
		/// Locale used for indexation;
		/// </summary>
		public string Locale
		{
			get
			{
				return locale;
			}
			 
			set
			{
				locale = value;
			}
		}
		
		/// <summary>
		/// Source Stream;
		/// </summary>
		public Stream SourceStream
		{
			get
			{
				return sourceStream;
			}
			
			set
			{
				sourceStream = value;
			}
		}
		
		/// <summary>
		/// Set length of the stream;
		/// Used on end of indexation process;
		/// </summary>
		public void SetLength(long length)
		{
			// Length stays 0 until this is called; the value is stored as given, not measured.
			lock(this)
			{
				this.length = length;
			}
		}
		
		#endregion

		#region IReader Members

		/// <summary>
		/// Returns bytes of the source, which is encoded in specified encoding and converted to unicode;
		/// </summary>
		public byte[] Read(long start, Int32 count)
		{
			// Read takes this and then sync; any code holding both must take them in the same
			// order.
			lock(this)
			{
				if(sourceStream == null) 
				{
					throw new Exception("Cannot access a closed Stream");
				}

				// The bound is in characters, so the stream's byte length is converted through the
				// indexator first.
				if(start > indexator.ByteToChar(sourceStream.Length)) 
				{
					throw new Exception("Offset were out of bounds");
				}
				
				long u=0;
				long charsToSkip = 0;
				
				// For UTF-7 the indexator returns a byte offset where decoding can start plus the
				// number of characters between it and start; those extra characters are cut off
				// after conversion.
				if(encoding.Trim().ToUpper()=="UTF-7")
				{
					u = indexator.CharToFirstByte(start, out charsToSkip);
				}
				else
				{
					u = indexator.CharToFirstByte(start);
				}

				// count arrives in characters and is replaced by the byte span between the first
				// bytes of start and start + count.
				long v = indexator.CharToFirstByte(start + count);

				count = (Int32)(v - u);

				byte[] outBuffer = new byte[count];
				byte[] target = null;
				
				lock(sync)
				{
					bufferedStream.Read(outBuffer, u, count);
				}

				EncodingConverter.ConvertToUnicode(outBuffer, out target, encoding, count);

				if(charsToSkip > 0)
				{
					// Encoding.Unicode.GetMaxByteCount(n) is (n + 1) * 2 and its preamble is 2
					// bytes, so this gives 2n, e.g. 3 characters to skip gives 8 - 2 = 6 bytes.
					Int32 skipBytes = System.Text.Encoding.Unicode.GetMaxByteCount((Int32)charsToSkip) - System.Text.Encoding.Unicode.GetPreamble().Length;
					byte[] trimmed = new byte[target.Length - skipBytes];
					Array.Copy(target, skipBytes, trimmed, 0, target.Length - skipBytes);
					target = trimmed;
				}
				
				return target;
			}
		}

		/// <summary>
		/// Returns hex bytes of the souce;
		/// </summary>
		public byte[] ReadHex(long start, Int32 count)
		{
			throw new NotImplementedException("Read Hex in VariableEncodings don't implemented");
		}

		/// <summary>
		/// Closes stream;
		/// </summary>
		public void Close()
		{
			if(sourceStream!=null)
			{
				sourceStream.Close();
				sourceStream = null;
			}
		}

		/// <summary>
		/// Returns first byte count  in source by first character count in unicode;
		/// </summary>
		/// <param name="charOffset"></param>
		/// <returns></returns>
		public long CharToByteFirst(long charOffset)
		{
			return indexator.CharToFirstByte(charOffset);
		}

		/// <summary>
		/// Returns last Byte count  in source by first character count in unicode;
		/// </summary>
		/// <param name="charOffset"></param>
		/// <returns></returns>
		public long CharToByteLast(long charOffset)
		{
			return indexator.CharToLastByte(charOffset);
		}

		/// <summary>
		/// Returns first character count in unicode by first byte count in source;
		/// </summary>
		/// <param name="byteOffset"></param>
		/// <returns></returns>
		public long ByteToChar(long byteOffset)
		{
			return indexator.ByteToChar(byteOffset);
		}

		/// <summary>
		/// Determines, whether object IConstEncoding or IVariableEncoding;
		/// </summary>
		public bool IsConstEncoding
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns value which indicates length of source in characters;
		/// </summary>
		public long Length
		{
			get
			{
				lock(this)
				{
					return length;
				}
			}
		}
		
		public Object Sync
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
				// Offsets come from the indexator, so an encoding change recomputes nothing here
				// and only raises the event.
				bool isChange = !Object.Equals(encoding, value);
				encoding = value;
					
				if(isChange)
				{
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
				if(IsUTF16(encoding) && GetSingnatueLength(encoding) == 2)
				{
					return true;
				}

				return false;
			}
		}
		# endregion
		
		#region Helpers
		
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
		
		#endregion
	}
}
