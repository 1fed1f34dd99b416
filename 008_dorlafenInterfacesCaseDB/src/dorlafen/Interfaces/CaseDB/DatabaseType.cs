namespace dorlafen.Interfaces.CaseDB
{
    /// <summary>
    /// The kind of hash database; stored in the database as its number (a TalleVio database
    /// writes 1). The NIST/NSRL and the WS/TalleVio names each stand for one kind.
    /// </summary>
    public enum DatabaseType
    {
        NIST = 0,
        NSRL_HashDB = NIST,
        NDSL = NIST,
        WS = 1,
        TheTallevio_DB = WS,
        WDSL = WS,
        HashSet_DB = 2
    }
}
