/*
 * StdNativeException subtype; its message is the localized lookup of the native text.
 */
using System;


namespace P2CModel.NativeWrappers
{
	public class RequiredPluginSetingsNativeException : StdNativeException
	{
		public RequiredPluginSetingsNativeException(IntPtr self)
			: base(self)
		{
		}
	}
}
