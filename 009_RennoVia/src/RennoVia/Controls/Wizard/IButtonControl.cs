using System;

namespace RennoVia.Controls.Wizard
{
	/// <summary>
	/// Панель управления
	/// </summary>
	interface IButtonControl
	{
		/// <summary>
		/// Each button has separate Visible and Enable flags, so a button can be shown while
		/// disabled, or enabled while hidden.
		/// </summary>
		bool VisibleNext {set; get;}
		bool VisibleBack {set; get;}
		bool VisibleCancel{set; get;}
		bool VisibleFinish {set; get;}
		/// <summary>
		/// The Enable flags are independent of the Visible flags above.
		/// </summary>
		bool EnableNext {set; get;}
		bool EnableBack {set; get;}
		bool EnableCancel {set; get;}
		bool EnableFinish {set; get;}
		/// <summary>
		/// Следующая страница
		/// </summary>
		event EventHandler NextClick;
		/// <summary>
		/// Предыдущая страница
		/// </summary>
		event EventHandler BackClick;
		/// <summary>
		/// Попросили закончить .Выход с сохр. данных
		/// </summary>
		event EventHandler FinishClick;
		/// <summary>
		/// Попросили закончить .Выход без сохр. данных
		/// </summary>
		event EventHandler CancelClick;
		/// <summary>
		/// Сменить текст в кнопке
		/// </summary>
		/// <param name="button">Кнопка.</param>
		/// <param name="text">Текст.</param>
		void ChangeTextButton(WizardButtons button,string text);
	}
}
