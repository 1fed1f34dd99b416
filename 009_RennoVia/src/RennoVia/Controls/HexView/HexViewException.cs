using System;

namespace RennoVia.Controls.HexView
{
	/// <summary>
	/// Thrown when the hex view is given a setting it does not accept.
	/// </summary>
	public class HexViewException : System.Exception
	{
		public HexViewException(string m) : base(m) {}
	}
}
