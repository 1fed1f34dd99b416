/*
 * Shows profile nodes through a properties grid column generator built with false as its second
 * argument, where Chat_PropertiesContainerGuiFactory passes true. Everything else comes from
 * StorageGuiFactory.
 */
using P2CModel.NodesLogic;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.StorageFactories;


namespace CommanderControlLib.NodeControls.StorageFactories.Chat
{
    class Trillian_ProfileNodeGuiFactory : StorageGuiFactory
    {
        public override IGridColumnsGenerator CreateGridColumnsGenerator(INode node)
        {
            return new PropertiesGridColumnsGenerator(node, false);
        }
    }
}
