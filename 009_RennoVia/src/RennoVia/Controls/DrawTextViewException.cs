using System;

namespace RennoVia.Controls
{
	/// <summary>
	/// Reports a failure while the text view draws.
	/// </summary>
	public class DrawTextViewException : System.Exception
	{
		public DrawTextViewException(string m, Exception inner) : base(m, inner) {}
	}
}
