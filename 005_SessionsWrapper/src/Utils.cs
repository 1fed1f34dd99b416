/*
 * Static helpers over the native library. One copies CheckPoint structs from native memory into a
 * list, and the other forwards to the native GetSignatureLength with the Cdecl convention.
 */
namespace SessionsWrapper
{
	using System;
	using System.Runtime.InteropServices;
    using System.Collections;

	public class Utils
	{
		[DllImport( "TarpanSessionsNative.dll", EntryPoint = "GetSignatureLength", CallingConvention = CallingConvention.Cdecl )]
		internal static extern int _GetSignatureLength( [In] byte[] source, string encoding, int count );

		/// <summary>
		/// Steps by the marshaled CheckPoint size of two longs, 16 bytes, so size 3 reads at ptr,
		/// ptr+16 and ptr+32. The block is not freed here, and a size of 0 or less adds nothing.
		/// </summary>
		public static void AppendCheckPoints( ArrayList  list, IntPtr ptr, int size ) {
			for( int i = 0; i < size; i++ ) {
				CheckPoint point = (CheckPoint)Marshal.PtrToStructure( ptr, typeof(CheckPoint));
				list.Add( point );
				ptr = new IntPtr( ptr.ToInt64() + Marshal.SizeOf( point )  );
			}
		}


		public static int GetSignatureLength( byte[] source, string encoidng, int count ) {
			return _GetSignatureLength( source, encoidng, count );
		}
	}
}
