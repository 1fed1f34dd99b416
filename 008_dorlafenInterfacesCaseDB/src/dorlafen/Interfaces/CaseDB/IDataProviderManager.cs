using dorlafen.Interfaces;

namespace dorlafen.Interfaces.CaseDB
{
    /// <summary>
    /// Creates and opens case and hash databases, and passes on the NIST import callbacks.
    /// </summary>
    public interface IDataProviderManager
    {
        event NISTErrorDelegate NISTError;
        event NISTProgressDelegate NISTProgress;
        event ProcessExceptionDelegate ProcessException;
        void CreateDatabase(string dbPath);
        IDataProvider Open(string dbPath);
        ITalleVioProvider OpenTallevioDatabase(string dbPath);
    }
}
