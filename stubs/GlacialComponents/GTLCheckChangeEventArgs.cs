// Stand-in for GlacialComponents.Controls.GlacialTreeList.GTLCheckChangeEventArgs and
// GTLCheckChangeEventHandler (GlacialTreeList): a node's check box is about to change; Cancel keeps it.
namespace GlacialComponents.Controls.GlacialTreeList
{
    public delegate void GTLCheckChangeEventHandler(object source, GTLCheckChangeEventArgs args);

    public class GTLCheckChangeEventArgs
    {
        public GTLCheckChangeEventArgs(GTLTreeNode treeNode)
        {
            TreeNode = treeNode;
        }

        public GTLTreeNode TreeNode { get; private set; }
        public bool Cancel { get; set; }
    }
}
