/*
 * Node contract that adds a flag telling whether the node is a folder disk.
 */
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.NFS
{
    public interface IFolderDisk: INode
    {
        bool IsFolderDisk { get; }
    }
}
