/*
 * Native error exception that uses one fixed localized message.
 */
using System;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
	public class ReadOnlyException : BaseNativeException
	{
		public ReadOnlyException(IntPtr self)
			: base(self, Model.Model.MainModel.ResourceManager.GetMessage("Exception.ReadOnly"))
		{
		}
	}
}
