namespace dorlafen.Interfaces.Email
{
    /// <summary>
    /// The bodies of a message, one of each kind; a kind the message lacks is null.
    /// </summary>
    public interface IBodies
    {
        IBody Plain { get; }
        IBody Unicode { get; }
        IBody Html { get; }
        IBody Rtf { get; }
    }
}
