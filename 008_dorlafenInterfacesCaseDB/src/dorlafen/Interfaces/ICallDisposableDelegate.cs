namespace dorlafen.Interfaces
{
    /// <summary>
    /// Raised with the object that is being disposed.
    /// </summary>
    public delegate void ICallDisposableDelegate(ICallDisposable self);
}
