using System;

using P2CModel.Localization;

namespace P2CModel.NativeWrappers
{
	/// <summary>
	/// Native error with numeric code.
	/// </summary>
	public class OINativeException : BaseNumberException
	{
		public OINativeException(IntPtr self)
			: base(self)
		{
		}
	}
}
