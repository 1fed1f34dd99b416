using System;
using System.Collections.Generic;
using System.Windows.Forms;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ContextMenus.Storage.NEMX
{
    /// <summary>
    /// The menu of a mail database, mailbox or folder: search it, search it for keywords, export
    /// it, or write a listing of its messages. With several messages selected, they are exported,
    /// searched or listed.
    /// </summary>
    public class NEMX_ContainerContextMenu : DefaultContextMenu
    {
        private readonly ToolStripItem[] multiSelectItems;

        public NEMX_ContainerContextMenu(INode node)
            : base(node)
        {
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add(CreateItem("menuItemToolsSearch", delegate { Run(delegate { Common.ExplorerManager.OnOpenSearch(node); }); }));
            contextMenu.Items.Add(CreateItem("menuItemKeywordSearch", delegate { Run(delegate { Common.ExplorerManager.OnOpenKeywordSearch(node); }); }));
            contextMenu.Items.Add(CreateItem("menuItemToolsExport", delegate { Run(delegate { Common.ExplorerManager.OnExportData(node); }); }));
            contextMenu.Items.Add(CreateItem("menuItemCreateListing", delegate(object s, EventArgs e) { Run(delegate { Common.ExplorerManager.OnCreateListing(s, e); }); }));
            multiSelectItems = new ToolStripItem[]
            {
                CreateItem("menuItemToolsSearch", delegate { Run(delegate { Common.ExplorerManager.OnOpenSearch(SelectedNodes); }); }),
                CreateItem("menuItemToolsExport", delegate { Run(delegate { Common.ExplorerManager.OnExportData(node, SelectedNodes); }); }),
                CreateItem("menuItemCreateListing", delegate(object s, EventArgs e) { Run(delegate { Common.ExplorerManager.OnCreateListing(s, e); }); }),
            };
        }

        public override ToolStripItem[] MultiSelectItems
        {
            get
            {
                List<ToolStripItem> items = new List<ToolStripItem>(base.MultiSelectItems);
                items.AddRange(multiSelectItems);
                return items.ToArray();
            }
        }
    }
}
