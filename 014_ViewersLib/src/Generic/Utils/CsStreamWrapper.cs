/*
 * Exposes a .NET Stream to native converter code as a native input stream. The constructor wraps
 * five private methods in delegates, keeps them in fields and hands them to
 * CsInputStream_CreateInstance. Native code then calls back for length, seek, position, read and
 * readability; each callback catches every exception and returns an ErrCode instead.
 * NativeViewerStream is the handle to pass to native functions, and Dispose deletes that native
 * instance.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ViewersLib.Generic.Utils
{
	public class CsStreamWrapper : System.IDisposable
	{
		/// <summary>
		/// Values are implicit, from None as 0 to CanReadFnFailed as 5, so the members cannot be
		/// reordered.
		/// </summary>
		private enum ErrCode
		{ // значения должны совпадать с виндосными "ErrCode".
			None,
			LengthFnFailed,
			SeekFnFailed,
			PosFnFailed,
			ReadFnFailed,
			CanReadFnFailed
		} 
		
		
		
		private delegate ErrCode CsStreamLengthDelegate(ref long lngRes);
		private delegate ErrCode CsStreamSeekDelegate(ref long lngRes, long offset, Int32 seekOrigin);
		private delegate ErrCode CsStreamPosDelegate(ref long lngRes);
		private delegate ErrCode CsStreamReadDelegate(ref Int32 intRes, long offset, IntPtr ptBuffer, Int32 count);
		private delegate ErrCode CsStreamCanReadDelegate(ref Int32 intRes);
		
        [DllImport("ConverterLib.dll")]
        static extern IntPtr CsInputStream_CreateInstance(
            CsStreamLengthDelegate lengthDelegate, 
            CsStreamSeekDelegate seekDelegate, 
            CsStreamPosDelegate positionDelegate, 
            CsStreamReadDelegate readDelegate, 
            CsStreamCanReadDelegate canReadDelegate 
    	);

        [DllImport("ConverterLib.dll")]
        static extern IntPtr CsInputStream_DeleteInstance(IntPtr inst);

		/// <summary>
		/// Возвращает instanceId нативного потока, который был создан при помощи C#.
		/// </summary>
		public IntPtr NativeViewerStream
		{
			get { return csStreamNative; }
		}

		private ErrCode CsStream_Length(ref long lngRes)
		{
			ErrCode ocRes = ErrCode.None;
			try
			{
				lngRes = locStream.Length;
			}
			catch (System.Exception Ex)
			{
				ocRes = ErrCode.LengthFnFailed;
			}
			return ocRes;
		}
		private ErrCode CsStream_Seek(ref long lngRes, long offset, Int32 origin)
		{
			ErrCode ocRes = ErrCode.None;
			// Native origin 0 seeks from the beginning and every other value seeks from the
			// current position; SeekOrigin.End is never used.
			SeekOrigin enSeekOrigin = (origin == 0 ? SeekOrigin.Begin : SeekOrigin.Current);

			try
			{
				lngRes = locStream.Seek(offset, enSeekOrigin);
			}
			catch (System.Exception Ex)
			{
				ocRes = ErrCode.SeekFnFailed;
			}

			return ocRes;
		}

		private ErrCode CsStream_Pos(ref long lngRes)
		{
			ErrCode ocRes = ErrCode.None;
			try
			{
				lngRes = locStream.Position;
			}
			catch (System.Exception Ex)
			{
				ocRes = ErrCode.PosFnFailed;
			}
			return ocRes;
		}

		private ErrCode CsStream_Read(ref Int32 intRes, long offset, IntPtr ptBuffer, Int32 count)
		{
			ErrCode ocRes = ErrCode.None;
			try
			{
				// An offset of -1 reads at the current position; any other offset is an absolute
				// position set before reading.
				if (offset != -1)
				{ //pos
					locStream.Seek(offset, SeekOrigin.Begin);
				}
				// The buffer only grows, to the largest count requested so far, starting from 1024
				// bytes.
				if (count > readBuffer.Length)
					readBuffer = new byte[count];

				// intRes reports how many bytes the stream actually returned.
				intRes = locStream.Read(readBuffer, 0, count);
				Marshal.Copy(readBuffer, 0, ptBuffer, count);
			}
			catch (System.Exception Ex)
			{
				ocRes = ErrCode.ReadFnFailed;
			}

			return ocRes;
		}

		private ErrCode CsStream_CanRead(ref Int32 intRes)
		{
			ErrCode ocRes = ErrCode.None;
			try
			{
				intRes = locStream.CanRead ? 1 : 0;
			}
			catch (System.Exception Ex)
			{
				ocRes = ErrCode.CanReadFnFailed;
			}
			return ocRes;
		}

		private System.IO.Stream locStream;

		private Byte[] readBuffer;

		/// <summary>
		/// Holding the delegates in fields keeps the ones given to native code referenced, and so
		/// not collected, for the wrapper's lifetime.
		/// </summary>
		private CsStreamLengthDelegate lengthDelegate;
		private CsStreamSeekDelegate seekDelegate;
		private CsStreamPosDelegate posDelegate;
		private CsStreamReadDelegate readDelegate;
		private CsStreamCanReadDelegate canReadDelegate;

		private IntPtr csStreamNative;

		public CsStreamWrapper(System.IO.Stream baseStream)
		{
            locStream = baseStream;

			lengthDelegate = new CsStreamLengthDelegate(CsStream_Length);
			seekDelegate = new CsStreamSeekDelegate(CsStream_Seek);
			posDelegate = new CsStreamPosDelegate(CsStream_Pos);
			readDelegate = new CsStreamReadDelegate(CsStream_Read);
			canReadDelegate = new CsStreamCanReadDelegate(CsStream_CanRead);

			readBuffer = new byte[1024];

			csStreamNative = CsInputStream_CreateInstance(
				lengthDelegate,
				seekDelegate,
				posDelegate,
				readDelegate,
				canReadDelegate
			);
		}
		
		/// <summary>
		/// Deletes only the native instance; the wrapped stream is not disposed here.
		/// </summary>
		public void Dispose()
		{
			CsInputStream_DeleteInstance(csStreamNative);
		}
	}

}
