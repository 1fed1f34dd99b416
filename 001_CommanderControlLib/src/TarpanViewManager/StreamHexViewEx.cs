using RennoVia.Controls;

namespace TarpanViewManager
{
    /// <summary>
    /// The hex view of a viewer panel; a slack view shows the file slack of the node viewed
    /// instead of its content.
    /// </summary>
    public class StreamHexViewEx : StreamHexView
    {
        public bool IsSlack { get; set; }
    }
}
