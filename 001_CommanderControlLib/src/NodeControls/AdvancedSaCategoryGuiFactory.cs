namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of a category of the advanced smart analyser's findings; shown as the analyser's root is.
    /// </summary>
    public class AdvancedSaCategoryGuiFactory : AdvancedSaRootFactory
    {
    }
}
