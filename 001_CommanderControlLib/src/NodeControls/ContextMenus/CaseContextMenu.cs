using System.Windows.Forms;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ContextMenus
{
    /// <summary>
    /// The menu of the case: besides the node items, add evidence to the case.
    /// </summary>
    public class CaseContextMenu : DefaultContextMenu
    {
        public CaseContextMenu(INode node)
            : base(node)
        {
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add(CreateItem("CaseContextMenu.MountImage", delegate { Run(delegate { Common.ExplorerManager.OnAddNewEvidence(); }); }));
        }
    }
}
