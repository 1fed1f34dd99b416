/*
 * Native exception whose text is fetched from the native object through a string-receiver callback
 * and then used as a resource key for localization.
 */
using System;
using System.Runtime.InteropServices;


using UtilsLib.Native;
using ViewersLib.Generic.Utils;

namespace P2CModel.NativeWrappers
{
	public class StdNativeException : BaseNativeException
	{
		#region DLLImports

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		private static extern void What_StdException(IntPtr self,
			StringReceiverHandler stringReceiverHandler);
		#endregion

		public StdNativeException(IntPtr self)
			: base(self)
		{
			UniStringReceiver receiver = new UniStringReceiver();
			What_StdException(self, receiver.ReceiveHandler);
			// The raw native text is kept in OriginalMessage, while Message returns the result of
			// looking that text up as a key.
			originalMessage = receiver.String;
			mes = Model.Model.MainModel.ResourceManager.GetMessage(originalMessage);
		}

		#region Public functions and properties
		private string mes = "";
		private string originalMessage = "";

		public override string Message { get { return mes; } }
		public string OriginalMessage { get { return originalMessage; } }
		#endregion
	}
}
