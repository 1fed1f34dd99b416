namespace RennoVia.Controls.Common
{
	/// <summary>
	/// Удаление коллекции
	/// </summary>
	public delegate void CollectionClear();
	/// <summary>
	/// Изменение коллекции.
	/// </summary>
	public delegate void CollectionChange(int index,object value);
}
