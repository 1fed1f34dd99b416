using CommanderControlLib.NodeControls.ListControls;
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories
{
    /// <summary>
    /// The factory of nodes that the explorer does not show (pseudo streams, mail bodies, headers
    /// and recipients): they get no tree entry and no list entry.
    /// </summary>
    public class StorageNoGuiFactory : StorageGuiFactory
    {
        public override BaseTreeNode CreateTreeNode(INode node)
        {
            return null;
        }

        public override BaseListNode CreateListNode(INode node)
        {
            return null;
        }
    }
}
