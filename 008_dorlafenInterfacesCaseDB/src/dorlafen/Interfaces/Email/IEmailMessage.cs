namespace dorlafen.Interfaces.Email
{
    /// <summary>
    /// A message as the reading pane shows it.
    /// </summary>
    public interface IEmailMessage : ICallUpdatable, ICallDisposable
    {
        string Subject { get; }
        string SenderName { get; }
        string SenderEmail { get; }
        string RepresentSenderName { get; }
        string RepresentSenderEmail { get; }
        bool HasAttachments { get; }
        bool HasUnicodeRFC { get; }
        bool IsReaded { get; }
        void StartRead();
        IRecipients Recipients { get; }
        IBody Header { get; }
        IBodies Bodies { get; }
    }
}
