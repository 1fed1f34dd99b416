/*
 * Native exception with a fixed localized message and a settable mount point source, exposed
 * through IMountPointExceptionSource.
 */
using System;

using P2CModel.Model;
using P2CModel.NodesLogic;

namespace P2CModel.NativeWrappers
{
	public class NetworkConnectionException : BaseNativeException, IMountPointExceptionSource
	{
		public NetworkConnectionException(IntPtr self)
			: base(self, Model.Model.MainModel.ResourceManager.GetMessage("Exception.NetworkConnectionLost"))
		{
		}

		#region Private functions and properties

		/// <summary>
		/// Null until whoever catches the exception assigns it.
		/// </summary>
		private P2CModel.Nodes.Storage.MountPointNode source = null;

		public P2CModel.Nodes.Storage.MountPointNode Source
		{
			get
			{
				return source;
			}
			set
			{
				source = value;
			}
		}
		#endregion
	}
}
