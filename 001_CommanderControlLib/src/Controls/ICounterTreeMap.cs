using System.Collections.Generic;
using CommanderControlLib.NodeControls.TreeControls;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Maps node URLs to counter tree nodes; one URL can have several tree nodes.
    /// </summary>
    public interface ICounterTreeMap
    {
        /// <summary>
        /// Adds the counter tree node to map.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        /// <returns>True if cound add counter node successfull</returns>
        bool AddCounterTreeNodeToMap(CounterTreeNode treeNode);

        /// <summary>
        /// Removes the counter tree node from map.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        void RemoveCounterTreeNodeFromMap(CounterTreeNode treeNode);

        /// <summary>
        /// Sets the counter tree nodes for node.
        /// </summary>
        /// <param name="url"> Node URL fo counter tree node</param>
        /// <param name="treeNodes"> tree nodes</param>
        /// <returns> True if node was found</returns>
        bool GetCounterTreeNodes(string url, out List<CounterTreeNode> treeNodes);
    }
}
