using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of an item known only from the index (its evidence is not mounted): a leaf with
    /// its properties.
    /// </summary>
    public class IndexDBOnlyGuiFactory : DefaultGuiFactory
    {
        public override BaseTreeNode CreateTreeNode(INode node)
        {
            return null;
        }
    }
}
