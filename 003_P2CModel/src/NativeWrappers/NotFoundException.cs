/*
 * Native error exception carrying the localized text of one fixed resource key.
 */
using System;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
	public class NotFoundException : BaseNativeException
	{
		public NotFoundException(IntPtr self)
			: base(self, Model.Model.MainModel.ResourceManager.GetMessage("Exception.NotFound"))
		{
		}
	}
}
