/*
 * Distinct exception type over a native error handle, adding no state of its own.
 */
using System;


namespace P2CModel.NativeWrappers
{
	public class BadAllocNativeException : BaseNativeException
	{
		public BadAllocNativeException(IntPtr self)
			: base(self)
		{
		}
	}
}
