namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of a kind of item the advanced smart analyser found no data for; shown as the analyser's root is.
    /// </summary>
    public class AdvancedSaNotAvailableGuiFactory : AdvancedSaRootFactory
    {
    }
}
