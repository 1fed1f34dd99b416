using System;

namespace RennoVia.Controls
{
	/// <summary>
	/// Reports a failure while the hex view draws.
	/// </summary>
	public class DrawHexViewException : System.Exception
	{
		public DrawHexViewException(string m) : base(m) {}

		public DrawHexViewException(string m, Exception inner) : base(m, inner) {}
	}
}
