namespace RennoVia.Controls.TalnelorTreeView
{
	/// <summary>
	/// Регион ноды
	/// </summary>
	public enum NodeRegion
	{
		/// <summary>
		/// Регион кнопочки для расскрытия Expand\Collapse
		/// </summary>
		NR_EXPAND_COLLAPSE = 0x00,
		/// <summary>
		/// Регион картинки
		/// </summary>
		NR_PICTURE,
		/// <summary>
		/// Регион CheckBox'a
		/// </summary>
		NR_CHECKBOX,
		/// <summary>
		/// Регион текста
		/// </summary>
		NR_TEXT
	}
}
