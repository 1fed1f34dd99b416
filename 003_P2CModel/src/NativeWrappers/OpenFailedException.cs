/*
 * Native error exception whose message is one fixed localized resource text.
 */
using System;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
	public class OpenFailedException : BaseNativeException
	{
		public OpenFailedException(IntPtr self)
			: base(self, Model.Model.MainModel.ResourceManager.GetMessage("Exception.OpenFailedException"))
		{
		}
	}
}
