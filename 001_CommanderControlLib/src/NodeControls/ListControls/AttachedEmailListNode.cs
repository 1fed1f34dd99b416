/*
 * Shows an attached email message as a list-view row. The constructor overwrites the type and size
 * columns set up by BaseListNode. Selection sends the node to both the properties and
 * soft-selection handlers. Double-click asks the message node to make its parent message the
 * container, and any exception goes to the shared handler so it does not escape the UI event.
 */
using System;
using P2CModel;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
using System.Windows.Forms;
using UtilsLib.Utills;
using CommanderControlLib.Views;
using CommanderControlLib.NodeControls.ContextMenus;

namespace CommanderControlLib.NodeControls.ListControls
{
    public class AttachedEmailListNode : BaseListNode
    {
        public AttachedEmailListNode(NEMX_MessageNode node, IGuiFactory factory) : base(node, factory)
        {
            SubItems[1].Text = CommanderControlLib.Common.ResourceManager.GetHeader("AttachedEmailListNode.Type");
            // The base constructor may already have filled the size column from detection data;
            // this overwrites it with the message's own size.
            SubItems[2].Text = string.Format(strBytes, node.MessageSize.Convert());
        }

        public override void OnSelected(object sender, EventArgs e)
        {
            CommanderControlLib.Common.ExplorerManager.OnShowProperties(INode);
            CommanderControlLib.Common.ExplorerManager.OnNodeSoftSelected(INode);
        }

        public override void OnDoubleClick(object sender, EventArgs e)
        {
            try
            {
                NEMX_MessageNode node = (NEMX_MessageNode)this.node;
                node.SetParentMessageAsContainer();
            }
            catch (Exception ex)
            {
                CommanderControlLib.Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
