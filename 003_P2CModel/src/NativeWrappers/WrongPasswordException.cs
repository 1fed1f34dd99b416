/*
 * Native error exception that carries one fixed localized message from the resources.
 */
using System;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
	public class WrongPasswordException : BaseNativeException
	{
		public WrongPasswordException(IntPtr self)
			: base(self, Model.Model.MainModel.ResourceManager.GetMessage("Exception.WrongPasswordException"))
		{
		}
	}
}
