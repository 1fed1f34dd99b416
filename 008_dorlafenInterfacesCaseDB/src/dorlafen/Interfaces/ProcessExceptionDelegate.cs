using System;

namespace dorlafen.Interfaces
{
    /// <summary>
    /// Receives an exception that a data provider caught and could not pass on by throwing.
    /// </summary>
    public delegate void ProcessExceptionDelegate(Exception ex);
}
