using System.Windows.Forms;
using P2CModel.Nodes.Storage.Registry;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Controls.Registry
{
    /// <summary>
    /// The access control entries of a registry key's DACL, or of its SACL when the button that
    /// shows it names the SACL: type, account (SID), permissions and flags of each.
    /// </summary>
    public class SecurityView : CustomCtrl
    {
        private readonly ListView listView = new ListView();

        public SecurityView()
        {
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            foreach (string column in new string[] { "Type", "SID", "Permissions", "DWPermissions", "Flags" })
                listView.Columns.Add(Common.ResourceManager.GetHeader("SecurityView." + column), 120);
            Controls.Add(listView);
        }

        public override void ShowNode(INode node, object sender)
        {
            listView.Items.Clear();
            RegistryKeyNode key = node as RegistryKeyNode;
            ToolStripItem button = sender as ToolStripItem;
            if (key == null)
                return;
            INode acl = button != null && button.Text.EndsWith("SACL") ? key.SACLNode : key.DACLNode;
            if (acl == null)
                return;
            lock (acl.Nodes)
                foreach (INode child in acl.Nodes)
                {
                    RegistryACESecurityNode ace = child as RegistryACESecurityNode;
                    if (ace != null)
                        listView.Items.Add(new ListViewItem(new string[] { ace.Type, ace.SID, ace.Permissions, ace.DWPermissions, ace.Flags }));
                }
        }
    }
}
