/*
 * Separate exception type for one native error kind; it adds no state of its own.
 */
using System;

namespace P2CModel.NativeWrappers
{
	public class InterruptedException : BaseNativeException
	{
		public InterruptedException(IntPtr self)
			: base(self)
		{
		}
	}
}
