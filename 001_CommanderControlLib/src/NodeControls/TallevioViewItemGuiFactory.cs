using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of one Tallevio category of a result: a leaf with its properties.
    /// </summary>
    public class TallevioViewItemGuiFactory : DefaultGuiFactory
    {
        public override BaseTreeNode CreateTreeNode(INode node)
        {
            return null;
        }
    }
}
