using System.IO;
using System.Text;

namespace RennoVia.Controls
{
	/// <summary>
	/// Структура описывает начало в конец найденного текста.
	/// </summary>
	public struct FindText
	{
		/// <summary>
		/// The match covers index up to index + length - 1. For example, index 10 with length 4
		/// covers 10 to 13.
		/// </summary>
		public int index;
		public int length;
	}

	/// <summary>
	/// Описание направлений поиска данных.
	/// </summary>
	public enum SearchDirection
	{
		/// <summary>
		/// Backward is the negation of Forward.
		/// </summary>
		Forward = 1,
		Backward = -1,
		/// <summary>
		/// Another name of Forward: down the stream.
		/// </summary>
		Down = Forward
	}

	/// <summary>
	/// В каких позициях осуществлять чтение данных.
	/// </summary>
	public enum SearchPosition
	{
		/// <summary>
		/// Begin is 0, so it is the default value.
		/// </summary>
		Begin = 0,
		End = 1,
		StartingPoint = 2,
		NextPoint = 3,
		/// <summary>
		/// Outcomes of a search in the stream views: a match found, or every match visited.
		/// </summary>
		FOUND = 4,
		ENDFILE = 5
	}

	/// <summary>
	/// Описывает тип поиска.
	/// </summary>
	public enum TypeSearch
	{
		/// <summary>
		/// None is 2, not 0, so default(TypeSearch) is Wildcard.
		/// </summary>
		Wildcard = 0,
		RegularExpression = 1,
		None = 2,
		/// <summary>
		/// Another name of None: the bytes are searched as they are, with no pattern syntax.
		/// </summary>
		Binary = None
	}

	/// <summary>
	/// Интерфейс поиска.
	/// </summary>
	interface ISearchable
	{
		/// <summary>
		/// Направление поиска.
		/// </summary>
		SearchDirection Direction
		{
			get;
			set;
		}

		long SearchPosition
		{
			get;
			set;
		}

		/// <summary>
		/// Результат последнего поиска.
		/// </summary>
		long SearchResult
		{
			get;
		}

		/// <summary>
		/// Поиск первого совпадения.
		/// </summary>
		/// <param name="whatSearch">Искомые данные.</param>
		/// <param name="encoding">Кодировка.</param>
		/// <returns>Оффсет найденных данных.</returns>
		int SearchFirst(byte[] whatSearch, Encoding encoding);

		/// <summary>
		/// Поиск следующего совпадения.
		/// </summary>
		/// <returns>Оффсет найденных данных.</returns>
		int SearchNext();	 
	}

	/// <summary>
	/// Интерфейс, транспортный средств.
	/// </summary>
	interface IStreamBase
	{
		/// <summary>
		/// Поток который читает и в который пишет контрол.
		/// </summary>
		Stream Stream
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Интерфейс для осуществления перехода на позицию.
	/// </summary>
	interface IPositioner
	{
		/// <summary>
		/// Осуществить переход на позицию.
		/// </summary>
		void GoTo();
	}

	/// <summary>
	/// Тип перехода на позицию.
	/// </summary>
	public enum GoToType
	{
		/// <summary>
		/// Default is 0, so an unset value means Default.
		/// </summary>
		Default = 0,
		Hex,
		Text
	}

	/// <summary>
	/// Коррекция при нажатии стрелок уно - код&lt;-&gt;ansi
	/// </summary>
	public enum UnicodeFixOffset
	{
		ToLeft = -1,
		ToRigth = 1
	}
}
