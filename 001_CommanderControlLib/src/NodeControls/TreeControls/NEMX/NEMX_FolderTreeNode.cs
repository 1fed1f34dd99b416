using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.TreeControls.NEMX
{
    /// <summary>
    /// The tree entry of a mail item that is not a folder.
    /// </summary>
    public class NEMX_FolderTreeNode : BaseTreeNode
    {
        public NEMX_FolderTreeNode(INode node, IGuiFactory factory)
            : base(node, factory)
        {
        }
    }
}
