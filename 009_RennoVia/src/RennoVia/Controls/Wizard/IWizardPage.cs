using System;

namespace RennoVia.Controls.Wizard
{
	// Интерфейс для страниц мастера.
	public interface IWizardPage
	{
		// заходит на страницу.
		void OnEnterPage(EventArgs args,int PrevPage);
        // уходит со страницы
        void OnLeavePage(EventArgs args);
        // Нажали кнопки далее
        void OnNext(EventArgs args,ref int pageNext);
		// Нажали кнопку назад
		void OnBack(EventArgs args,ref int pageNext);
        // Нажали кнопку отмена или закрыли бех сохранения формы
        void OnCancel(EventArgs args);
        // события
		event EventHandler EnterPage;
		/// <summary>
		/// Each event shares its name with one of the On methods above: EnterPage, LeavePage,
		/// Cancel, Next and Back.
		/// </summary>
		event EventHandler LeavePage;
		event EventHandler Cancel;
		event EventHandler Next;
		event EventHandler Back;
        // св-ва


        // страница перехода по нажатию на кнопку Назад
        int BackPage
        {
            // BackPage and NextPage hold page numbers as int, the same type as pageNext in OnBack
            // and OnNext.
            get;
            set;
        }
        // страница перехода по нажатию на кнопку Далее
        int NextPage
        {
            get;
            set;
        }
        // Постоянное имя страницы
        int SymbolicName
        {
            get;
            set;
        }
        // Видны ли кнопки на странице. False - скрыты
        bool VisibleWizardPage
        {
            get;
            set;
        }
        /// <summary>
        /// Settable, so the owning WizardControl can be assigned after the page is created.
        /// </summary>
        WizardControl Wizard
        {
            get;
            set;
        }
    }
}
