/*
 * Separate native exception type that adds no state of its own.
 */
using System;


namespace P2CModel.NativeWrappers
{
	public class NotSupportedNativeException : BaseNativeException
	{
		public NotSupportedNativeException(IntPtr self)
			: base(self)
		{
		}
	}
}
