using System;
using System.Windows.Forms;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ContextMenus.Storage.NEMX
{
    /// <summary>
    /// The menu of a mail message: export it, export its attachments, or write a listing of its
    /// attachments.
    /// </summary>
    public class NEMX_MessageContextMenu : DefaultContextMenu
    {
        public NEMX_MessageContextMenu(INode node)
            : base(node)
        {
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add(CreateItem("menuItemToolsExport", delegate { Run(delegate { Common.ExplorerManager.OnExportData(node.Parent, new INodeCollection(node)); }); }));
            NEMX_MessageNode message = node as NEMX_MessageNode;
            if (message != null && message.HasAttachments)
            {
                contextMenu.Items.Add(CreateItem("AttachContent.Attachments", delegate { Run(delegate { Common.ExplorerManager.OnExportAllAttachments(node); }); }));
                contextMenu.Items.Add(CreateItem("menuItemCreateListing", delegate(object s, EventArgs e) { Run(delegate { Common.ExplorerManager.OnCreateListingAttach(s, e); }); }));
            }
        }
    }
}
