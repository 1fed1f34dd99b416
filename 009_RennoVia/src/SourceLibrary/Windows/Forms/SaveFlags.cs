namespace SourceLibrary.Windows.Forms
{
	/// <summary>
	/// Флаги сохранения данных при сериализации
	/// </summary>
	public enum SaveFlags
	{
		/// <summary>
		///     Ничего не сохранять. Точка не является членом перечисления SaveFlags.
		/// </summary>
		None        = 0x0000,
		/// <summary>
		///     Сохранять Maximized состояние дочернего окна.
		/// </summary>
		ActiveMDIMaximized = 0x0001
	}
}
