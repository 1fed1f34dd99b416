namespace dorlafen.Interfaces
{
    /// <summary>
    /// Takes the object that changed.
    /// </summary>
    public delegate void ICallUpdatableDelegate(ICallUpdatable self);
}
