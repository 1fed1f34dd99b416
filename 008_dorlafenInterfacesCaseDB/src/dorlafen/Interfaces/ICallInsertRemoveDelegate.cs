namespace dorlafen.Interfaces
{
    /// <summary>
    /// Raised with the child that was inserted or removed.
    /// </summary>
    public delegate void ICallInsertRemoveDelegate(ICallInsertRemove node);
}
