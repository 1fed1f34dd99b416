namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of the types tree's root: shown as any container, its groups below it.
    /// </summary>
    public class TypesRootGuiFactory : DefaultGuiFactory
    {
    }
}
