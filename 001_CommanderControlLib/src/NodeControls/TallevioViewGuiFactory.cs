namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of the list of Tallevio categories of a result: shown as any container.
    /// </summary>
    public class TallevioViewGuiFactory : DefaultGuiFactory
    {
    }
}
