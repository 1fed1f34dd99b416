namespace dorlafen.Interfaces
{
    /// <summary>
    /// An object that tells its listeners when it changed (reloaded, renamed and so on).
    /// </summary>
    public interface ICallUpdatable
    {
        event ICallUpdatableFlagDelegate Update;
    }
}
