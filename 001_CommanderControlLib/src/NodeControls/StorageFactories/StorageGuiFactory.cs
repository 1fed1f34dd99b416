using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories
{
    /// <summary>
    /// The factory of evidence storages and the folders in them: the storage context menu and the
    /// storage select processor, shared by every node of the factory.
    /// </summary>
    public class StorageGuiFactory : DefaultGuiFactory
    {
        private readonly StorageSelectProcessor selectProcessor = new StorageSelectProcessor();

        public override IContextMenu CreateContextMenu(INode node)
        {
            return new StorageContextMenu(node);
        }

        public override ISelectProcessor GetSelectProcessor()
        {
            return selectProcessor;
        }
    }
}
