namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of a category of a Tallevio database: shown as any container.
    /// </summary>
    public class TallevioGuiFactory : DefaultGuiFactory
    {
    }
}
