/*
 * Numbered native exception that keeps the base message with its code appended.
 */
using System;


namespace P2CModel.NativeWrappers
{
	public class WrongParamsNativeException : BaseNumberException
	{
		public WrongParamsNativeException(IntPtr self)
			: base(self)
		{
		}
	}
}
