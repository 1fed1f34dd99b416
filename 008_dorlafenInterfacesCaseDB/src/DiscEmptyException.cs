using System;

namespace dorlafen.Interfaces.CaseDB {
    /// <summary>
    /// Is used in storing/cleaning recent cases query when meeting undefined output disc.
    /// </summary>
    public class DiscEmptyException : Exception
    {
        /// <summary>
        /// Ordinary constructor.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="innerException">Inner exception object.</param>
        public DiscEmptyException(string message, Exception innerException) : base(message, innerException) { }
    }
}
