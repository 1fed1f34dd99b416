namespace CommanderControlLib.NodeControls.StorageFactories.NEMX
{
    /// <summary>
    /// A mail database is shown as its folders are: a counting tree entry, the message grid and
    /// the mail container menu.
    /// </summary>
    public class NEMX_DatabaseGuiFactory : NEMX_FolderGuiFactory
    {
    }
}
