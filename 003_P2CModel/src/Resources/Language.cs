namespace P2CModel.Resources
{
    /// <summary>
    /// Ресурсная интернациональная локализация
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// Английский
        /// </summary>
        EN,
        /// <summary>
        /// Русский
        /// </summary>
        RU
    }
}
