namespace SourceLibrary.Windows.Forms
{
	/// <summary>
	/// Обработчик событий элемента дополнительной кнопки.
	/// </summary>
	public delegate void SubButtonItemEventHandler(object sender, SubButtonItemEventArgs e);
}
