using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.TreeControls.NEMX
{
    /// <summary>
    /// The tree entry of a mail folder: it reads only the sub-folders and shows the number of
    /// messages counted in it and below it.
    /// </summary>
    public class NEMX_FolderReaderTreeNode : FolderReaderTreeNode
    {
        public NEMX_FolderReaderTreeNode(INode node, IGuiFactory factory)
            : base(node, factory, true)
        {
        }
    }
}
