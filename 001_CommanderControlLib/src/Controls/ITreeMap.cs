using System.Collections.Generic;
using CommanderControlLib.NodeControls.TreeControls;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Maps model nodes to their tree nodes; one node can show in several trees, so lookups return
    /// a list.
    /// </summary>
    public interface ITreeMap
    {
        /// <summary>
        /// Adds the tree node to map.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        /// <returns> True is nodewas add to map</returns>
        bool AddTreeNodeToMap(BaseTreeNode treeNode);

        /// <summary>
        /// Removes the tree node from map.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        void RemoveTreeNodeFromMap(BaseTreeNode treeNode);
        
        /// <summary>
        /// Sets the tree node for node.
        /// </summary>
        /// <param name="node">The node. That needs to find TreeNodes for</param>
        /// <param name="treeNodes"> found tree nodes</param>
        /// <returns> True id node was found</returns>
        bool GetTreeNodes(INode node, out List<BaseTreeNode> treeNodes);
    }
}
