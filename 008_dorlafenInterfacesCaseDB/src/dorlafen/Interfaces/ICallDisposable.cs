namespace dorlafen.Interfaces
{
    /// <summary>
    /// An object that tells its listeners when it is disposed.
    /// </summary>
    public interface ICallDisposable
    {
        event ICallDisposableDelegate Disposed;
    }
}
