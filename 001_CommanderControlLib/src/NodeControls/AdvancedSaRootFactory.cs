using CommanderControlLib.NodeControls.SelectProcessors;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of the advanced smart analyser's nodes: selecting a found item shows the viewers
    /// of the item it stands for.
    /// </summary>
    public class AdvancedSaRootFactory : DefaultGuiFactory
    {
        private readonly AdvancedSaSelectProcessor selectProcessor = new AdvancedSaSelectProcessor();

        public override ISelectProcessor GetSelectProcessor()
        {
            return selectProcessor;
        }
    }
}
