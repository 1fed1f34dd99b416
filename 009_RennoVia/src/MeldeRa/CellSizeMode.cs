namespace MeldeRa
{
	/// <summary>
	/// Тип изменения размера ячейки
	/// </summary>
	internal enum CellSizeMode
	{
		/// <summary>
		/// Ячейка
		/// </summary>
		Row=0,
		/// <summary>
		/// Столбец
		/// </summary>
		Col=1

	}
}
