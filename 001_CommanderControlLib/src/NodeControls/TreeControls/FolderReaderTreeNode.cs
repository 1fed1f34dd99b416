using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.TreeControls
{
    /// <summary>
    /// The tree entry of a folder that counts its items: expanding it reads only its folders.
    /// </summary>
    public class FolderReaderTreeNode : CounterTreeNode
    {
        public FolderReaderTreeNode(INode node, IGuiFactory factory)
            : this(node, factory, true)
        {
        }

        public FolderReaderTreeNode(INode node, IGuiFactory factory, bool showCounters)
            : base(node, factory, showCounters)
        {
        }

        public override void OnExpanding()
        {
            if (Counter == null || Filled)
                base.OnExpanding();
            else if (Counter.FoldersReaded)
                NodeRefill(INode);
            else
                Counter.BeginReadFolders();
        }
    }
}
