/*
 * Native error exception whose message is one fixed localized text.
 */
using System;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
	public class SharingViolationException : BaseNativeException
	{
		public SharingViolationException(IntPtr self)
			: base(self, Model.Model.MainModel.ResourceManager.GetMessage("Exception.SharingViolation"))
		{
		}
	}
}
