namespace RennoVia.Controls.HexView
{
	/// <summary>
	/// Коррекция при нажатии стрелок уно - код&lt;-&gt;ansi
	/// </summary>
	public enum UnicodeFixOffset
	{
		/// <summary>
		/// The values are signed: ToLeft is the negation of ToRigth.
		/// </summary>
		ToLeft = -1,
		ToRigth = 1
	}
}
