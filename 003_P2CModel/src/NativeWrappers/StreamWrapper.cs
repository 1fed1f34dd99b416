/*
 * Wraps native stream handles. StreamWrapper reads the name, property flag, format id and failure
 * attribute at construction, then offers chunked reads over StreamRead and a Value parsed lazily
 * by StreamParser. RandomStreamWrapper adds native position and size and exposes itself through a
 * non-owning CsRandomStream, which serves as Value for native binary or unparsable formats and as
 * the source for ReadToEndEx. All these read paths advance the same native position. If
 * construction fails, the native handle is disposed before the exception propagates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using P2CModel.Parsers;
using UtilsLib;
using UtilsLib.Native;
using ViewersLib.Generic.Utils;

namespace P2CModel.NativeWrappers
{

	public class StreamWrapper : ClonableWrapper, IStreamValue, IBufferReader
	{
		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr StreamRead(IntPtr stream, IntPtr pBuffer, long size, ref long readed);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr GetStreamFormatId(IntPtr stream, ref uint formatId);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr HasStreamAttribute(IntPtr stream, [MarshalAs(UnmanagedType.LPWStr)] string name, ref int hasAttribute);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr GetStreamAttribute(IntPtr stream, [MarshalAs(UnmanagedType.LPWStr)] string name, StringReceiverHandler stringReceiverHandler);

		internal StreamWrapper(IntPtr self, ResourceWrapper owner)
			: this(self, owner, false)
		{
		}

		protected String name = "unknown";

		internal StreamWrapper(IntPtr self, ResourceWrapper owner, bool throwIfStreamFailed)
			: base(self, owner)
		{
			try
			{
				// Network errors and thread aborts dispose and rethrow. Other errors are only
				// reported, so construction continues with name left at "unknown" if reading it
				// failed, and isProperty false.
				try
				{
					name = GetAttribute(CommonAttributes.anStreamName);
					isProperty = HasAttribute(CommonAttributes.anProperty);
				}
				catch (GeneralNetworkNativeException)
				{
					SafeDispose();
					throw;
				}
				catch (System.Threading.ThreadAbortException)
				{
					SafeDispose();
					throw;
				}
				catch (Exception e)
				{
					Model.Model.MainModel.OnProcessException(e);
				}

				try
				{
					// An unsupported format is only traced, leaving formatId at its default value.
					formatId = GetFormatId();
				}
				catch (NotSupportedNativeException e)
				{
					System.Diagnostics.Trace.WriteLine(new Exception("Exception at StreamWrapper.GetFormatId(), stream name " + name, e), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Error"));
				}
				catch (GeneralNetworkNativeException)
				{
					SafeDispose();
					throw;
				}
				catch (System.Threading.ThreadAbortException)
				{
					SafeDispose();
					throw;
				}
				catch (Exception e)
				{
					Model.Model.MainModel.OnProcessException(e);
				}

				try
				{
					if (HasAttribute(CommonAttributes.anStreamFailed))
					{
						if (throwIfStreamFailed)
						{
							// This exception is caught by the general catch below and rethrown,
							// because throwIfStreamFailed is true here.
							throw new Exception("Cannot open file, it is used by other process.");
						}
						else
						{
							System.Diagnostics.Trace.WriteLine(new Exception("Error on stream creation : " + GetAttribute(CommonAttributes.anStreamFailed)), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Error"));
						}
					}
				}
				catch (GeneralNetworkNativeException)
				{
					SafeDispose();
					throw;
				}
				catch (System.Threading.ThreadAbortException)
				{
					SafeDispose();
					throw;
				}
				catch (Exception e)
				{
					if (!throwIfStreamFailed)
					{
						Model.Model.MainModel.OnProcessException(e);
					}
					else
					{
						throw;
					}
				}
				string oldName = name;
				// The name is passed by ref so the checker can replace it. A false result is
				// reported, but the stream is still created.
				if (!UtilsLib.Utills.NameChecker.CheckNameAndCorrect(ref name))
				{
					Model.Model.MainModel.OnProcessException(new Exception("Wrong symbols in stream name : " + oldName));
				}
			}
			catch
			{
				SafeDispose();
				throw;
			}
		}

		public String Name
		{
			get
			{
				return name;
			}
		}

		protected bool isProperty;
		public bool IsProperty
		{
			get
			{
				return isProperty;
			}
		}


		protected StreamFormatType formatId;
		public StreamFormatType FormatId
		{
			get
			{
				return formatId;
			}
		}

		protected object value;
		public Object Value
		{
			get
			{
				// Built on first access and cached. If BuildValue leaves value null, it is
				// attempted again on every access.
				if (value == null)
					BuildValue();
				return value;
			}
		}

		public byte[] ReadBufferToEnd()
		{
			return ReadBufferToEnd(1024);
		}

		public byte[] ReadBufferToEnd(int portionSize)
		{
			return ReadBuffer(portionSize, -1);
		}


		/// <summary>
		/// A portionCount of -1 means no limit, and a zero or short read stops the loop. With
		/// portionSize 1024 and reads of 1024, 1024 and 300 bytes, the result has 2348 bytes.
		/// Returns null rather than an empty array when nothing was read.
		/// </summary>
		public byte[] ReadBuffer(int portionSize, int portionCount)
		{
			using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
			{
				byte[] buffer = new byte[portionSize];

				int counter;
				for (counter = 0; portionCount == -1 || counter < portionCount; counter++)
				{
					int readed = 0;
					Read(buffer, ref readed);
					if (readed == 0) break;
					memoryStream.Write(buffer, 0, readed);
					if (readed < portionSize) break;
				}
				if (memoryStream.Position == 0) return null;
				byte[] result = new byte[memoryStream.Position];

				// GetBuffer returns the whole internal array, which can be longer than the data
				// written, so only Position bytes are copied.
				Array.Copy(memoryStream.GetBuffer(), result, (int)result.Length);

				return result;
			}

		}

		public string ReadToEnd()
		{
			return ReadToEnd(UnicodeEncoding.Unicode);
		}

		public string ReadToEnd(Encoding encoding)
		{
			StringBuilder builder = null;

			byte[] buffer = new byte[1024];
			// A character split across two reads is kept in the decoder until its last bytes come.
			Decoder decoder = encoding.GetDecoder();
			// Sized for the most characters any 1024 bytes can decode to, so a single GetChars
			// never overflows it.
			char[] chars = new char[encoding.GetMaxCharCount(buffer.Length)];
			Int32 readed;
			do
			{
				readed = 0;
				Read(buffer, ref readed);
				if (readed == 0) break;
				if (builder == null)
				{
					builder = new StringBuilder();
				}

				// A short read is taken as the last chunk, so the decoder is flushed and emits any
				// bytes it still holds.
				builder.Append(chars, 0, decoder.GetChars(buffer, 0, readed, chars, 0, readed < buffer.Length));

			} while (readed >= 1024);

			if (builder == null)
			{
				return null;
			}

			int length = builder.Length;
			// Only one trailing '\0' character is removed; earlier or repeated ones stay.
			if (length > 0 && builder[length - 1] == '\0')
			{
				builder.Remove(length - 1, 1);
			}

			return builder.ToString();
		}


		public void Read(byte[] buffer, ref Int32 readed)
		{
			Read(buffer, 0, buffer.Length, ref readed);
		}

		public void Read(byte[] buffer, Int32 offset, Int32 readCount, ref Int32 readed)
		{
			// Clamps the request to the space after offset: a 100-byte buffer with offset 90 and
			// readCount 50 gives 10. The result is negative when offset exceeds the length or
			// readCount is negative.
			Int32 bufferSize = Math.Min(readCount, buffer.Length - offset);
			if (bufferSize < 0)
			{
				throw new ArgumentException("Offset is greater then buffer length or readCount is negative ");
			}
			Int64 iReaded = 0;

			// The buffer is pinned so the native side can write through ptr at the given offset;
			// the pin is released after the call.
			using (GCHandleGuard guard = new GCHandleGuard(buffer))
			{
				IntPtr ptr = guard.Ptr + offset;
				BaseNativeException.Dispatch(StreamRead(self, ptr, bufferSize, ref iReaded));
			}

			readed = (Int32)iReaded;
			// The check runs after the native call has returned.
			if (readed > bufferSize)
			{
				throw new ArgumentException("Readed beyond requested size");
			}
		}

		private StreamFormatType GetFormatId()
		{
			uint formatId = 0;
			BaseNativeException.Dispatch(GetStreamFormatId(self, ref formatId));
			return (StreamFormatType)formatId;
		}

		public bool HasAttribute(string name)
		{
			int has = 0;
			BaseNativeException.Dispatch(HasStreamAttribute(self, name, ref has));
			// Any positive value counts as present.
			return has > 0;
		}

		public String GetAttribute(string name)
		{
			StringReceiverBase receiver = new UniStringReceiver();
			BaseNativeException.Dispatch(GetStreamAttribute(self, name, receiver.ReceiveHandler));

			if (receiver.String == null)
			{
				return null;
			}
			// Interned, so equal attribute strings share one instance.
			return string.Intern(receiver.String);
		}

		public virtual StreamWrapper Clone()
		{
			// Duplicates the native handle and builds a fresh wrapper, which re-reads all
			// attributes.
			return new StreamWrapper(CloneSelfNative(), owner);
		}

		public override string ToString()
		{
			return string.Format("Stream \"{0}\"", name);
		}

		protected virtual bool BuildValue()
		{
			return StreamParser.BuildValue(this, formatId, out value);
		}
	}

	public class RandomStreamWrapper : StreamWrapper
	{
		/// <summary>
		/// csRandomStream does not own this wrapper. size is read once in the constructor and is
		/// never refreshed.
		/// </summary>
		CsRandomStream csRandomStream;
		private long size;

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr GetPosition_IRandomStream(IntPtr self, ref Int64 position);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr SetPosition_IRandomStream(IntPtr self, Int64 position);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr GetSize_IRandomStream(IntPtr self, ref Int64 size);

		public RandomStreamWrapper(IntPtr self, ResourceWrapper owner) : base(self, owner)
		{
			try
			{
				BaseNativeException.Dispatch(GetSize_IRandomStream(this.self, ref size));
				csRandomStream = new CsRandomStream(this, false);
			}
			catch
			{
				SafeDispose();
				throw;
			}
		}

		protected override bool BuildValue()
		{
			// Native binary skips the parser; for other formats the raw stream is used only when
			// the parser returns false. This override always reports success.
			if (formatId == StreamFormatType.enNativeBinary)
			{
				value = csRandomStream;
			}
			else
			{
				if (!base.BuildValue())
				{
					value = csRandomStream;
				}
			}
			return true;
		}

		public override StreamWrapper Clone()
		{
			return new RandomStreamWrapper(CloneSelfNative(), owner);
		}

		public override string ToString()
		{
			return string.Format("RandomStream \"{0}\"", name);
		}

		public string ReadToEndEx()
		{
			return ReadToEndEx(null);
		}

		public string ReadToEndEx(Encoding encoding)
		{
			System.IO.StreamReader reader = null;

			if (encoding != null)
			{
				// With no encoding, StreamReader detects it from byte order marks. Reading starts
				// at the current native position. Disposing the reader closes csRandomStream,
				// which does nothing because it does not own this wrapper.
				reader = new System.IO.StreamReader(csRandomStream, encoding);
			}
			else
			{
				reader = new System.IO.StreamReader(csRandomStream, true);
			}

			string result;
			using (reader)
			{
				result = reader.ReadToEnd();
			}

			return result;
		}

        public Int64 Size
        {
            get
            {
                return size;
            }
        }

		public Int64 Position
		{
			get
			{
				Int64 position = 0;
				// Queried from the native side on every access, unlike Size.
				BaseNativeException.Dispatch(GetPosition_IRandomStream(self, ref position));
				return position;
			}
			set
			{
				BaseNativeException.Dispatch(SetPosition_IRandomStream(self, value));
			}
		}
	}
}
