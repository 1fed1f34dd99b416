/*
 * Base for native exceptions that carry an integer code, which is read from the native object once
 * during construction and appended to the message.
 */
using System;
using System.Runtime.InteropServices;


namespace P2CModel.NativeWrappers
{
	public abstract class BaseNumberException : StdNativeException
	{
		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		private static extern Int32 GetNumber_BaseNumberException(IntPtr self);

		public BaseNumberException(IntPtr self)
			: base(self)
		{
			// The base constructor has already run, so the code is read once here and cached,
			// never re-read.
			number = GetNumber_BaseNumberException(self);
		}

		#region Public functions and properties
		protected int number;

		public int Number { get { return number; } }

		/// <summary>
		/// Example: a base message "Open" and code 5 give "Open - code : 5"; subclasses that
		/// override Message replace this form.
		/// </summary>
		public override string Message { get { return String.Format("{0} - code : {1}", base.Message, number); } }
		#endregion
	}
}
