namespace CommanderControlLib.NodeControls.StorageFactories.NEMX.Task
{
    /// <summary>
    /// A folder of tasks is shown as a mail folder.
    /// </summary>
    public class NEMX_TaskFolderGuiFactory : NEMX_FolderGuiFactory
    {
    }
}
