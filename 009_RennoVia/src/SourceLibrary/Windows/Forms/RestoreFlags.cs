using System;

namespace SourceLibrary.Windows.Forms
{
	/// <summary>
	/// Флаги восстановления данных при сериализации
	/// </summary>
	[Flags]
	public enum RestoreFlags
	{
		/// <summary>
		///     Ничего не восстанавливать. Точка не является членом перечисления RestoreFlags.
		/// </summary>
		None        = 0x0000,
		/// <summary>
		///     Восстановить состояние окна. Состояние устанавливается
		/// только если оно не Node и не Minimized.
		/// </summary>
		WindowState = 0x0001,
		/// <summary>
		///     Восстановить размер окна. Устанавливается только если окно
		/// имеет стиль Sizable (флаг FormBorderStyle == Sizable)
		/// и не являетя Maximized.
		/// </summary>
		Size        = 0x0002,
		/// <summary>
		///     Восстановить позицию окна. Позиция не устанавливается
		/// если окно находиться в состоянии Maximized, либо если
		/// окно имеет значения Top и Left равные FormStartPosition.CenterParent
		/// или находиться в центре Desktop.
		/// </summary>
		Location    = 0x0004,
		/// <summary>
		///     Состояние окна в Minimized пренудительно меняется на Nomal.
		/// </summary>
		Minimized   = 0x0008,
	}
}
