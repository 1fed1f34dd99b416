using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories.NEMX.Task
{
    /// <summary>
    /// A task is a leaf of its folder: no tree entry; otherwise shown as a message.
    /// </summary>
    class NEMX_TaskGuiFactory : NEMX_MessageGuiFactory
    {
        public override BaseTreeNode CreateTreeNode(INode node)
        {
            return null;
        }
    }
}
