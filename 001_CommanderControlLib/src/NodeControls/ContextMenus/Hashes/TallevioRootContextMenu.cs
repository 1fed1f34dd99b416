using System;
using System.Windows.Forms;
using P2CModel.Nodes.Hashes;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ContextMenus.Hashes
{
    /// <summary>
    /// The menu of an attached Tallevio database: import a Tallevio database into the default one,
    /// or detach it from the case.
    /// </summary>
    public class TallevioRootContextMenu : DefaultContextMenu
    {
        public TallevioRootContextMenu(INode node)
            : base(node)
        {
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add(CreateItem("TallevioRootContextMenu.menuItemImportTallevioDatabase", delegate(object s, EventArgs e)
            {
                Run(delegate { new HashesRootContextMenu(node.Parent).ImportTallevioDatabase(s, e); });
            }));
            contextMenu.Items.Add(CreateItem("TallevioRootContextMenu.menuItemDetachDatabase", delegate(object s, EventArgs e)
            {
                Run(delegate { new TablesRootContextMenu(node).DetachDatabase(s, e); });
            }));
        }
    }
}
