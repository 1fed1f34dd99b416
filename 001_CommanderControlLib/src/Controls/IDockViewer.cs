namespace CommanderControlLib.Controls
{
    /// <summary>
    /// A docked panel that views the selected node (hex, text, e-mail, registry, ...): the panel
    /// the user last worked in is remembered per document as its viewer.
    /// </summary>
    public interface IDockViewer : IDockPanel
    {
    }
}
