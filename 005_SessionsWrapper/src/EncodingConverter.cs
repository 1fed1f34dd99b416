/*
 * Wraps Cdecl exports of the native session library that convert bytes in a named encoding or code
 * page to Unicode, and report the byte widths of an encoding's characters. Each conversion
 * receives a native buffer pointer through a ref IntPtr and returns a byte count. When that count
 * is positive, the managed side copies that many bytes into a new array and frees the native
 * buffer with FreeCoTaskMem. The two name-based conversions wrap exceptions in "Converting
 * failed". The code-page variant throws when nothing is returned.
 */
using System;
using System.Runtime.InteropServices;

namespace SessionsWrapper
{
	/// <summary>
	/// Wrapper for native encoding conversion functions;
	/// </summary>
	public class EncodingConverter 
	{
    	[DllImport ("TarpanSessionsNative.dll", EntryPoint="Convert", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int Convert([In,Out] byte[] source, ref IntPtr target, string encoding, Int32 count);

    	[DllImport ("TarpanSessionsNative.dll", EntryPoint="ConvertByUChars", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ConvertByUChars([In,Out] byte[] source, ref IntPtr target, string encoding, Int32 count, Int32 charsCount);

    	[DllImport ("TarpanSessionsNative.dll", EntryPoint="ConvertCP", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ConvertCP([In,Out] byte[] source, ref IntPtr target, Int32 codepage, Int32 count);

		[DllImport ("TarpanSessionsNative.dll", EntryPoint="GetMinCharSize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int _GetMinCharSize(string encoding);
		
    	[DllImport ("TarpanSessionsNative.dll", EntryPoint="GetMaxCharSize", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int _GetMaxCharSize(string encoding);
		
    	[DllImport ("TarpanSessionsNative.dll", EntryPoint="GetSourceOffset", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int _GetSourceOffset([In,Out] byte[] source, string encoding, Int32 charsOffset, Int32 sourceLength);

    	[DllImport ("TarpanSessionsNative.dll", EntryPoint="GetSourceUCharsOffset", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int _GetSourceUCharsOffset([In,Out] byte[] source, string encoding, Int32 bytesOffset, Int32 sourceLength);

		/// <summary>
		/// Returns bytes of the source, which is encoded in specified encoding and converted to unicode;
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <param name="encoding"></param>
		/// <param name="count"></param>
		/// <returns>Count of returned bytes</returns>
		public static Int32 ConvertToUnicode(byte[] source, out byte[] target, string encoding, Int32 count)
		{
			// The native call overwrites this pointer with its output buffer; it is read only when
			// ret is positive.
			IntPtr target2 = new IntPtr(1); 
			Int32 ret = 0;

			target = null;
			try
			{
				ret = Convert(source, ref target2, encoding, count);

				// When ret is zero or negative, target stays null, no copy or free happens and ret
				// is still returned to the caller.
				if(ret > 0)
				{
					target = new byte[ret];
					Marshal.Copy(target2, target, 0, ret);
					Marshal.FreeCoTaskMem(target2);
				}
			}
			catch(Exception e)
			{
				// Exceptions raised by the interop call or the copy are rethrown with the original
				// as inner exception.
				throw new Exception("Converting failed", e);
			}

			return ret;
		}

		public static Int32 ConvertToUnicodeByUChars(byte[] source, out byte[] target, string encoding, Int32 count, Int32 charsCount)
		{
			IntPtr target2 = new IntPtr(1); 
			Int32 ret = 0; 

			target = null;
			try
			{
				// Same flow as ConvertToUnicode, but charsCount is also passed to the native side.
				ret = ConvertByUChars(source, ref target2, encoding, count, charsCount);

				if(ret > 0)
				{
					target = new byte[ret];
					Marshal.Copy(target2, target, 0, ret);
					Marshal.FreeCoTaskMem(target2);
				}
			}
			catch(Exception e)
			{
				throw new Exception("Converting failed", e);
			}

			return ret;
		}

		public static Int32 ConvertToUnicode(byte[] source, out byte[] target, Int32 codepage, Int32 count)
		{
			IntPtr target2 = new IntPtr(1);
			Int32 ret = ConvertCP(source, ref target2, codepage, count);
			
			// Unlike the name-based overloads, a result that is not positive throws instead of
			// returning with a null target.
			if(ret > 0)
			{
				target = new byte[ret];
				Marshal.Copy(target2, target, 0, ret);
				Marshal.FreeCoTaskMem(target2);
			}
			else
			{
				throw new Exception("Converting failed");
			}
			
			return ret;
		}

		# region Facilities

		/// <summary>
		/// returns max count number of bytes per character
		/// </summary>
		public static Int32 GetMaxCharSize(string encoding)
		{
			// Used with GetMinCharSize to tell whether an encoding has fixed-width characters.
			return _GetMaxCharSize(encoding);
		}
		
		public static Int32 GetMinCharSize(string encoding)
		{
			return _GetMinCharSize(encoding);
		}
		
		# endregion
	}
}
