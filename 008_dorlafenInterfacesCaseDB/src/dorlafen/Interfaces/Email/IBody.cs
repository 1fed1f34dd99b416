using SessionsWrapper;

namespace dorlafen.Interfaces.Email
{
    /// <summary>
    /// A body or the header of a message, read as a stream.
    /// </summary>
    public interface IBody
    {
        IStream GetFileStream();
    }
}
