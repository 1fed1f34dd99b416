namespace dorlafen.Controls.Common
{
    /// <summary>
    /// Shared services of the controls: icons, error reporting and the texts of the messages.
    /// </summary>
    public static class ControlManager
    {
        private static readonly IconsKeeper iconsKeeper = new IconsKeeper();
        private static readonly ErrorObserver errorObserver = new ErrorObserver();
        private static readonly LanguageManager languageManager = new LanguageManager();

        public static IconsKeeper IconsKeeper { get { return iconsKeeper; } }
        public static ErrorObserver ErrorObserver { get { return errorObserver; } }
        public static LanguageManager LanguageManager { get { return languageManager; } }
    }
}
