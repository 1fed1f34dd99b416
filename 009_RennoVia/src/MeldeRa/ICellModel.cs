using System.Collections;

namespace MeldeRa
{
	/// <summary>
	/// Summary description for ICellModel.
	/// </summary>
	public interface ICellModel
	{
		/// <summary>
		/// Ячейка которую в данный момент редактируют.
		/// </summary>
		Cell EditCell
		{get;}

		/// <summary>
		/// Инициировать процесс установки нового значения
		/// </summary>
		/// <param name="p_Cell">ячейка для установки</param>
		/// <param name="p_StartEditValue">Значение для начала редактирования</param>
		void StartEdit(Cell p_Cell,object p_StartEditValue);

		/// <summary>
		/// Подтвердить изменение значения
		/// </summary>
		/// <returns>Выполнено успешно</returns>
		bool ApplyEdit();

		/// <summary>
		/// Закончить редактирование
		/// </summary>
		/// <param name="p_Cancel">Отменить изменение</param>
		/// <returns>Редактирование успешно окончено</returns>
		bool EndEdit(bool p_Cancel);

		/// <summary>
		/// Редактирует ли модель данные в данный момент
		/// </summary>
		bool IsEditing
		{get;}

		/// <summary>
		/// Доступно ли редактирование
		/// </summary>
		bool EnableEdit
		{get;set;}

		/// <summary>
		/// Очищает значение ячейки
		/// </summary>
		/// <param name="p_Cell">Ячейка для очистки</param>
		void ClearCell(Cell p_Cell);

		/// <summary>
		/// Устанавливает новое значение ячейки
		/// </summary>
		/// <param name="p_Cell">Ячейка для установки</param>
		/// <param name="p_NewValue">Новое значение</param>
		/// <returns>При успешной установке нового значения возвращается TRUE, если установка не выполнена,
		/// возвращается FALSE (как правило причиной невыполнения очистки является
		/// обламывающий резалт от одного из событий ValidatingValue (индекс ячейки)
		/// или Validating (экземпляр ячейки) - в этом случае отображение ячейки не меняется</returns>
		bool SetCellValue(Cell p_Cell,object p_NewValue);

		/// <summary>
		/// Проверяет возможность установки нового значения
		/// </summary>
		/// <param name="p_Value">Значение для проверки</param>
		/// <returns>TRUE - моет быть установлено, FALSE - нет</returns>
		bool IsValidValue(object p_Value);

		/// <summary>
		/// Событие, возникающее во время проверки - может ли быть установлено новое значение
		/// </summary>
		event ValidatingEventHandler ValidatingValue;

		/// <summary>
		/// Событие, возникающее когда нужно определить может ли быть отменено текущее действие
		/// </summary>
		event ValidatingCellEventHandler Validating;

		/// <summary>
		/// Событие, возникающее после того как редактирвоание было успешно закончено
		/// </summary>
        event CellEventHandler Validated;

		/// <summary>
		/// Проверяет возможность установки этого значения, если оно задано в виде string.
		/// Предполагается, что это значение вводилось пользоватлем через клавиатуру и оно
		/// имеет тип отличный от строки значения ячейки, например Integer
		/// </summary>
		/// <param name="p_strValue">Строка для установки</param>
		/// <returns>Строка может быть установлена?</returns>
		bool IsValidString(string p_strValue);

		/// <summary>
		/// Конвертирует строку в экземпляр типа данных ячейки
		/// предполагается, что p_strValue получено из пользоватлеьского ввода
		/// </summary>
		/// <param name="p_strValue">Строка для конвертации</param>
		/// <returns>Типизированное значение</returns>
		object StringToObject(string p_strValue);

		/// <summary>
		/// Конвертирует строку в экземпляр типа данных ячейки
		/// предполагается, что p_ObjValue является внутренний представлением типа данных модели
		/// </summary>
		/// <param name="p_ObjValue">Типизированное значение для конвертации</param>
		/// <returns>Строка</returns>
		string ObjectToString(object p_ObjValue);

		/// <summary>
		/// Read-only, so callers can query it but cannot switch it. The interface also offers
		/// IsValidString, StringToObject and ObjectToString for keyboard text, and ExportValue and
		/// ImportValue for exported text. The shown contract does not tie any of them to this flag,
		/// so check the implementation before skipping them when it is false.
		/// </summary>
		bool SupportStringConversion{get;}

		/// <summary>
		/// Takes an object and returns a string, like ObjectToString and ExportValue. These are
		/// separate members, so an implementation may give different text for the same value. The
		/// name is spelled Rappresentation, and callers and implementers must use that exact
		/// spelling.
		/// </summary>
		string GetStringRappresentation(object p_Value);

		/// <summary>
		/// Возвращает строку, харктеризующую значение как NULL
		/// </summary>
		string NullString
		{get;}

		/// <summary>
		/// Возвращает строку, харктеризующую значение как Error
		/// </summary>
		string ErrorString
		{get;}

		/// <summary>
		/// Проверяет строку на то, является ли она значением NULL
		/// </summary>
		/// <param name="p_str">Строка для проверки</param>
		/// <returns>TRUE - если строка определена как Null</returns>
		bool IsNullString(string p_str);

		/// <summary>
		/// Проверяет строку на то, является ли она значением Error
		/// </summary>
		/// <param name="p_str">Строка для проверки</param>
		/// <returns>TRUE - если строка определена как Error</returns>
		bool IsErrorString(string p_str);

		/// <summary>
		/// Возвращает список значений по умолчанию, доступных для данной модели
		/// </summary>
		System.Collections.ICollection StandardValues
		{get;}

		/// <summary>
		/// Экспортирует значение данных в строковой формат
		/// </summary>
		/// <param name="p_ObjValue">Внутренний объект для convert</param>
		/// <returns>Строковую представление data</returns>
		string ExportValue(object p_ObjValue);

		/// <summary>
		/// Импортирует значение данных из строкового формата
		/// </summary>
		/// <param name="p_strImport">Строковую представление data</param>
		/// <returns>Внутренний объект</returns>
		object ImportValue(string p_strImport);
	}
}
