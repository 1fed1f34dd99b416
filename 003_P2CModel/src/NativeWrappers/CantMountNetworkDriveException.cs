/*
 * Native error exception whose message is the resource manager's localized text for one fixed key.
 */
using System;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
	public class CantMountNetworkDriveException : BaseNativeException
	{
		public CantMountNetworkDriveException(IntPtr self)
			: base(self, Model.Model.MainModel.ResourceManager.GetMessage("Exception.CantMountNetworkDriveException"))
		{
		}
	}
}
