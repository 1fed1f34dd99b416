/*
 * Numbered native exception that keeps the base code-suffixed message.
 */
using System;


namespace P2CModel.NativeWrappers
{
	public class OINativeException : BaseNumberException
	{
		public OINativeException(IntPtr self)
			: base(self)
		{
		}
	}
}
