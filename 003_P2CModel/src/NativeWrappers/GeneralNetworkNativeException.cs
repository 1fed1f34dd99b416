/*
 * Native exception that replaces the base message with one fixed localized text.
 */
using System;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
	public class GeneralNetworkNativeException : BaseNativeException
	{
		public GeneralNetworkNativeException(IntPtr self)
			: base(self)
		{
			// The text is looked up in the body rather than passed to base, so Message is
			// overridden to return it.
			mes = Model.Model.MainModel.ResourceManager.GetMessage("Exception.AgentDisconnected");
		}

		#region Public functions and properties
		private string mes;

		public override string Message { get { return mes; } }
		#endregion
	}
}
