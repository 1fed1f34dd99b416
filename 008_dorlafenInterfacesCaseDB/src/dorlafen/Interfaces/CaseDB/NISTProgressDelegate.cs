namespace dorlafen.Interfaces.CaseDB
{
    /// <summary>
    /// Reports the NIST import position in the file; clearing retVal stops the import.
    /// </summary>
    public delegate void NISTProgressDelegate(long pos, long fileSize, ref bool retVal);
}
