using System;
using System.Windows.Forms;

namespace RennoVia.Controls.PropertyTree
{
    /// <summary>
    /// Tree of property pages: choosing a node shows its page (held in the node's Tag), hides the
    /// one shown before and raises ChangePage.
    /// </summary>
    public class PropertyTreeView : TreeView
    {
        private PropertyPageBase shownPage;

        public event EventHandler ChangePage;

        public TreeNode SelectedPropertyPage
        {
            get { return SelectedNode; }
            set { SelectedNode = value; }
        }

        public void ChangePropertyPage(PropertyPage propertyPage)
        {
            TreeNode node = Find(Nodes, propertyPage);
            if (node != null)
                SelectedNode = node;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (shownPage != null)
                shownPage.Visible = false;
            shownPage = e.Node.Tag as PropertyPageBase;
            if (shownPage != null)
            {
                shownPage.Dock = DockStyle.Fill;
                shownPage.Visible = true;
            }
            ChangePage?.Invoke(this, EventArgs.Empty);
        }

        private static TreeNode Find(TreeNodeCollection nodes, PropertyPageBase page)
        {
            foreach (TreeNode node in nodes)
            {
                TreeNode found = node.Tag == page ? node : Find(node.Nodes, page);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
