namespace RennoVia.Controls.Common
{
	/// <summary>
	/// Обработчик исключений.
	/// </summary>
	public delegate void ExceptionHandler(object sender, ExceptionEventArgs args);
}
