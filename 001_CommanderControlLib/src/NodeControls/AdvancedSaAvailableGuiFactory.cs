namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of an item the advanced smart analyser found; shown as the analyser's root is.
    /// </summary>
    public class AdvancedSaAvailableGuiFactory : AdvancedSaRootFactory
    {
    }
}
