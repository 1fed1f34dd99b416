using CommanderControlLib.NodeControls.SelectProcessors;

namespace CommanderControlLib.NodeControls.StorageFactories.Smart_Analyser
{
    /// <summary>
    /// The factory of the smart analyser's root and user nodes: shown as storage folders, and a
    /// selected finding shows the viewers of the item it stands for.
    /// </summary>
    public class SAGUIFactory : StorageGuiFactory
    {
        private readonly AdvancedSaSelectProcessor selectProcessor = new AdvancedSaSelectProcessor();

        public override ISelectProcessor GetSelectProcessor()
        {
            return selectProcessor;
        }
    }
}
