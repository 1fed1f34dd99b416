/*
 * Numbered native exception whose Message is the text Parsers.ErrorMessage.Get returns for its
 * code, replacing the code-suffixed base form.
 */
using System;


namespace P2CModel.NativeWrappers
{
	public class Win32FailNativeException : BaseNumberException
	{
		public Win32FailNativeException(IntPtr self)
			: base(self)
		{
			win32Message = Parsers.ErrorMessage.Get(number);
		}

		#region Public functions and properties
		private string win32Message = "";

		public override string Message { get { return win32Message; } }
		#endregion
	}
}
