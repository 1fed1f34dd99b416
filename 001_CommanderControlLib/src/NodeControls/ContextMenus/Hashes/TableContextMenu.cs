using System;
using System.Windows.Forms;
using P2CModel.Nodes.Hashes;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ContextMenus.Hashes
{
    /// <summary>
    /// The menu of a group of an MD5 group database: add an MD5 to the group, or delete the group.
    /// </summary>
    public class TableContextMenu : DefaultContextMenu
    {
        public TableContextMenu(INode node)
            : base(node)
        {
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add(CreateItem("TablesContextMenu.AddMd5", delegate(object s, EventArgs e) { Run(delegate { AddMd5(s, e); }); }));
            contextMenu.Items.Add(CreateItem("TablesContextMenu.DeleteGroup", delegate(object s, EventArgs e) { Run(delegate { DeleteGroup(s, e); }); }));
        }

        private TablesRootNode Database
        {
            get { return node != null ? node.Parent as TablesRootNode : null; }
        }

        public void AddMd5(object sender, EventArgs e)
        {
            if (Database != null)
                TablesRootContextMenu.AddMd5(Database, node.Name);
        }

        public void DeleteGroup(object sender, EventArgs e)
        {
            if (Database != null)
                TablesRootContextMenu.DeleteGroup(Database, node.Name);
        }
    }
}
