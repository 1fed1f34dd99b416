/*
 * Numbered native exception whose message is the base text plus its code.
 */
using System;


namespace P2CModel.NativeWrappers
{
	public class NotSupportedVersionException : BaseNumberException
	{
		public NotSupportedVersionException(IntPtr self)
			: base(self)
		{
		}
	}
}
