/*
 * Callback signature that takes a single BaseTreeNode.
 */
namespace CommanderControlLib.NodeControls.TreeControls
{
    public delegate void BaseTreeNodeDelegate(BaseTreeNode treeNode);
}
