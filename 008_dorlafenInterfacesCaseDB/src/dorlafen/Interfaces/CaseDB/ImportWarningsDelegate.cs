namespace dorlafen.Interfaces.CaseDB
{
    /// <summary>
    /// Receives a warning about a skipped row during a TalleVio import.
    /// </summary>
    public delegate void ImportWarningsDelegate(string message);
}
