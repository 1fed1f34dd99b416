namespace dorlafen.Interfaces
{
    /// <summary>
    /// Raised with the changed object; supress asks listeners to hold back their refresh and
    /// waitForAll to wait for the other listeners.
    /// </summary>
    public delegate void ICallUpdatableFlagDelegate(ICallUpdatable self, bool supress, bool waitForAll);
}
