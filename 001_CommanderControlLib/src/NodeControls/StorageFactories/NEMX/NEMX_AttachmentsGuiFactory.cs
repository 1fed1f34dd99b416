using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories.NEMX
{
    /// <summary>
    /// The attachments of a message: a tree entry that expands to the attachments.
    /// </summary>
    public class NEMX_AttachmentsGuiFactory : StorageGuiFactory
    {
        public override BaseTreeNode CreateTreeNode(INode node)
        {
            return new BaseTreeNode(node, this);
        }
    }
}
