/*
 * Adapts a native random-access stream to the System.IO.Stream API so readers such as StreamReader
 * can consume it. RandomStreamWrapper builds a non-owning instance over itself, while Clone builds
 * owning instances around a cloned wrapper. Position and Seek go straight to the native position,
 * and Length reports the size the wrapper read once at its own construction.
 */
using System;
using P2CModel.Exceptions;

namespace P2CModel.NativeWrappers
{
	/// <summary>
	/// Read-only, seekable System.IO.Stream over a RandomStreamWrapper; every member locks
	/// syncStream, and failures are traced and reported as 0 rather than thrown, except in Read,
	/// which throws a connection error as Win32FailException and any other as IOException.
	/// </summary>
	public class CsRandomStream : System.IO.Stream, ICloneable
	{
		RandomStreamWrapper stream;
		/// <summary>
		/// When true, the constructor stores a clone of the given wrapper and Close disposes it, so
		/// the caller's wrapper is never disposed by this object; when false, Close leaves the
		/// wrapper open.
		/// </summary>
		bool takeOwnership;

		public CsRandomStream(RandomStreamWrapper stream, bool takeOwnership)
		{
			// syncStream is assigned by its field initializer, which runs before this constructor
			// body even though the field is declared below.
			lock(syncStream)
			{
				this.takeOwnership = takeOwnership;
				if (takeOwnership)
				{
					this.stream = (RandomStreamWrapper)stream.Clone();
				}
				else
				{
					this.stream = stream;
				}
			}
		}

		object syncStream = new Object();

		#region ICloneable Members

		public Object Clone()
		{
			// The clone always owns a separate cloned wrapper, so closing it leaves this
			// instance's wrapper open.
			return new CsRandomStream(stream, true);
		}

		#endregion

		#region Stream Members

		public override bool CanRead
		{
			get { return true; }
		}

		public override bool CanWrite
		{
			get { return false; }
		}

		public override bool CanSeek
		{
			get { return true; }
		}

		public override void Flush()
		{
		}

		/// <summary>
		/// SetLength, Flush and Write are empty, so calls to them are silently ignored; CanWrite
		/// reports false.
		/// </summary>
		public override void SetLength(long value)
		{
		}

		public override void Close()
		{
			lock (syncStream)
			{
				// Setting stream to null makes later members report 0 and makes a second Close do
				// nothing.
				if (takeOwnership && stream != null)
				{
                    stream.Dispose();
					stream = null;
				}
			}
		}


		public override long Length
		{
			get
			{
				lock (syncStream)
				{
					try
					{
						if (stream == null || stream.Disposed) return 0;

						// Size is the value cached when the wrapper was constructed, not a fresh
						// native query.
						return stream.Size;
					}
					catch (Exception e)
					{
						System.Diagnostics.Trace.WriteLine(new Exception("Exception in CsRandomStream.get_Length", e), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Error"));
					}
					return 0;
				}
			}
		}

		public override long Position
		{
			get
			{
				lock (syncStream)
				{
					try
					{
						if (stream == null || stream.Disposed) return 0;

						return stream.Position;
					}
					catch ( Exception e ) 
					{
						System.Diagnostics.Trace.WriteLine(new Exception("Exception in CsRandomStream.get_Position", e), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Error"));
					}

					return 0;
				}
			}
			set
			{
				lock (syncStream)
				{
					try
					{
						if (stream == null || stream.Disposed) return;

                        stream.Position = value;
					}
					catch (Exception e)
					{
						System.Diagnostics.Trace.WriteLine( new Exception("Exception in CsRandomStream.set_Position", e), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Error"));
					}
				}
			}
		}

		public override long Seek(long offset, System.IO.SeekOrigin origin)
		{
			lock (syncStream)
			{
				try
				{
					if (stream == null || stream.Disposed) return 0;

					// The target is computed here and the native side reports the result: with
					// Size 100, Seek(-10, End) sets position 90 and returns 90. A failure also
					// returns 0, the same value as a seek to the start.
					if (origin == System.IO.SeekOrigin.Current)
					{
						stream.Position = stream.Position + offset;
					}
					else if (origin == System.IO.SeekOrigin.End)
					{
						stream.Position = stream.Size + offset;
					}
					else
					{
						stream.Position = offset;
					}

					return stream.Position;
				}
				catch (Exception e) 
				{
					System.Diagnostics.Trace.WriteLine( new Exception("Exception in CsRandomStream.Seek", e), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Error"));
				}
				return 0;
			}
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			lock (syncStream)
			{
				int read = 0;
				try
				{
					if (stream == null || stream.Disposed) return 0;

					// read receives the count the native side wrote; 0 tells Stream consumers the
					// end was reached.
					stream.Read(buffer, offset, count, ref read);
				}
				catch (Win32FailNativeException e)
				{
					System.Diagnostics.Trace.WriteLine(new Exception("Exception in CsRandomStream.Read", e), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Error"));
                    // Connection errors become Win32FailException carrying the native error
                    // number, so callers can tell a lost connection from other I/O failures.
                    if (UtilsLib.Mount.ConnectionHelper.IsConnectionError(e.Number))
                    {
                        throw new P2CModel.Exceptions.Win32FailException(String.Format("Exception in CsRandomStream.Read : {0}", e.Message), (uint)e.Number);
                    }
					throw new System.IO.IOException("Exception in CsRandomStream.Read", e);
				}
				catch (Exception e)
				{
					System.Diagnostics.Trace.WriteLine(new Exception("Exception in CsRandomStream.Read", e), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Error"));
					throw new System.IO.IOException("Exception in CsRandomStream.Read", e);
				}

				return read;
			}
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
		}
		#endregion
	}
}
