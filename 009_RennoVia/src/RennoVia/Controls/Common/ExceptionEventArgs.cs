using System;

namespace RennoVia.Controls.Common
{

	/// <summary>
	/// Event data carrying an exception.
	/// </summary>
	public class ExceptionEventArgs : EventArgs
	{
		/// <summary>
		/// Stored exactly as passed; the constructor does not reject null.
		/// </summary>
		private Exception ex;
		public ExceptionEventArgs(Exception ex)
		{
			this.ex = ex;
		}

		public Exception Exeption
		{
			get
			{
				return ex;
			}
		}

	}
}
