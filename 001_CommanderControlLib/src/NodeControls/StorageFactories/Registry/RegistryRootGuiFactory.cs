using CommanderControlLib.NodeControls.SelectProcessors;

namespace CommanderControlLib.NodeControls.StorageFactories.Registry
{
    /// <summary>
    /// The factory of registry keys (and the smart analyser's categories of them): a selected key
    /// shows its properties, its values and its security.
    /// </summary>
    public class RegistryRootGuiFactory : StorageGuiFactory
    {
        private readonly ISelectProcessor selectProcessor = new RegistrySelectProcessor();

        public override ISelectProcessor GetSelectProcessor()
        {
            return selectProcessor;
        }
    }
}
