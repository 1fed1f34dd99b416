namespace dorlafen.Interfaces.CaseDB
{
    /// <summary>
    /// Receives an error message from the NIST import running inside the database.
    /// </summary>
    public delegate void NISTErrorDelegate(string errorMessage);
}
