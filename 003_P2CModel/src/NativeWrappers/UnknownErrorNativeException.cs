/*
 * Catch-all native exception type that adds no state of its own.
 */
using System;


namespace P2CModel.NativeWrappers
{
	public class UnknownErrorNativeException : BaseNativeException
	{
		public UnknownErrorNativeException(IntPtr self)
			: base(self)
		{
		}
	}
}
