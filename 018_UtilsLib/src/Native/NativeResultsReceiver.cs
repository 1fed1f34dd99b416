namespace UtilsLib.Native
{
    /// <summary>
    /// Класс предназначен для получения результатов из не управляемого кода
    /// </summary>
    public class NativeResultsReceiver
    {
        /// <summary>
        /// The receiver holds the delegate so that it is not collected while native code keeps a
        /// pointer to it.
        /// </summary>
        private NativeResultsHandler resultsHandler;

        /// <summary>
        /// конструктор класса
        /// </summary>
        /// <param name="handler">делегат вызова</param>
        public NativeResultsReceiver(NativeResultsHandler handler)
        {
            resultsHandler = handler;
        }

        /// <summary>
        /// Обработчик вызовов из не управляемого кода
        /// </summary>
        public NativeResultsHandler NativeHanlderMethod
        {
            get
            {
                return resultsHandler;
            }
        }
    }
}
