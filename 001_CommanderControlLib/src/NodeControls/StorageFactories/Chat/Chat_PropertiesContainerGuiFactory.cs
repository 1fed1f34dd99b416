/*
 * Shows a chat properties container through a properties grid column generator built with true as
 * its second argument. All other parts of the GUI come from StorageGuiFactory.
 */
using P2CModel.NodesLogic;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.StorageFactories;

namespace CommanderControlLib.NodeControls.StorageFactories.Chat
{
    class Chat_PropertiesContainerGuiFactory : StorageGuiFactory
    {
        public override IGridColumnsGenerator CreateGridColumnsGenerator(INode node)
        {
            return new PropertiesGridColumnsGenerator(node, true);
        }
    }
}
