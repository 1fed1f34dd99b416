using System.Collections;

namespace dorlafen.Interfaces.Email
{
    /// <summary>
    /// The To, Cc and Bcc lists of a message, each a collection of IRecipient.
    /// </summary>
    public interface IRecipients
    {
        ICollection To { get; }
        ICollection Cc { get; }
        ICollection Bcc { get; }
    }
}
