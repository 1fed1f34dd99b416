namespace dorlafen.Controls.Forms
{
    /// <summary>
    /// A view that knows whether it has been closed.
    /// </summary>
    public interface IClosedControl
    {
        bool CloseControl { get; set; }
    }
}
