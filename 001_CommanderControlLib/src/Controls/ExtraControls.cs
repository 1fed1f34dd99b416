using System.Windows.Forms;
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.Model;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Controls
{
    public class ToolStripNumericUpDown : ToolStripControlHost
    {
        public ToolStripNumericUpDown()
            : base(new NumericUpDown())
        {
        }

        public NumericUpDown NumericUpDownControl
        {
            // Always the NumericUpDown passed to the base constructor.
            get { return Control as NumericUpDown; }
        }
    }

    public class TypesTreeViewControl : BaseTreeViewControl
    {
        public TypesTreeViewControl()
        {
            treeView.HideCountersColumns();
            // The tree gets its handle when its group is first shown; the types read before that were not drawn.
            treeView.HandleCreated += delegate { foreach (BaseTreeNode node in treeView.Nodes) { node.UpdateText(); node.OnExpanding(); } };
            Common.SetCommonFormOptions(this);
        }
        public override BaseTreeNode AddRootNode(INode node, bool withSelect)
        {
            BaseTreeNode newNode = base.AddRootNode(node, withSelect);
    
            // The root node is filled immediately after being added, or starts reading (a case just
            // opened has not read its types yet).
            newNode.OnExpanding();

            
            return newNode;
        }

        public void ActiveCaseChanged(Case _case)
        {
            try
            {
                // Old nodes are cleared first so a null case leaves the tree empty.
                treeView.Nodes.Clear();
                if (_case != null)
                {
                    AddRootNode(_case.TypesRootNode, true);
                }
                RestoreColumnsWidth();
            }
            catch(System.Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
