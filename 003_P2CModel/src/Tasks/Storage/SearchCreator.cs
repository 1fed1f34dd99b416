/*
 * Builds an ISearchProcessor for one node or for several sibling nodes by creating a SearchTask
 * and setting its search mode. For several nodes, the task is rooted at their shared parent, and
 * each node is added to the processor's NodesToSearchIn list.
 */
using System;

using P2CModel.Model;
using P2CModel.NodesLogic;
using P2CModel.Sessions;
using P2CModel.Tasks.Helpers;

namespace P2CModel.Tasks.Storage
{
public class SearchCreator : ISearchCreator
{
    public ISearchProcessor Create(INode node,
        SearchModesEnum searchMode)
    {
        ISearchProcessor processor = new SearchTask(node).SearchProcessor;
        processor.SearchInfo.SearchMode = searchMode;
        return processor;
    }
    /// <summary>
    /// An empty collection throws. A single node goes to the single-node overload, so its search is
    /// rooted at the node itself rather than at its parent.
    /// </summary>
    public ISearchProcessor Create(INodeCollection nodes,
        SearchModesEnum searchMode)
    {
        if (nodes.Count < 1)
        {
            throw new ArgumentException("Empty nodes collection");
        }
        if (nodes.Count == 1)
        {
            return Create(nodes[0], searchMode);
        }

        // The first node's parent must be a StorageNode, or this cast throws. Each parent is
        // compared with it by reference, so all nodes must share that exact parent object.
        StorageNode firstParent = (StorageNode)nodes[0].Parent;
        foreach(INode node in nodes)
        {
            if (node.Parent != firstParent)
            {
                throw new ArgumentException("Nodes to search are from different parent");
            }
        }
        // The task is rooted at the parent; the nodes are then listed as the places to search
        // within it.
        SearchTask task = new SearchTask(firstParent);

        task.SearchProcessor.SearchInfo.SearchMode = searchMode;
        foreach(INode node in nodes)
        {
            task.SearchProcessor.NodesToSearchIn.Add(node);
        }
        return task.SearchProcessor;
    }
}
}
