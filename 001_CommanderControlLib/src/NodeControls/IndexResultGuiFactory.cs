using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// The factory of a file found by content analysis: a leaf of its group, shown with the file
    /// viewers when selected.
    /// </summary>
    public class IndexResultGuiFactory : DefaultGuiFactory
    {
        private readonly FileStreamSelectProcessor selectProcessor = new FileStreamSelectProcessor();

        public override BaseTreeNode CreateTreeNode(INode node)
        {
            return null;
        }

        public override ISelectProcessor GetSelectProcessor()
        {
            return selectProcessor;
        }
    }
}
