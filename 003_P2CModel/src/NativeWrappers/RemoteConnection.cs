/*
 * Opens a native base connection to a remote host and port. The resulting handle is given to
 * Connection's lifecycle through Init and the Destroy override.
 */
using System;
using System.Runtime.InteropServices;

namespace P2CModel.NativeWrappers
{
	public class RemoteConnection : Connection
	{ 
		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr Create_CP2cBaseConnection(uint uiAddress, System.Int32 Port, ref IntPtr self);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr Destroy_CP2cBaseConnection(IntPtr self);

		public RemoteConnection(ConnectionManager connectionManager, String address, int port)
			: base(connectionManager, address, port)
		{
			this.port = port;
			// GetUintAddr returns the numeric address and fills ipaddress and hostName; the
			// display name prefers the host name when one was found.
			uiaddress = P2CModel.NativeWrappers.Connection.GetUintAddr(address, ref ipaddress, ref hostName);
			if (hostName != "")
				name = hostName;
			else
				name = ipaddress;

			try
			{
				BaseNativeException.Dispatch(Create_CP2cBaseConnection(uiaddress, this.port, ref self));
			}
			catch (StdNativeException e)
			{
				// For this native error the message is used as a format string with the IP address
				// and port; any other native error propagates unchanged.
				if (e.OriginalMessage == "RPC.ConnectionFailed")
				{
					throw new P2CNativeException(String.Format(e.Message, ipaddress, this.port));
				}
				else
				{
					throw;
				}
			}

			Init();
		}

		protected override void Destroy(IntPtr destroyPtr)
		{
			BaseNativeException.Dispatch(Destroy_CP2cBaseConnection(destroyPtr));
		}
	}
}
