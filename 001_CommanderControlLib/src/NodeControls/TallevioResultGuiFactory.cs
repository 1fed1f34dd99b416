namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of a file found in a Tallevio hash set: shown as a content analysis result.
    /// </summary>
    public class TallevioResultGuiFactory : IndexResultGuiFactory
    {
    }
}
