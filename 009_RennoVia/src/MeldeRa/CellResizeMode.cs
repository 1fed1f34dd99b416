using System;

namespace MeldeRa
{
	/// <summary>
	/// Режим изменения ячейки
	/// </summary>
	[Flags]
	public enum CellResizeMode 
	{
		/// <summary>
		/// Both is Height | Width, which is 3. Test single modes with a bitwise AND.
		/// </summary>
		None =0,
		/// <summary>
		/// Высота
		/// </summary>
		Height=1,
		/// <summary>
		/// Ширина
		/// </summary>
		Width =2,
		/// <summary>
		/// Высота и ширина
		/// </summary>
		Both=Height|Width

	}
}
