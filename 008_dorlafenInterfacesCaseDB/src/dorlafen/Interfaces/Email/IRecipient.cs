namespace dorlafen.Interfaces.Email
{
    /// <summary>
    /// One recipient of a message.
    /// </summary>
    public interface IRecipient
    {
        string EmailAddress { get; }
        string EmailName { get; }
        string URLName { get; }
    }
}
