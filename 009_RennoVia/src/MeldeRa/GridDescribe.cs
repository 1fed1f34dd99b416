using System;

namespace MeldeRa
{
	/// <summary>
	/// Описывает режим сортировки ячейки
	/// </summary>
	public enum GridSortMode
	{
		/// <summary>
		/// Без сортировки
		/// </summary>
        None,
		/// <summary>
		/// По возрастанию
		/// </summary>
        Ascending,
		/// <summary>
		/// По убыванию
		/// </summary>
		Descending
	}

	/// <summary>
	/// Описывает какой режим редактироания данных разрешен
	/// </summary>
	[Flags]
	public enum EditableMode 
	{

		/// <summary>
		/// Редактироавние запрещено
		/// </summary>
		None	=0,
		/// <summary>
		/// Редактирование по F2 
		/// </summary>
		F2Key	=1,
		/// <summary>
		/// Редактирование по двойному клику мыши
		/// </summary>
		DoubleClick=2,
        /// <summary>
        /// Редактирование по единичному клику мыши
        /// </summary>
        SingleClick = 4,
        /// <summary>
        /// Разрешить редактировать при вводе любого символа
        /// EnableReserverTab - при активной опции нажатие [TAB]
        /// переводит ячейку в режим редактирования.
        /// </summary>
        AnyKey = 8,
		/// <summary>
		/// Редактирвоания при установки фокуса
		/// </summary>
		Focus  =16
	}

    /// <summary>
	/// Определяет режим выделения при user режиме
	/// </summary>
	public enum GridSelectionMode
	{
		/// <summary>
		/// Выделена может быть только ячейка
		/// </summary>
		Cell=1,
		/// <summary>
		/// Выделенным может быть только коректный Range горизонтально
		/// </summary>
		Row=2,
		/// <summary>
		/// Выделенным может быть только коректный Range вертикально
		/// </summary>
		Col=3
	}

	/// <summary>
	/// Ряд возможных действий при кликании на широкий край ячейки дл
	/// включения или отключения контекстного менюшки
	/// объекта MeldeRaContextMenuProvider
	/// </summary>
	[Flags]
	public enum GridContextMenu 
	{
		/// <summary>
		/// Запрещены все действия
		/// </summary>
		None                 =0x00,
		/// <summary>
		/// Разрешено менять ширину столбцов
		/// </summary>
		ColumnResize	     =0x01,
		/// <summary>
		/// Разрешено менять высоту ряда
		/// </summary>
		RowResize       =0x02,
		/// <summary>
		/// Включить автоподнастройка высоты по данным
		/// </summary>
		AutoSize       =0x04,
		/// <summary>
		/// Разрешено очищать выделенные ячейки
		/// </summary>
		ClearSelection       =0x08,
		/// <summary>
		/// Разрешено менять размер столбца и ряда
		/// </summary>
		CopyPasteSelection=0x10
	}
}
