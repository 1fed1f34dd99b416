using CommanderControlLib.NodeControls.SelectProcessors;

namespace CommanderControlLib.NodeControls.StorageFactories
{
    /// <summary>
    /// The factory of files in a storage: selecting one shows the file viewers.
    /// </summary>
    public class StorageFileGuiFactory : StorageGuiFactory
    {
        private readonly FileStreamSelectProcessor selectProcessor = new FileStreamSelectProcessor();

        public override ISelectProcessor GetSelectProcessor()
        {
            return selectProcessor;
        }
    }
}
