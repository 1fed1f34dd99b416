// Stand-in for GlacialComponents.Controls.GlacialTreeList.GTLTreeNode (GlacialTreeList), over TreeNode:
// a node with a parent and a three-state check box, drawn with the tree's check box image list
// (images 0 unchecked, 1 checked, 2 indeterminate).
using System.Windows.Forms;

namespace GlacialComponents.Controls.GlacialTreeList
{
    public class GTLTreeNode : TreeNode
    {
        private CheckState checkState;

        public GTLTreeNode() { StateImageIndex = 0; }

        public GTLTreeNode(string text) : this() { Text = text; }

        public GTLTreeNode ParentNode
        {
            get { return Parent as GTLTreeNode; }
        }

        public CheckState CheckState
        {
            get { return checkState; }
            set { checkState = value; StateImageIndex = (int)value; }
        }
    }
}
