namespace SourceLibrary.Windows.Forms
{
	/// <summary>
	/// Описывает режим определения действия при нескольких действиях.
	/// </summary>
	public enum ButtonMultiSelectionMode
	{
		/// <summary>
		/// Выполнить действие доступное первым.
		/// </summary>
		InvokeFirstAction,
		/// <summary>
		/// Показать контекстное меню.
		/// </summary>
		ShowContextMenu
	}
}
