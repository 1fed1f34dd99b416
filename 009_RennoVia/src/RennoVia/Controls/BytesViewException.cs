using System;

namespace RennoVia.Controls
{
	/// <summary>
	/// Thrown when the hex view is set to, or meets, a bytes view it cannot show.
	/// </summary>
	public class BytesViewException : System.Exception
	{
		public BytesViewException() : base("Wrong bytes view") {}

		public BytesViewException(string m) : base(m) {}
	}
}
