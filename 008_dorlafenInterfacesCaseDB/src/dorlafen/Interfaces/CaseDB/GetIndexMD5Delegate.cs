namespace dorlafen.Interfaces.CaseDB
{
    /// <summary>
    /// Receives one indexed MD5; clearing _continue stops the enumeration.
    /// </summary>
    public delegate void GetIndexMD5Delegate(IndexMd5 md5, ref bool _continue);
}
