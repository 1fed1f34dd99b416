using System.Collections.Generic;
using System.Windows.Forms;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ContextMenus
{
    /// <summary>
    /// The menu of a group of content analysis or hash results: export the group, or with several
    /// results selected, export those.
    /// </summary>
    public class ReportResultContextMenu : DefaultContextMenu
    {
        private readonly ToolStripItem miMultiExport;

        public ReportResultContextMenu(INode node)
            : base(node)
        {
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add(CreateItem("menuItemToolsExport", delegate { Run(delegate { Common.ExplorerManager.OnExportData(node); }); }));
            miMultiExport = CreateItem("menuItemToolsExport", delegate { Run(delegate { Common.ExplorerManager.OnExportData(node, SelectedNodes); }); });
        }

        public override ToolStripItem[] MultiSelectItems
        {
            get
            {
                List<ToolStripItem> items = new List<ToolStripItem>(base.MultiSelectItems);
                items.Add(miMultiExport);
                return items.ToArray();
            }
        }
    }
}
