namespace dorlafen.Interfaces
{
    /// <summary>
    /// An object whose children collection tells its listeners of an inserted or removed child.
    /// </summary>
    public interface ICallInsertRemove
    {
        event ICallInsertRemoveDelegate Insert;
        event ICallInsertRemoveDelegate Remove;
    }
}
