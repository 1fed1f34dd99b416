namespace dorlafen.Interfaces
{
    /// <summary>
    /// The kind of hash database; stored in the database as its number.
    /// </summary>
    public enum DatabaseType
    {
        NIST,
        WS,
        NSRL_HashDB,
        TheTallevio_DB,
        HashSet_DB,
        NDSL,
        WDSL
    }
}
