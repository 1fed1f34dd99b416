using CommanderControlLib.NodeControls.SelectProcessors;
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.StorageFactories.NEMX
{
    /// <summary>
    /// A mail attachment: no tree entry unless it holds items itself (an attached message or
    /// archive), and the attachment viewers when selected.
    /// </summary>
    public class NEMX_AttachmentGuiFactory : StorageGuiFactory
    {
        private readonly EmailAttachmentSelectProcessor selectProcessor = new EmailAttachmentSelectProcessor();

        public override BaseTreeNode CreateTreeNode(INode node)
        {
            return node.IsContainer ? new BaseTreeNode(node, this) : null;
        }

        public override ISelectProcessor GetSelectProcessor()
        {
            return selectProcessor;
        }
    }
}
