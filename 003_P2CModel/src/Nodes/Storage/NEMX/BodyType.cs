namespace P2CModel.Nodes.Storage.NEMX
{
    /// <summary>
    /// Содержит типы тела сообщения
    /// </summary>
    public enum BodyType
    {
        /// <summary>
        /// Обычный текст.
        /// </summary>
        Plain = 0,
        /// <summary>
        /// Unicode.
        /// </summary>
        Unicode = 1,
        /// <summary>
        /// HTML.
        /// </summary>
        HTML = 2,
        /// <summary>
        /// RTF.
        /// </summary>
        RTF = 3
    }
}
