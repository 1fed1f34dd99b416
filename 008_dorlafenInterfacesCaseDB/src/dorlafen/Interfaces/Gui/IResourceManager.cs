namespace dorlafen.Interfaces.Gui
{
    /// <summary>
    /// Gives the localized messages and headers by their keys.
    /// </summary>
    public interface IResourceManager
    {
        string GetMessage(string name);
        string GetHeader(string name);
        string GetMessageExt(string name);
        string GetHeaderExt(string name);
    }
}
