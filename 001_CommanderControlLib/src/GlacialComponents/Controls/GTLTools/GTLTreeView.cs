using System.Windows.Forms;
using CommanderControlLib;
using CommanderControlLib.Controls;
using CommanderControlLib.NodeControls.TreeControls;
using GlacialComponents.Controls.GlacialTreeList;

namespace GlacialComponents.Controls.GTLTools
{
    /// <summary>
    /// The tree of model nodes that the tree controls show: nodes carry the small icons, a node is
    /// filled from its model node when it expands, and the map of the owning control learns of each
    /// node added. Counters follow a node's name until HideCountersColumns is called.
    /// </summary>
    public class GTLTreeView : GlacialComponents.Controls.GlacialTreeList.GlacialTreeList
    {
        private readonly ITreeMap treeMap;
        private bool multiSelect;
        private bool countersVisible = true;

        public GTLTreeView(ITreeMap treeMap)
        {
            this.treeMap = treeMap;
            this.ImageList = Common.ImageKeeper.SmallIconsList;
            this.HideSelection = false;
            this.Hook();
        }

        public ITreeMap TreeMap
        {
            get { return treeMap; }
        }

        /// <summary>
        /// Whether Ctrl+click adds nodes to the selection; otherwise one node is selected at a time.
        /// </summary>
        public bool MultiSelect
        {
            get { return multiSelect; }
            set { multiSelect = value; }
        }

        public bool CountersVisible
        {
            get { return countersVisible; }
        }

        public void HideCountersColumns()
        {
            countersVisible = false;
            foreach (TreeNode node in Nodes)
                UpdateTexts(node);
        }

        private static void UpdateTexts(TreeNode node)
        {
            BaseTreeNode baseNode = node as BaseTreeNode;
            if (baseNode != null)
                baseNode.UpdateText();
            foreach (TreeNode child in node.Nodes)
                UpdateTexts(child);
        }

        protected virtual void Hook()
        {
            this.BeforeExpand += new TreeViewCancelEventHandler(GTLTreeView_BeforeExpand);
        }

        protected virtual void Unhook()
        {
            this.BeforeExpand -= new TreeViewCancelEventHandler(GTLTreeView_BeforeExpand);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            GTLTreeNode node = e.Node as GTLTreeNode;
            if (!multiSelect && node != null && SelectedNodes.Count > 1)
            {
                SelectedNodes.Clear();
                SelectedNodes.Add(node);
            }
        }

        private void GTLTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                BaseTreeNode node = e.Node as BaseTreeNode;
                if (node != null)
                    node.OnExpanding();
            }
            catch (System.Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.Unhook();
            base.Dispose(disposing);
        }
    }
}
