using System;

using P2CModel.Localization;

namespace P2CModel.NativeWrappers
{
	/// <summary>
	/// Native allocation failure.
	/// </summary>
	public class BadAllocNativeException : BaseNativeException
	{
		public BadAllocNativeException(IntPtr self)
			: base(self)
		{
		}
	}
}
