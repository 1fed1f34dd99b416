namespace UtilsLib.Utills
{
    /// <summary>
    /// Text helpers for showing stored values on one line.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// Replaces carriage returns and line feeds with spaces; null stays null.
        /// </summary>
        public static string ReplaceCarret(string text)
        {
            if (text == null)
                return null;
            return text.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}
