using RennoVia.Controls;

namespace TarpanViewManager
{
    /// <summary>
    /// The text view of a viewer panel; a slack view shows the file slack of the node viewed
    /// instead of its content.
    /// </summary>
    public class StreamTextViewEx : StreamTextView
    {
        public bool IsSlack { get; set; }
    }
}
