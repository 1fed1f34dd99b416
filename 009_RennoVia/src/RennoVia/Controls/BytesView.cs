namespace RennoVia.Controls
{
	/// <summary>
	/// Определяет число байт в с которыми осуществляется работа
	/// как единым целым.
	/// </summary>
	public enum BytesView
	{
		/// <summary>
		/// По одному байту.
		/// </summary>
		OneByte = 1,
		/// <summary>
		/// Два байта.
		/// </summary>
		TwoBytes = 2,
		/// <summary>
		/// 4 байта - 32 бита.
		/// </summary>
		FourBytes = 4,
		/// <summary>
		/// The plain hex view, one byte at a time (another name of OneByte).
		/// </summary>
		Hexadecimal = OneByte
	}
}
