/*
 * Declares reading a collection of further nodes for an owner from a storage node.
 */
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Smart_Analyser.DeeperReading
{
    public interface IDeeperReader
    {
        INodeCollection ReadDeeperNodes(INode owner, StorageNode storageNode);
    }
}
