namespace dorlafen.Interfaces
{
    /// <summary>
    /// A provider of data that the callers query through the interfaces derived from this one.
    /// </summary>
    public interface IUnknownProvider
    {
    }
}
