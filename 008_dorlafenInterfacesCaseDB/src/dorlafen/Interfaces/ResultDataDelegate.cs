namespace dorlafen.Interfaces
{
    /// <summary>
    /// Receives one record read from a database, as the object the reader built.
    /// </summary>
    public delegate void ResultDataDelegate(object arg);
}
