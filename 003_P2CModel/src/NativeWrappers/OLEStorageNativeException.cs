/*
 * Subtype of Win32FailNativeException that reuses its code-based message lookup.
 */
using System;


namespace P2CModel.NativeWrappers
{
	public class OLEStorageNativeException : Win32FailNativeException
	{
		public OLEStorageNativeException(IntPtr self)
			: base(self)
		{
		}
	}
}
