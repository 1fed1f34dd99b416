using System.Windows.Forms;
using P2CModel.Nodes.Storage.NEMX;

namespace CommanderControlLib.NodeControls.TreeControls.NEMX
{
    /// <summary>
    /// The tree entry of a mail message: a message with attachments can be expanded to them.
    /// </summary>
    public class NEMX_MessageTreeNode : BaseTreeNode
    {
        public NEMX_MessageTreeNode(NEMX_MessageNode message, IGuiFactory factory)
            : base(message, factory)
        {
            if (!message.IsContainer && message.HasAttachments)
                Nodes.Add(new TreeNode());
        }
    }
}
