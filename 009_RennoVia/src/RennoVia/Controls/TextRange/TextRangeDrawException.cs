using System;
using System.Windows.Forms;

namespace RennoVia.Controls.TextRange
{
	/// <summary>
	/// Text exception
	/// </summary>
	public class TextRangeDrawException : System.Exception
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public TextRangeDrawException() : base("Text range draw error") {}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="m">Message</param>
		public TextRangeDrawException(string m) : base(m) {}
	}
}
